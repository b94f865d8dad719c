/*
 * Builds the tooltip and detail rows for a damage-over-time tower, showing its damage per second.
 * It also shows how much of that DPS comes from clan and hero bonuses, and what the next upgrade
 * adds. All DPS values are computed by DefTools.CalculateDPS from the current level's damage and
 * the def's attack time, with optional stat modifiers. Range is taken directly from the def.
 */
using System.Collections.Generic;
using elravan.clientapi;
using Elravan.Common;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Utils;
using Rambo.Gui.Data;
using Elravan.Locale;
using System.Linq;

namespace Rambo.Models
{
    public class AcidGunModel : MapItemModel<AcidGunDef, TimeTowerLevelDef>, IDefenseModel
    {
        public AcidGunModel(MapItem item, AcidGunDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {

        }

        protected override void AddInfoDetailsItems(List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
        {
            base.AddInfoDetailsItems(list, affectingHeroStats, clanStats);

            // Unmodified DPS is the baseline that every bonus below is measured against.
            float damagePerSecond = CalculateDPS(null);
            SkillIncreaseData skillIncreaseData = null;

            MapObjectStats mergedStats = MergeStats(clanStats, affectingHeroStats.Values);
            float permanentDpsWeaponSkill = damagePerSecond * GetPerkDamageValue();
            // The total bonus is the DPS with merged clan and hero stats minus the baseline, plus
            // the perk share. Increases of 0.001 or less are treated as none, and no increase data
            // is attached.
            float dpsIncrease = CalculateDPS(mergedStats) - damagePerSecond + permanentDpsWeaponSkill;
            if (dpsIncrease > 0.001f)
            {
                List<KeyValuePair<string, float>> affectingHeroDpsIncreaseList = affectingHeroStats
                    // remove perk effects
                    .Where(stat => stat.Value != null && stat.Value.damage > 0)
                    .Select(
                    stat => new KeyValuePair<string, float>(stat.Key, CalculateDPS(stat.Value) - damagePerSecond)
                ).ToList();
                skillIncreaseData = new SkillIncreaseData(Formatter.SmartRound(dpsIncrease), permanentDpsWeaponSkill, affectingHeroDpsIncreaseList, Formatter.SmartRound);
            }

            string damageIncreaseString = string.Empty;

            if (mergedStats != null)
            {
                // The bonus is a percentage of the level's damage. Damage 50 with merged stats
                // damage 30 gives 15, shown as "+15".
                float damage = ((TowerLevelDef)LevelDef).damage * mergedStats.damage / 100.0f; // damage mechanic (130% + (130% - 100%) stats)
                if (damage > 0)
                {
                    damageIncreaseString = "+" + Formatter.FloatToString(damage);
                }
            }

            list.Add(new ItemDetailsEntry(Locale.TryGet("damage_per_second"), "damage",
                Formatter.SplitNumber((int)damagePerSecond),
                Locale.TryGet("tooltip_damage_per_second_dot", ((TowerLevelDef)LevelDef).damage, Formatter.FloatToString((float)Def.attackTime / 1000.0f), Formatter.FloatToString((float)LevelDef.duration / 1000.0f), damageIncreaseString),
                skillIncreaseData
            ));
        }

        protected override void AddUpgradeDetailsItems(List<ItemDetailsEntry> list, MapItemLevelDef nextLevelDef)
        {
            base.AddUpgradeDetailsItems(list, nextLevelDef);

            int damagePerSecond = (int)CalculateDPS(null);
            InfoDetailsIncreaseData infoDetailsIncreaseData = null;

            // Both values are truncated to int before subtracting. A next level at 120 DPS against
            // a current 100 shows +20; no increase is shown when the difference is zero or
            // negative.
            int increase = (int)DefTools.CalculateDPS(((TowerLevelDef)nextLevelDef).damage, Def.attackTime, null) - damagePerSecond;
            if (increase > 0)
            {
                infoDetailsIncreaseData = Formatter.SplitNumber(increase);
            }

            list.Add(new ItemDetailsEntry(Locale.TryGet("damage_per_second"), "damage",
                Formatter.SplitNumber(damagePerSecond),
                Locale.TryGet("tooltip_damage_per_second_dot", ((TowerLevelDef)LevelDef).damage, Formatter.FloatToString((float)Def.attackTime / 1000.0f), Formatter.FloatToString((float)LevelDef.duration / 1000.0f), string.Empty),
                infoDetailsIncreaseData
            ));
        }

        public int MinRange
        {
            get { return Def.minRange; }
        }

        public int MaxRange
        {
            get { return Def.maxRange; }
        }

        public float CalculateDPS(MapObjectStats skillModifiers = null)
        {
            return DefTools.CalculateDPS(((TowerLevelDef)LevelDef).damage, Def.attackTime, skillModifiers);
        }
    }
}
