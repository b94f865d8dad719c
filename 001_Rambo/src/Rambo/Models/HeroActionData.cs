/*
 * Holds the settings for one hero-selection action: target map item, squad, map or cell, which
 * hero is being replaced, and the prompt text. The four Show flags start true. Optional delegates
 * filter, order, disable (with a reason string) and choose the action type per entry.
 */
using System;
using Rambo.Gui.Data;

namespace Rambo.Models
{
	public class HeroActionData
	{
		public HeroActionData()
		{
			ShowHeroes = true;
			ShowHeroBoostConsumables = true;
			ShowChests = true;
			ShowAddHero = true;
		}

		public HeroActionType Type { get; set; }
		public int? MapItemId { get; set; }
		public int? SquadId { get; set; }
		public string MapId { get; set; }
		public string CellId { get; set; }
		public int? ReplacingHeroId { get; set; }
		public string HeroSelectText { get; set; }
		public bool ShowHeroes { get; set; }
		public bool ShowHeroBoostConsumables { get; set; }
		public bool ShowChests { get; set; }
		public bool ShowAddHero { get; set; }

		public Func<ScreenHeroSelectEntry, bool> HeroFilter { get; set; }
		/// <summary>
		/// Receives two entries plus a default comparison, which it can fall back on.
		/// </summary>
		public Func<ScreenHeroSelectEntry, ScreenHeroSelectEntry, Comparison<ScreenHeroSelectEntry>, int> HeroComparison { get; set; }
		public Func<ScreenHeroSelectEntry, string> HeroDisabler { get; set; }
		public Func<ScreenHeroSelectEntry, HeroActionType> HeroActionTypeSelector { get; set; }
	}
}
