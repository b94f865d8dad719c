/*
 * Hero rank-up event that adds the hero's level to HeroEventBase.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroRankup)]
	public class HeroRankupEvent : HeroEventBase
	{
		[JsonName("level")]
		public int Level { get; set; }
	}
}
