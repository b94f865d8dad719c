/*
 * Extends the resource-storage building model for the headquarters. It adds reputation-limit rows
 * to the info and upgrade detail lists and exposes range and DPS from its definitions. It also
 * lists the items and units that unlock at the next headquarters level.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Views;
using lanvetor.rambo.defData;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Models
{
	public class HeadquartersModel : ResStorageBaseModel<HeadquartersDef, DefenseHeadquartersLevelDef>, INewItemsContainable
	{
		public HeadquartersModel(MapItem item, HeadquartersDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
		{
		}

		protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, rambo.battle.MapObjectStats> affectingHeroStats, rambo.battle.MapObjectStats clanStats)
		{
			base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);
			// Adds one row per reputation key, using the key both as the row's value label and as
			// the `"{key}_points"` description id.
			foreach (var key in LevelDef.reputationLimits.Keys)
			{
				var res = LevelDef.reputationLimits[key];
				var desc = String.Format("{0}_points", key);
				list.Add(new ItemDetailsEntry(Locale.TryGet("reputation_limit"), key, res.ToString(), desc));
			}
		}

		protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
		{
			// The rows come from `LevelDef`; `nextLevelDef` is passed only to the base.
			base.AddUpgradeDetailsItems(list, nextLevelDef);
			foreach (var key in LevelDef.reputationLimits.Keys)
			{
				var res = LevelDef.reputationLimits[key];
				var desc = String.Format("{0}_points", key);
				list.Add(new ItemDetailsEntry(Locale.TryGet("reputation_limit"), key, res.ToString(), desc));
			}
		}

		public int MinRange
		{
			get { return Def.minRange; }
		}

		public int MaxRange
		{
			get { return Def.maxRange; }
		}

		public float CalculateDPS(rambo.battle.MapObjectStats skillModifiers = null)
		{
			return DefTools.CalculateDPS(LevelDef.damage, Def.attackTime, skillModifiers);
		}

		public override List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
		{
			var res = base.GetDetailsInfo(upgrade);
			// When upgrading and a further level exists, only the first base entry is kept. For
			// example, Level 2 with 5 levels gives 3 < 5, so one row.
			if (upgrade && Level + 1 < Def.levels.Length)
			{
				var list = new List<ItemDetailsEntry>();
				list.Add(res[0]);
				return list;
			}
			return res;
		}

		public List<NextLevelItemEntry> GetNewLevelItems()
		{
			// Returns null at the last level instead of an empty list.
			if (Level + 1 >= MapItemDef.levels.Length)
			{
				return null;
			}
			var result = DefTools.GetNewLevelItems(MapItemDef, new []{ MarketType.Defense, MarketType.Economy, MarketType.Support }, Level, _sharedLogic.Defs);
			foreach (var def in _sharedLogic.Defs.units.Values)
			{
				// Adds every unit whose restriction asks for exactly the next headquarters level,
				// marked New, then sorts the combined list.
				if (DefTools.IsCondition(def.restriction, r => r.headquarterLevel == Level + 1))
				{
					result.Add(new NextLevelItemEntry(def.icon, 0.5f, Locale.TryGet("new"), NextLevelItemEntry.StateType.New, def.name, def.desc));
				}	
			}
			result.Sort();
			return result;
		}
	}
}
