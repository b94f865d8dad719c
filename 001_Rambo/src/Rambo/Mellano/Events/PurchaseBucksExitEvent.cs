/*
 * Reports leaving a bucks purchase window, with the window, offer and algorithm names.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.PurchaseBucksExit)]
	public class PurchaseBucksExitEvent : TrackEventRequest
	{
		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }

		[JsonName("algorithm_name")]
		public string AlgorithmName { get; set; }
	}
}
