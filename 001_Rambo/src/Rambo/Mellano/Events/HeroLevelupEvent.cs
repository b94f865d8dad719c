/*
 * Hero level-up event that adds the new level and medal_exp to the fields and DeltaDNA mapping of
 * HeroEventBase.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.Mellano;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroLevelup)]
	public class HeroLevelupEvent : HeroEventBase
	{
		[JsonName("level")]
		public int Level { get; set; }

		[JsonName("medal_exp")]
		public int Exp { get; set; }
	}
}
