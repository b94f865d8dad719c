/*
 * Reports switching opponents: the base level before and after, the attempt number and the
 * rerolled object.
 */
using JsonFx.Json;
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.OpponentChanged)]
	public class OpponentChangedEvent : TrackEventRequest
	{
		[JsonName("base_level")]
		public int BaseLevel { get; set; }

		[JsonName("attempt_num")]
		public int AttemptNum { get; set; }

		[JsonName("new_base_level")]
		public int NewBaseLevel { get; set; }

		[JsonName("reroll_object")]
		public string RerollObject { get; set; }
	}
}
