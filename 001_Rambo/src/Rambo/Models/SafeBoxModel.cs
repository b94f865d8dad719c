/*
 * Adds the protection-percentage rows to a safe box's info and upgrade panels and supplies its
 * capacity hint. Storage behaviour comes from the base class.
 */
using System.Collections.Generic;
using Elravan.Common;
using rambo.battle;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    public class SafeBoxModel : ResStorageBaseModel<SafeBoxDef, SafeBoxLevelDef>
    {
        public SafeBoxModel(MapItem item, SafeBoxDef def, ISharedLogic sharedLogic,
            ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        /// <summary>
        /// The upgrade gain is the next level's protection minus the current one, attached only
        /// when positive. For example, going from 20 to 30 shows 10.
        /// </summary>
        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);

            var dif = ((SafeBoxLevelDef) nextLevelDef).protection - LevelDef.protection;

            list.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("protection"), "protection",
                LevelDef.protection + "%", Elravan.Locale.Locale.TryGet("tooltip_safe_percent"),
                dif <= 0 ? null : (InfoDetailsIncreaseData) Formatter.SplitNumber(dif)));
        }

        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats,
            MapObjectStats clanStats)
        {
			base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

            list.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("protection"), "protection",
                LevelDef.protection + "%", Elravan.Locale.Locale.TryGet("tooltip_safe_percent")));
        }

        /// <summary>
        /// Replaces the base hint with the safe-box capacity tooltip text.
        /// </summary>
        protected override string GetHint()
        {
            return Elravan.Locale.Locale.TryGet("tooltip_safe_capacity");
        }
    }
}
