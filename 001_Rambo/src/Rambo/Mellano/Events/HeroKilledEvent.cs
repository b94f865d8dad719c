/*
 * Reports a hero killed, with its def id, rarity, rank and level, and with Duration sent as
 * spawn_time.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroKilled)]
	public class HeroKilledEvent : TrackEventRequest
	{
		[JsonName("hero_def")]
		public string DefId { get; set; }

		[JsonName("rarity")]
		public string Rarity { get; set; }

		[JsonName("rank")]
		public int FusionCount { get; set; }

		[JsonName("level")]
		public int Level { get; set; }

		[JsonName("spawn_time")]
		public int Duration { get; set; }
	}
}
