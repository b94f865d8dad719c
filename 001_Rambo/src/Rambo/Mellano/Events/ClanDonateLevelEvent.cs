/*
 * Reports reaching a new clan donation level, which is sent as new_level.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.ClanDonateLevelReached)]
	public class ClanDonateLevelEvent : TrackEventRequest
	{
		[JsonName("new_level")]
		public int NewLevel { get; set; }
	}
}
