/*
 * Map-item model for a command post that lies beyond the map and adds a battle-energy row, after
 * the base rows, to both the info and the upgrade detail lists. It also builds a list of the
 * abilities granted by levels, each marked by where that level stands against the current one.
 */
using System.Collections.Generic;
using rambo.battle;
using rambo.battle.skills;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Elravan.Common;
using lanvetor.rambo.defData;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Models
{
	public class CommandPostModel : MapItemModel<CommandPostDef, CommandPostLevelDef>, INewItemsContainable
	{
	    public override bool IsBeyondMap
	    {
	        get { return true; }
	    }
        
        public CommandPostModel( lanvetor.rambo.gameData.MapItem item, CommandPostDef def,
            ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController ,dataCenter)
        {
        }

	    protected override void AddInfoDetailsItems( List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
	    {
	        base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);
	        
            InfoDetailsIncreaseData increaseData = null;

            float addResult = 0;

            // The location's "BattleEnergy" perk value is the only term in addResult, so the
            // increase badge appears only when that perk is positive; for example, a perk of 3.5
            // gives a badge built from Formatter.SmartRound(3.5).
            var fromLevel = _mapItemLocation.GetPerksValue("BattleEnergy", null);

            addResult += fromLevel;

            if (addResult > 0)
            {
                increaseData = new SkillIncreaseData(Formatter.SmartRound(addResult), fromLevel, new List<KeyValuePair<string, float>>(), Formatter.SmartRound);
            }
	        list.Add(new ItemDetailsEntry(Locale.TryGet("btl_nrg"), "battle_energy", Formatter.SplitNumber(LevelDef.energy), Locale.TryGet("tooltip_battle_energy"), increaseData));
	    }

	    protected override void AddUpgradeDetailsItems( List<ItemDetailsEntry> list, lanvetor.rambo.defData.MapItemLevelDef nextLevelDef)
	    {
	        base.AddUpgradeDetailsItems(list, nextLevelDef);
	        
	        InfoDetailsIncreaseData increaseData = null;
            // The upgrade row shows the current energy with the gain to the next level as a badge;
            // for example, current 10 and next 15 gives "5". There is no badge when energy does
            // not grow.
            var add = ((CommandPostLevelDef) nextLevelDef).energy - LevelDef.energy;
            if (add > 0)
            {    
                increaseData = (InfoDetailsIncreaseData) add.ToString();
            }
            list.Add(new ItemDetailsEntry(Locale.TryGet("btl_nrg"), "battle_energy", Formatter.SplitNumber(LevelDef.energy), Locale.TryGet("tooltip_battle_energy"), increaseData));
	    }

        public List<NextLevelItemEntry> GetNewLevelItems()
        {
            var result = new List<NextLevelItemEntry>();

            // Levels with no ability are skipped. Index i is compared with Level: i == Level + 1
            // is New, i <= Level is Available, and higher indices are Unavailable. With Level 2,
            // index 3 is New, 0 to 2 are Available and 4 onward are Unavailable. Entries that are
            // not New get the "lvl_formatted" label with i + 1.
            for (var i = 0; i < Def.levels.Length; i++)
            {
                var level = Def.levels[i] as CommandPostLevelDef;
                var ability = level.ability;
                if (ability == null) continue;
                var state = NextLevelItemEntry.StateType.Unavailable;
                if (i == Level + 1)
                {
                    state = NextLevelItemEntry.StateType.New;
                }
                else if (i <= Level)
                {
                    state = NextLevelItemEntry.StateType.Available;
                }

                var def = _sharedLogic.Defs.actions[ability];
                result.Add(new NextLevelItemEntry(def.icon,
                    0.7f,
                    state == NextLevelItemEntry.StateType.New ? Locale.TryGet("open") : Locale.TryGet("lvl_formatted", i+1),
                    state, def.name, def.desc));
            }

            return result;
        }
	}
}
