/*
 * Adds the builder count to the builders base's info and upgrade details. The count comes from the
 * level definition's maxBuilders.
 */
using Elravan.Auth;
using Elravan.Common;
using Elravan.Social;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using Rambo.Gui;
using Elravan.Locale;

namespace Rambo.Models
{
	public class BuildersBaseModel : MapItemModel<BuildersBaseDef, BuildersBaseLevelDef>
	{
        public BuildersBaseModel(MapItem item, BuildersBaseDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);
            list.Add(new ItemDetailsEntry(Locale.TryGet("builders"), "builders", LevelDef.maxBuilders.ToString(), Locale.TryGet("tooltip_builders_count")));
        }

        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);
            InfoDetailsIncreaseData increase = null;
            // The increase is the next level's maxBuilders minus the current one. For example, 3
            // builders now and 4 next shows "1". A difference of zero or less shows no increase.
            var builders = ((BuildersBaseLevelDef) nextLevelDef).maxBuilders - LevelDef.maxBuilders;
            if (builders > 0)
            {
                increase = builders.ToString();
            }
            list.Add(new ItemDetailsEntry(Locale.TryGet("builders"), "builders", LevelDef.maxBuilders.ToString(), Locale.TryGet("tooltip_builders_count"), increase));
        }
    }
}
