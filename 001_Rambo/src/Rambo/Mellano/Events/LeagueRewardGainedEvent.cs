/*
 * Reports a league reward, with Position sent as place.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.LeagueRewardGained)]
	public class LeagueRewardGainedEvent : TrackEventRequest
	{
		[JsonName("place")]
		public int Position { get; set; }
	}
}
