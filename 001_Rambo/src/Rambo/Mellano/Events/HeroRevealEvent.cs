/*
 * Hero reveal event that adds the level, whether the hero already existed, the source id and
 * whether it came from parts.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroReveal)]
	public class HeroRevealEvent : HeroEventBase
	{
		[JsonName("level")] public int Level { get; set; }

		[JsonName("if_hero_exist")]
		public bool Exists { get; set; }

		[JsonName("source_type")]
		public string SourceId { get; set; }

		[JsonName("from_parts")]
		public bool FromParts { get; set; }
	}
}
