/*
 * Reports a hero mine being exposed: the base's level and defence, and the hero's def id, level
 * and fusion count.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.HeroMineExposed)]
	public class HeroMineExposedEvent : TrackEventRequest
	{
		/// <summary>
		/// IsClanBase is written under the key if_naval.
		/// </summary>
		[JsonName("if_naval")]
		public bool IsClanBase { get; set; }

		[JsonName("base_level")]
		public int BaseLevel { get; set; }

		[JsonName("base_defence_value")]
		public int BaseDefenseValue { get; set; }

		[JsonName("hero_def")] public string DefId { get; set; }

		[JsonName("hero_level")] public int HeroLevel { get; set; }

		[JsonName("hero_fusion")] public int HeroFusionCount { get; set; }

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			// After the AddAllParameters call, fusionCount is added separately with the value of
			// HeroFusionCount.
			AddAllParameters(gameEvent, new System.Collections.Generic.HashSet<string> { "herofusioncount" });
			gameEvent.AddParam("fusionCount", HeroFusionCount);
		}
	}
}
