/*
 * Builds the damage-per-second rows of a rocket launcher's info and upgrade panels and exposes its
 * range limits. All values come from its definition and current level definition through
 * DefTools.CalculateDPS.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using rambo.battle;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    public class RocketLauncherModel : MapItemModel<RocketLauncherDef, RocketLauncherLevelDef>, IDefenseModel
    {
        public RocketLauncherModel(MapItem item, RocketLauncherDef def, ISharedLogic sharedLogic,
            ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        /// <summary>
        /// The shown increase is the DPS with clan and hero modifiers merged, minus the base DPS,
        /// plus the base DPS scaled by GetPerkDamageValue. It is shown only above 0.001, with a
        /// per-hero breakdown for heroes whose damage stat is positive.
        /// </summary>
        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list,
            Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

            var damagePerSecond = CalculateDPS();

            InfoDetailsIncreaseData dpsIncreaseData = null;
            var mergedStats = MergeStats(clanStats, affectingHeroStats.Values);
            var dieHeroDpsIncrease = damagePerSecond * GetPerkDamageValue();
            var dpsIncrease = CalculateDPS(mergedStats) - damagePerSecond + dieHeroDpsIncrease;

            if (dpsIncrease > 0.001f)
            {
                var heroesDpsIncrease = affectingHeroStats.Where(s => s.Value != null && s.Value.damage > 0).Select(
                        s => new KeyValuePair<string, float>(s.Key,
                            CalculateDPS(s.Value) - damagePerSecond)).ToList();
                dpsIncreaseData = new SkillIncreaseData(Formatter.SmartRound(dpsIncrease), dieHeroDpsIncrease, heroesDpsIncrease, Formatter.SmartRound);
            }

            var damageModifier = string.Empty;
            if (mergedStats != null)
            {
                // Flat bonus from the merged damage percentage. For example, a level damage of 200
                // with a stat of 15 gives 30, shown as "+30". Nothing is shown when the bonus is
                // not positive.
                var modifier = LevelDef.damage * mergedStats.damage / 100f;

                if (modifier > 0)
                {
                    damageModifier = "+" + Formatter.FloatToString(modifier);
                }
            }

            list.Add(new ItemDetailsEntry(
                Elravan.Locale.Locale.TryGet("damage_per_second"),
                "damage",
                Formatter.SplitNumber((long) damagePerSecond),
                Elravan.Locale.Locale.TryGet("tooltip_damage_per_second_burst", LevelDef.damage, LevelDef.burst,
                    Formatter.FloatToString(Def.burstReload / 1000), damageModifier),
                dpsIncreaseData));
        }

        /// <summary>
        /// Compares the current DPS, truncated to int, with the next level's unmodified DPS read
        /// from Def.levels[Level + 1]. The difference is attached only when it is positive.
        /// </summary>
        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list,
            MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);

            var damagePerSecond = (int) CalculateDPS();

            InfoDetailsIncreaseData cardData = null;

            var nextLevel = (RocketLauncherLevelDef) Def.levels[Level + 1];

            var dpsIncrease = DefTools.CalculateDPS(nextLevel.damage, nextLevel.burst, Def.attackTime
                ,Def.burstReload, null) -
                    damagePerSecond;

            if (dpsIncrease > 0)
                cardData = Formatter.SplitNumber(dpsIncrease);

            list.Add(new ItemDetailsEntry(
                Elravan.Locale.Locale.TryGet("damage_per_second"),
                "damage",
                Formatter.SplitNumber(damagePerSecond),
                Elravan.Locale.Locale.TryGet("tooltip_damage_per_second_burst", LevelDef.damage, LevelDef.burst,
                    Formatter.FloatToString(Def.burstReload / 1000), string.Empty),
                cardData));
        }

        public int MinRange { get { return Def.minRange; } }
        public int MaxRange { get { return Def.maxRange; } }

        /// <summary>
        /// Uses the current level's damage and burst with the launcher's attack time and burst
        /// reload. Passing modifiers applies skill stats, while null gives the base value.
        /// </summary>
        public float CalculateDPS(MapObjectStats skillModifiers = null)
        {
            return DefTools.CalculateDPS(LevelDef.damage, LevelDef.burst, Def.attackTime, this.Def.burstReload,
                skillModifiers);
        }
    }
}
