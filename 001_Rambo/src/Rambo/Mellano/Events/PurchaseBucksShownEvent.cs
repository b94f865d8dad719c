/*
 * Reports a bucks purchase window being shown, with the window, offer and algorithm names.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.PurchaseBucksShown)]
	public class PurchaseBucksShownEvent : TrackEventRequest
	{
		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }

		[JsonName("algorithm_name")]
		public string AlgorithmName { get; set; }
	}
}
