/*
 * Abstract base for hero events, carrying the hero def id and FusionCount under the key rank. The
 * level-up, rank-up, reveal and part-reveal events derive from it. Its AddDDnaParams override
 * passes three fixed lowercase names to AddAllParameters.
 */
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	public abstract class HeroEventBase : TrackEventRequest
	{
		[JsonName("hero_def")]
		public string DefId { get; set; }

		[JsonName("rank")]
		public int FusionCount { get; set; }

		public void FillHeroesData(ISharedLogic logic)
		{
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			AddAllParameters(gameEvent, new System.Collections.Generic.HashSet<string>
			{
				"heronames",
				"heroranks",
				"herolevels"
			});
		}
	}
}
