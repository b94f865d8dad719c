using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using rambo.battle;

namespace Rambo.Utils
{
    /// <summary>
    /// Values the client derives from the definitions for its panels: damage and healing per
    /// second, prices, and what a level opens. Times in the definitions are in milliseconds; the
    /// battle modifiers (MapObjectStats) are percentages added to the base value.
    /// </summary>
    public static class DefTools
    {
        /// <summary>
        /// The defence of a tower or mine definition; null for other buildings.
        /// </summary>
        public static IDefenseModel GetDefenseModel(this MapItemDef def)
        {
            return def is TowerDef || def is MineDef ? new DefenseDefModel(def) : null;
        }

        /// <summary>
        /// One shot of damage every attackTime, e.g. 50 every 500 ms gives 100.
        /// </summary>
        public static float CalculateDPS(int damage, int attackTime, MapObjectStats skillModifiers)
        {
            return ApplyPercent(damage, skillModifiers == null ? 0 : skillModifiers.damage) * 1000f
                / ApplyPercent(attackTime, skillModifiers == null ? 0 : skillModifiers.period);
        }

        /// <summary>
        /// A burst of shots attackTime apart, then a reload: damage * burst over
        /// burst * attackTime + burstReload.
        /// </summary>
        public static float CalculateDPS(int damage, int burst, int attackTime, int burstReload, MapObjectStats skillModifiers)
        {
            float shotDamage = ApplyPercent(damage, skillModifiers == null ? 0 : skillModifiers.damage);
            float shotTime = ApplyPercent(attackTime, skillModifiers == null ? 0 : skillModifiers.period);
            float reload = ApplyPercent(burstReload, skillModifiers == null ? 0 : skillModifiers.burstReload);
            return shotDamage * burst * 1000f / (shotTime * burst + reload);
        }

        /// <summary>
        /// A hero's damage comes from its level and fusion; heroes that fire in bursts deal it
        /// over a whole burst and reload.
        /// </summary>
        public static int CalculateDPS(HeroDef def, int damage)
        {
            if (def.burst.HasValue && def.burst.Value > 0)
            {
                return (int)(damage * 1000f / (def.attackTime * def.burst.Value + def.burstReload.GetValueOrDefault()));
            }
            return (int)CalculateDPS(damage, def.attackTime, null);
        }

        /// <summary>
        /// A unit's damage per second at a level; units that fire in bursts deal it over a whole
        /// burst and reload.
        /// </summary>
        public static int CalculateDPS(lanvetor.rambo.defData.UnitDef def, int level)
        {
            int damage = def.levels[level].damage;
            if (def.burst.HasValue && def.burst.Value > 0)
            {
                return (int)CalculateDPS(damage, def.burst.Value, def.attackTime, def.burstReload.GetValueOrDefault(), null);
            }
            return (int)CalculateDPS(damage, def.attackTime, null);
        }

        /// <summary>
        /// Healing per second of a healing unit at a level; 0 for units that do not heal.
        /// </summary>
        public static int CalculateHPS(lanvetor.rambo.defData.UnitDef def, int level)
        {
            return (int)(def.levels[level].heal.GetValueOrDefault() * 1000f / def.attackTime);
        }

        /// <summary>
        /// The skill's power rounded to the whole number its description shows.
        /// </summary>
        public static int CalculateSkillPowerForView(ISharedLogic logic, string skillId, int fusionCounter, int effectIndex = 0)
        {
            return (int)Math.Round(logic.Queries.CalculateSkillPower(skillId, fusionCounter, effectIndex));
        }

        /// <summary>
        /// A mine's price follows the level research has given mines of its kind; any other item
        /// costs its buildCost.
        /// </summary>
        public static PlayerResources GetBuildCost(MapItemDef def, int mineLevel)
        {
            var mineDef = def as MineDef;
            if (mineDef != null)
            {
                var mineLevelDef = mineDef.levels[mineLevel] as MineLevelDef;
                if (mineLevelDef != null)
                {
                    return PlayerResources.Create(mineLevelDef.buildCost);
                }
            }
            return PlayerResources.Create(def.buildCost);
        }

        /// <summary>
        /// The buildings of the given markets whose allowed count grows at the next headquarters
        /// level: new when none were allowed before, else available with the new count. Items
        /// sold in no market (no marketType, as a hero place) are left out.
        /// </summary>
        public static List<NextLevelItemEntry> GetNewLevelItems(MapItemDef headquartersDef, MarketType[] marketTypes, int level, DefData defs)
        {
            var result = new List<NextLevelItemEntry>();
            var current = ((HeadquartersLevelDef)headquartersDef.levels[level]).mapItemsAmount;
            var next = ((HeadquartersLevelDef)headquartersDef.levels[level + 1]).mapItemsAmount;
            if (next == null)
            {
                return result;
            }

            foreach (var kvp in next)
            {
                MapItemDef def;
                if (!defs.mapItems.TryGetValue(kvp.Key, out def) || def.marketType == null || !marketTypes.Contains(MarketManager.GetType(def.marketType)))
                {
                    continue;
                }

                int before = current != null && current.ContainsKey(kvp.Key) ? current[kvp.Key] : 0;
                if (kvp.Value <= before)
                {
                    continue;
                }

                result.Add(before == 0
                    ? new NextLevelItemEntry(def.icon, 0.5f, Locale.TryGet("new"), NextLevelItemEntry.StateType.New, def.name, def.desc)
                    : new NextLevelItemEntry(def.icon, 0.5f, "+" + (kvp.Value - before), NextLevelItemEntry.StateType.Available, def.name, def.desc));
            }
            return result;
        }

        /// <summary>
        /// False when there is no restriction.
        /// </summary>
        public static bool IsCondition(RestrictionsDef restriction, Func<RestrictionsDef, bool> condition)
        {
            return restriction != null && condition(restriction);
        }

        /// <summary>
        /// A limited offer is on from its start time until start + duration.
        /// </summary>
        public static bool IsAvailable(this ChestLimitedDef limited, double time)
        {
            return time >= limited.startTime && time < limited.startTime + limited.duration;
        }

        /// <summary>
        /// The locale key of what a lot sells: a hero boost consumable or a hero's parts.
        /// </summary>
        public static string GetBlackMarketLotName(BlackMarketLotDef lot, DefData defs)
        {
            if (lot.id.consumable != null)
            {
                return defs.heroBoostConsumables[lot.id.consumable].name;
            }
            return defs.heroes[lot.id.heroPart].name;
        }

        private static float ApplyPercent(int value, int percent)
        {
            return value * (100 + percent) / 100f;
        }
    }
}
