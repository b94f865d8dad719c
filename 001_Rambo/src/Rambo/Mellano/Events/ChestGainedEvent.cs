/*
 * Reports a chest gained with its reason, and ChestId is written under chest_type.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ChestGained)]
	public class ChestGainedEvent : TrackEventRequest
	{
		[JsonName("reason")]
		public string Reason { get; set; }

		[JsonName("chest_type")] public string ChestId { get; set; }
	}
}
