/*
 * Models the clan headquarters as a storage building with an upgrade preview. Upgrade details
 * shown below the max level keep only the first entry from the base list. GetNewLevelItems lists,
 * in sorted order, the items from the clan defense, economy and support markets that the next
 * level unlocks.
 */
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.Utils;

namespace Rambo.Models.ClanBase
{
    public class ClanHeadquartersModel : ResStorageBaseModel<ClanHeadquartersDef, HeadquartersLevelDef>, INewItemsContainable
    {
	    public ClanHeadquartersModel(MapItem item, ClanHeadquartersDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) 
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        public override List<ItemDetailsEntry> GetDetailsInfo(bool upgrade)
        {
            var result = base.GetDetailsInfo(upgrade);
            // A next level exists when Level + 1 is within the level array. For example, level 3
            // of 5 levels passes. At max level, the full base list is returned.
            if (upgrade && Level + 1 < Def.levels.Length)
            {
                var list = new List<ItemDetailsEntry>();
                // This relies on the base list having at least one entry whenever a next level
                // exists.
                list.Add(result[0]);
                return list;
            }
            return result;
        }

        public List<NextLevelItemEntry> GetNewLevelItems()
        {
            // At max level this returns null rather than an empty list, so callers must check for
            // null.
            if (Level + 1 >= MapItemDef.levels.Length)
            {
                return null;
            }
            var result = DefTools.GetNewLevelItems(MapItemDef, new[] { MarketType.ClanDefense, MarketType.ClanEconomy, MarketType.ClanSupport }, Level, _sharedLogic.Defs);
            result.Sort();
            return result;
        }
    }
}
