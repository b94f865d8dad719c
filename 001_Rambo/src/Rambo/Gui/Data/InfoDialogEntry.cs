/*
 * Builds the rows of an item info dialog for units, actions and mines from their level
 * definitions. Each row can optionally show the step to the next level or the boosts from perks
 * and hero skills. The static Create picks a concrete entry from the runtime type of the def and,
 * for units and actions, from the def id. Each entry reads its stats from levels[Level] and treats
 * the next level as the current one at the last level, so differences there fall to zero.
 * GetDetails returns one ItemDetailsEntry per stat, and GetIncreaseData decides whether a row
 * carries an upgrade step, a bonus breakdown or nothing. The action subclasses and the nurse entry
 * gather hero skill boosts once in their constructors and reuse them on every GetDetails call.
 */
using Elravan.SharedLogic;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Data
{
    public abstract partial class InfoDialogEntry
    {
        /// <summary>
        /// Upgrade callback taking the def id and the two flags of StartUpgrade; while it is null,
        /// StartUpgrade does nothing.
        /// </summary>
        protected System.Action<string, bool, bool> StartUpgradeFunc;

        public InfoDialogEntry(string defId, string name, int level, string desc, string prefabId)
        {
            DefId = defId;
            Level = level;
            Name = name;
            Desc = desc;
            PrefabId = prefabId;
        }

        /// <summary>
        /// Compared against hero skill targets and squad unit ids, and passed to the upgrade
        /// callback.
        /// </summary>
        public string DefId { get; private set; }

        public string Name { get; private set; }

        public string Desc { get; private set; }

        public string PrefabId { get; private set; }

        /// <summary>
        /// Zero-based index into the def's levels array; every GetDetails reads levels[Level] and
        /// uses levels[Level + 1] as the next level when one exists.
        /// </summary>
        public int Level { get; private set; }

        public int UpgradeDuration { get; private set; }

        public Dictionary<string, int> UpgradeCost { get; private set; }

        public RestrictionsDef UpgradeRestriction { get; private set; }

        public abstract List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showHeroBonus);

        /// <summary>
        /// Forwards the request to StartUpgradeFunc with this entry's DefId; the null check makes
        /// it a no-op when no callback is set.
        /// </summary>
        public void StartUpgrade(bool instantly, bool spendReal)
        {
            if (StartUpgradeFunc != null)
            {
                StartUpgradeFunc(DefId, instantly, spendReal);
            }
        }
        
        /// <summary>
        /// Dispatches on the runtime type of def. UnitDef and ActionDef go to their own Create,
        /// which further select by defId, and MineDef builds a mine entry directly. Any other
        /// object, including null, yields null, so callers must handle a missing entry. squadId is
        /// used only for units, to find the hero leading that squad.
        /// </summary>
        public static InfoDialogEntry Create(object def, string defId, int level, int squadId, ISharedLogic logic)
        {
            var unitDef = def as UnitDef;
            if (unitDef != null)
            {
                return InfoDialogUnitEntry.Create(unitDef, defId, level, squadId, logic);
            }
            var actionDef = def as ActionDef;
            if (actionDef != null)
            {
                return InfoDialogActionEntry.Create(actionDef, defId, level, logic);
            }
            var mineDef = def as MineDef;
            if (mineDef != null)
            {
                return new InfoDialogMineEntry(mineDef, defId, level, logic);
            }

            return null;
        }
        
        /// <summary>
        /// Base entries are not rotatable; the unit entry overrides this to true.
        /// </summary>
        public virtual bool Rotatable
        {
            get { return false; }
        }

        /// <summary>
        /// Chooses what a row shows beside its value. An upgrade step wins when present and is
        /// returned as the formatted string, which converts implicitly to InfoDetailsIncreaseData.
        /// Otherwise a positive bonus or clan bonus yields a SkillIncreaseData with the per-hero
        /// breakdown. With neither, the result is null and no increase is drawn. For example, a
        /// null upgradeIncrease with a bonusIncrease of 30 gives formatter(30) plus the breakdown.
        /// </summary>
        protected InfoDetailsIncreaseData GetIncreaseData(int? upgradeIncrease, float? bonusIncrease, Func<float, string> formatter, float clanBonus = 0f, List<KeyValuePair<string, float>> heroBonuses = null)
        {
            InfoDetailsIncreaseData increase = null;
            if (upgradeIncrease.HasValue)
            {
                increase = formatter(upgradeIncrease.Value);
            }
            else if (bonusIncrease.HasValue && bonusIncrease.Value > 0f || clanBonus > 0)
            {
                // bonusIncrease.Value is read here, so a caller passing a positive clanBonus must
                // also pass a bonusIncrease. GetHealthDetails and the unit GetDetails zero their
                // clanBonus whenever they leave the bonus null.
                increase = new SkillIncreaseData(formatter(bonusIncrease.Value), clanBonus, heroBonuses, formatter);
            }

            return increase;
        }

        /// <summary>
        /// Unit entry for the nurse, which both attacks and heals. Its damage row shows damage and
        /// healing side by side as "damage/heal", and hero skills for the heal stat are merged with
        /// those for damage.
        /// </summary>
        private class InfoDialogNurseEntry : InfoDialogUnitEntry
        {
            private readonly Dictionary<string, float> _skillHealingIncreases;

            public InfoDialogNurseEntry(UnitDef def, string defId, int level, int squadId, ISharedLogic logic)
                : base(def, defId, level, squadId, logic)
            {
                // Only the hero leading squadId counts, and only if that squad holds this unit
                // type; see GetSkillStatIncrease.
                _skillHealingIncreases = GetSkillStatIncrease(logic, "heal", squadId);
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                var curLevel = _def.levels[Level];
                // At the last level the next level is the current one, so every difference below
                // becomes 0 and the increase-only rows drop out.
                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : curLevel;

                var hpDetails = GetHealthDetails(curLevel, nextLevel, showIncrease, showBonus);
                if (hpDetails != null)
                {
                    details.Add(hpDetails);
                }

                int curDamage = DefTools.CalculateDPS(_def, Level);
                // nextDamage and nextHeal hold the step to the next level, not the next level's
                // value; for example, DPS 40 now and 46 next gives 6.
                int nextDamage = DefTools.CalculateDPS(_def, Level < _def.levels.Length - 1 ? Level + 1 : Level) - curDamage;

                int curHeal = DefTools.CalculateHPS(_def, Level);
                int nextHeal = DefTools.CalculateHPS(_def, Level < _def.levels.Length - 1 ? Level + 1 : Level) - curHeal;

                // The combined row is gated only by the damage step: in increase mode, a level
                // that raises healing but not damage shows no row.
                if (!showIncrease || nextDamage > 0)
                {
                    // The damage bonus counts hero skills only, while healing adds the UnitHeal
                    // perk on top of the heal skills. For example, curDamage 100 with skill 0.1
                    // gives 10, and curHeal 50 with heal skill 0.2 and perk 0.1 gives 10 + 5, so
                    // healingBonus2 is 15.
                    float damageBonus = curDamage*_skillDamageIncreases.Sum(d => d.Value);
                    float healingBonus = curHeal*(float)_logic.Queries.GetPerksValue("UnitHeal", DefId);
                    float healingBonus2 = curHeal*_skillHealingIncreases.Sum(h => h.Value) + healingBonus;
                    InfoDetailsIncreaseData increase = null;
                    if (showIncrease)
                    {
                        increase = Formatter.SmartRound(nextDamage) + "/" + Formatter.SmartRound(nextHeal);
                    }
                    else if (showBonus)
                    {
                        if (damageBonus > 0 || healingBonus2 > 0)
                        {
                            // Builds one "damage/heal" string per hero name. The first loop covers
                            // heroes with a damage boost, pairing each with its heal boost or 0,
                            // and the second adds heroes that only boost healing. The All check
                            // keeps a name from appearing twice.
                            List<KeyValuePair<string, string>> bonuses = new List<KeyValuePair<string, string>>();
                            foreach (KeyValuePair<string, float> inc in _skillDamageIncreases)
                            {
                                if (bonuses.All(b => b.Key != inc.Key))
                                {
                                    float healingInc = 0;
                                    _skillHealingIncreases.TryGetValue(inc.Key, out healingInc);
                                    bonuses.Add(new KeyValuePair<string, string>(inc.Key, Formatter.SmartRound(curDamage*inc.Value) + "/" + Formatter.SmartRound(curHeal*healingInc)));
                                }
                            }
                            foreach (KeyValuePair<string, float> inc in _skillHealingIncreases)
                            {
                                if (bonuses.All(b => b.Key != inc.Key))
                                {
                                    float damageInc = 0;
                                    _skillDamageIncreases.TryGetValue(inc.Key, out damageInc);
                                    bonuses.Add(new KeyValuePair<string, string>(inc.Key, Formatter.SmartRound(curDamage*damageInc) + "/" + Formatter.SmartRound(curHeal*inc.Value)));
                                }
                            }

                            // The first string is the total skill-plus-perk bonus. The second
                            // shows the perk part alone, which exists only for healing, hence the
                            // fixed 0 on the damage side; with the numbers above this is 10/15 and
                            // 0/5 before SmartRound formatting.
                            increase = new SkillIncreaseData(Formatter.SmartRound(damageBonus) + "/" + Formatter.SmartRound(healingBonus2), Formatter.SmartRound(0f) + "/" + Formatter.SmartRound(healingBonus), bonuses);
                        }
                    }

                    // Damage, heal and the attack time, converted from milliseconds to seconds,
                    // are passed as tooltip format arguments together with two empty strings.
                    var descData = new object[] {curLevel.damage, curLevel.heal, Formatter.FloatToString(_def.attackTime / 1000f), "", ""};
                    var desc = Locale.Locale.TryGet("tooltip_damage_per_second_nurse", descData);
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("damage") + "/" + Locale.Locale.TryGet("heal_per_second"), "damage", Formatter.SplitNumber(curDamage) + "/" + Formatter.SplitNumber(curHeal), desc, increase));
                }

                // Shown in full mode, and in increase mode only when the next level raises the
                // value; a shorter training time at the next level hides the row.
                int time = curLevel.trainDuration;
                int timeDif = nextLevel.trainDuration - time;
                if (!showIncrease || timeDif > 0)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("train_duration"), "time", Converter.MsToFormatedString(time, false, false), Locale.Locale.TryGet("tooltip_train_duration"), showIncrease ? Formatter.SplitNumber(timeDif) : null));
                }

                // Only the bucks part of the buy cost is shown; other resources in the cost are
                // not read.
                int buyCost = PlayerResources.Create(curLevel.buyCost).GetResource("bucks");
                int buyCost2 = PlayerResources.Create(nextLevel.buyCost).GetResource("bucks");
                if (!showIncrease || buyCost2 > buyCost)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("train_price"), "bucks", Formatter.SplitNumber(buyCost), Locale.Locale.TryGet("tooltip_train_cost"), showIncrease ? Formatter.SplitNumber(buyCost2 - buyCost) : null));
                }

                // Traits that do not change per level appear only in full mode.
                if (!showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("required_space"), "capacity", _def.requiredSpace.ToString(), Locale.Locale.TryGet("tooltip_unit_capacity"), null));
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("movement_speed"), "speed", Locale.Locale.TryGet(Converter.SpeedToString(_def.moveSpeed)), Locale.Locale.TryGet("tooltip_speed"), null));
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("attack_range"), "range", Locale.Locale.TryGet(Converter.AttackRangeToString(_def.attackRange)), Locale.Locale.TryGet("tooltip_attack_range"), null));
                }

                // Increase mode ends with the experience needed to upgrade, passed as the increase
                // text with a null value.
                if (showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("experience"), "experience", null, Locale.Locale.TryGet("tooltip_experience"), curLevel.upgrade.exp.ToString()));
                }

                return details;
            }
        }

        private partial class InfoDialogUnitEntry : InfoDialogEntry
        {
            /// <summary>
            /// Hero skill multipliers keyed by hero name; each value is multiplied by the base stat
            /// to get the bonus points shown.
            /// </summary>
            protected readonly Dictionary<string, float> _skillDamageIncreases;
            protected readonly Dictionary<string, float> _skillHealthIncreases;

            protected UnitDef _def;
            protected ISharedLogic _logic;

            /// <summary>
            /// Picks the nurse subclass by def id; every other unit uses the generic entry.
            /// </summary>
            public static InfoDialogEntry Create(UnitDef def, string defId, int level, int squadId, ISharedLogic logic)
            {
                if (defId == "nurse")
                {
                    return new InfoDialogNurseEntry(def, defId, level, squadId, logic);
                }

                return new InfoDialogUnitEntry(def, defId, level, squadId, logic);
            }

            /// <summary>
            /// Builds the health row or returns null. In increase mode, the row needs a positive
            /// health step or a positive UnitHealth perk bonus; in full mode it is always built.
            /// </summary>
            protected ItemDetailsEntry GetHealthDetails(UnitLevelDef levelDef, UnitLevelDef nextLevelDef, bool showIncrease, bool showBonus)
            {
                int health = levelDef.health;
                int? increase = null;
                if (showIncrease)
                {
                    increase = nextLevelDef.health - health;
                }

                // The perk is looked up by _def.name rather than DefId and scales base health; for
                // example, health 200 with perk 0.05 gives 10.
                float bonus = health * (float)_logic.Queries.GetPerksValue("UnitHealth", _def.name);
                if (!showIncrease || ((increase.HasValue && increase.Value > 0) || bonus > 0))
                {
                    float? increase2 = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    
                    // With showBonus, the total is skills plus perk: health 200, skill {A: 0.1}
                    // and perk 0.05 give 20 + 10 = 30, with breakdown (A, 20). Without showBonus,
                    // the perk is zeroed so GetIncreaseData shows no bonus.
                    if (showBonus)
                    {
                        increase2 = health * _skillHealthIncreases.Sum(h => h.Value) + bonus;
                        bonuses = _skillHealthIncreases.Select(inc => new KeyValuePair<string, float>(inc.Key, health * inc.Value)).ToList();
                    }
                    else
                    {
                        bonus = 0f;
                    }

                    // In increase mode the increase has a value, so the step is shown and the
                    // bonus arguments are ignored; a row kept only by the perk then shows a step
                    // of 0.
                    var increaseData = GetIncreaseData(increase, increase2, Formatter.SmartRound, bonus, bonuses);

                    return new ItemDetailsEntry(Locale.Locale.TryGet("health"), "health", Formatter.SplitNumber(health), Locale.Locale.TryGet("tooltip_unit_health"), increaseData);
                }

                return null;
            }

            /// <summary>
            /// Generic unit rows in fixed order: health, damage per second, training time and
            /// training price. These are followed by static traits in full mode or by the
            /// experience cost in increase mode.
            /// </summary>
            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                var curLevel = _def.levels[Level];
                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : curLevel;

                var hpDetails = GetHealthDetails(curLevel, nextLevel, showIncrease, showBonus);
                if (hpDetails != null)
                {
                    details.Add(hpDetails);
                }

                int damage = DefTools.CalculateDPS(_def, Level);
                int? damageDif = null;
                if (showIncrease)
                {
                    damageDif = DefTools.CalculateDPS(_def, Level < _def.levels.Length - 1 ? Level + 1 : Level) - damage;
                }
                // Same scheme as health: the UnitDamage perk is scaled by DPS and folded into the
                // skill bonus only when showBonus is set.
                float bonus = damage*(float)_logic.Queries.GetPerksValue("UnitDamage", _def.name);
                if (!showIncrease || ((damageDif.HasValue && damageDif.Value > 0) || bonus > 0))
                {
                    float? increase2 = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    if (showBonus)
                    {
                        increase2 = damage*_skillDamageIncreases.Sum(d => d.Value) + bonus;
                        bonuses = _skillDamageIncreases.Select(inc => new KeyValuePair<string, float>(inc.Key, inc.Value * damage)).ToList();
                    }
                    else
                    {
                        bonus = 0f;
                    }

                    var increase = GetIncreaseData(damageDif, increase2, Formatter.SmartRound, bonus, bonuses);

                    // Burst units get a tooltip with per-shot damage, shots per burst and burst
                    // reload in seconds; the others get per-shot damage and the attack interval.
                    // burstReload.Value requires a reload whenever burst is set.
                    var burstDesc = "";
                    if (_def.burst != null)
                    {
                        burstDesc = Locale.Locale.TryGet("tooltip_damage_per_second_burst", new object[] {curLevel.damage, _def.burst.Value, Formatter.FloatToString(_def.burstReload.Value/1000f), ""});
                    }
                    else
                    {
                        burstDesc = Locale.Locale.TryGet("tooltip_damage_per_second", new object[] {curLevel.damage, Formatter.FloatToString(_def.attackTime/1000f), ""});
                    }
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("damage_per_second"), "damage", Formatter.SplitNumber(damage), burstDesc, increase));
                }

                int time = curLevel.trainDuration;
                int timeDif = nextLevel.trainDuration - time;
                if (!showIncrease || timeDif > 0)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("train_duration"), "time", Converter.MsToFormatedString(time, false, false), Locale.Locale.TryGet("tooltip_train_duration"), showIncrease ? Formatter.SplitNumber(timeDif) : null));
                }

                int buyCost = PlayerResources.Create(curLevel.buyCost).GetResource("bucks");
                int buyCost2 = PlayerResources.Create(nextLevel.buyCost).GetResource("bucks");
                if (!showIncrease || buyCost2 > buyCost)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("train_price"), "bucks", Formatter.SplitNumber(buyCost), Locale.Locale.TryGet("tooltip_train_cost"), showIncrease ? Formatter.SplitNumber(buyCost2 - buyCost) : null));
                }

                if (!showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("required_space"), "capacity", _def.requiredSpace.ToString(), Locale.Locale.TryGet("tooltip_unit_capacity"), null));
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("movement_speed"), "speed", Locale.Locale.TryGet(Converter.SpeedToString(_def.moveSpeed)), Locale.Locale.TryGet("tooltip_speed"), null));
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("attack_range"), "range", Locale.Locale.TryGet(Converter.AttackRangeToString(_def.attackRange)), Locale.Locale.TryGet("tooltip_attack_range"), null));
                }

                if (showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("experience"), "experience", null, Locale.Locale.TryGet("tooltip_experience"), curLevel.upgrade.exp.ToString()));
                }

                return details;
            }

            public override bool Rotatable
            {
                get { return true; }
            }

            /// <summary>
            /// Returns at most one entry, keyed by the name of the hero leading squadId and holding
            /// the summed power of that hero's skill effects that boost this stat for this unit.
            /// The result is empty when logic or player data is missing, the squad is unknown, has
            /// no hero or holds another unit type, or the hero is still dead.
            /// </summary>
            protected Dictionary<string, float> GetSkillStatIncrease(ISharedLogic logic, string stat, int squadId)
            {
                Dictionary<string, float> dict = new Dictionary<string, float>();
                if (logic != null && logic.Data.self != null && logic.Data.self.squads.ContainsKey(squadId))
                {
                    var squad = logic.Data.self.squads[squadId];
                    if (squad.heroId != null && squad.units.defId == DefId)
                    {
                        var hero = logic.Data.self.heroes[squad.heroId.Value];
                        // A hero counts when it has no death end time or that time has passed by
                        // the logic clock.
                        if (hero.deathEndTime == null || hero.deathEndTime != null && hero.deathEndTime <= logic.TimeProvider.GetTime())
                        {
                            var heroDef = logic.Defs.heroes[hero.defId];
                            var skillId = heroDef.skillId;
                            var effects = logic.Defs.heroSkills[skillId].effects;
                            double incr = 0d;
                            for (int effIdx = 0; effIdx < effects.Length; ++effIdx)
                            {
                                var effect = effects[effIdx];
                                if (effect.unitBoost != null)
                                {
                                    // A null unitId means the boost applies to every unit. The
                                    // effect index is passed so that each effect's own power is
                                    // computed with the hero's fusion counter.
                                    if ((effect.unitBoost.unitId == null || effect.unitBoost.unitId == DefId))
                                    {
                                        if (effect.unitBoost.stat == stat)
                                        {
                                            var fusionCounter = hero.fusionCounter;
                                            incr += logic.Queries.CalculateSkillPower(skillId, fusionCounter, effIdx);
                                        }
                                    }
                                }
                            }

                            // Zero totals are left out, so a hero without a matching boost adds no
                            // breakdown entry.
                            if (incr > 0d)
                            {
                                dict.Add(heroDef.name, (float) incr);
                            }
                        }
                    }
                }

                return dict;
            }
        }

        private partial class InfoDialogActionEntry : InfoDialogEntry
        {
            /// <summary>
            /// Action level data; subclasses index _def.levels by Level.
            /// </summary>
            protected readonly ActionDef _def;

            /// <summary>
            /// Maps action ids to specialised entries. Napalm and artillery share the rockets view,
            /// and freeze and smoke share the duration view. Unknown ids fall back to the base
            /// entry, which only lists experience.
            /// </summary>
            public static InfoDialogEntry Create(ActionDef def, string defId, int level, ISharedLogic logic)
            {
                switch (defId)
                {
                    case "medkit": return new InfoDialogMedkitEntry(def, defId, level, logic);
                    case "napalm":
                    case "artillery": return new InfoDialogRocketsEntry(def, defId, level, logic);
                    case "flare": return new InfoDialogFlareEntry(def, defId, level, logic);
                    case "freeze":
                    case "smoke": return new InfoDialogTimeEntry(def, defId, level, logic);
                    case "enrage": return new InfoDialogEnrageEntry(def, defId, level, logic);
                    case "paratroops": return new InfoDialogParatroopsEntry(def, defId, level, logic);
                }

                return new InfoDialogActionEntry(def, defId, level, logic);
            }

            /// <summary>
            /// Shared tail of every action's rows. Subclasses add their own rows first and append
            /// this, so the experience cost comes last in increase mode; in full mode it adds
            /// nothing.
            /// </summary>
            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();
                
                var curLevel = _def.levels[Level];

                if (showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("experience"), "experience", null, Locale.Locale.TryGet("tooltip_experience"), curLevel.upgrade.exp.ToString()));
                }

                return details;
            }

            /// <summary>
            /// Unlike the unit version, this scans every squad with a living hero, whatever unit
            /// the squad holds. It sums the abilMultBoost effects for the given stat that target
            /// this action or every action (a null abil). It returns one pair per qualifying hero,
            /// and the list keeps two heroes with the same def name as separate entries.
            /// </summary>
            protected List<KeyValuePair<string, float>> GetSkillStatIncreases(ISharedLogic logic, string stat)
            {
                List<KeyValuePair<string,float>> list = new List<KeyValuePair<string, float>>();
                if (logic != null && logic.Data.self != null)
                {
                    var squads = logic.Data.self.squads.Values;
                    foreach (var squad in squads)
                    {
                        if (squad.heroId == null)
                        {
                            continue;
                        }
                        var hero = logic.Data.self.heroes[squad.heroId.Value];
                        if (hero.deathEndTime == null || hero.deathEndTime != null && hero.deathEndTime <= logic.TimeProvider.GetTime())
                        {
                            var heroDef = logic.Defs.heroes[hero.defId];
                            var skillId = heroDef.skillId;
                            var effects = logic.Defs.heroSkills[skillId].effects;
                            double incr = 0d;
                            for (int effIdx = 0; effIdx < effects.Length; ++effIdx)
                            {
                                var effect = effects[effIdx];
                                if (effect.abilMultBoost != null)
                                {
                                    if ((effect.abilMultBoost.abil == null || effect.abilMultBoost.abil == DefId))
                                    {
                                        if (effect.abilMultBoost.stat == stat)
                                        {
                                            var fusionCounter = hero.fusionCounter;
                                            incr += logic.Queries.CalculateSkillPower(skillId, fusionCounter, effIdx);
                                        }
                                    }
                                }
                            }

                            if (incr > 0d)
                            {
                                list.Add(new KeyValuePair<string, float>(heroDef.name, (float)incr));
                            }
                        }
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Adds a duration row for actions with a timed effect; the flare, medkit and enrage
        /// entries build on it.
        /// </summary>
        private class InfoDialogTimeEntry : InfoDialogActionEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillDurationIncreases;

            public InfoDialogTimeEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(def, defId, level, logic)
            {
                // Duration boosts come from any living hero's abilMultBoost on the duration stat.
                _skillDurationIncreases = GetSkillStatIncreases(logic, "duration");
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();
                
                var curLevel = _def.levels[Level];

                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : _def.levels[Level];
                
                int duration = curLevel.duration;
                int? durDif = null;
                if (showIncrease)
                {
                    durDif = nextLevel.duration - duration;
                }
                
                // The short-circuit keeps durDif.Value from being read outside increase mode,
                // where it is null.
                if (!showIncrease || durDif.Value > 0)
                {
                    float? bonus = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    if (showBonus)
                    {
                        // The total is rounded to whole milliseconds but the per-hero entries are
                        // not; for example, duration 5000 with boosts 0.15 and 0.1 gives a total
                        // of 1250 and entries of 750 and 500.
                        float bonusValue = _skillDurationIncreases.Sum(d => d.Value);
                        bonus = Mathf.RoundToInt(duration*bonusValue);
                        bonuses = _skillDurationIncreases.Select(d => new KeyValuePair<string, float>(d.Key, duration*d.Value)).ToList();
                    }

                    // The formatter turns milliseconds into seconds before SmartRound, so a bonus
                    // of 1250 is formatted from 1.25.
                    var increase = GetIncreaseData(durDif, bonus, inc => Formatter.SmartRound(inc/1000f), 0, bonuses);
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("duration"), "time", Converter.MsToFormatedString(duration, false, true), Locale.Locale.TryGet("tooltip_duration"), increase));
                }

                // Base rows follow, so the experience cost stays last.
                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }
        }

        /// <summary>
        /// Adds a cooldown row in front of the duration row inherited from the time entry.
        /// </summary>
        private class InfoDialogFlareEntry : InfoDialogTimeEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillCooldownDecreases;

            public InfoDialogFlareEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(def, defId, level, logic)
            {
                _skillCooldownDecreases = GetSkillStatIncreases(logic, "cooldown");
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();
                
                var curLevel = _def.levels[Level];

                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : _def.levels[Level];

                // Levels without a cooldown skip the row. When the current level has one, the next
                // level must too, as its Value is read in increase mode.
                if (curLevel.cooldown != null)
                {
                    var cooldown = curLevel.cooldown.Value;
                    int? cooldownDif = null;
                    if (showIncrease)
                    {
                        // The subtraction is reversed so that a shorter cooldown at the next level
                        // gives a positive step. For example, 30000 now and 25000 next gives 5000,
                        // which FormatIncrease shows as a decrease.
                        cooldownDif = cooldown - nextLevel.cooldown.Value;
                    }
                    if (!showIncrease || cooldownDif.Value > 0)
                    {
                        int? bonus = null;
                        List<KeyValuePair<string, float>> bonuses = null;
                        if (showBonus)
                        {
                            // Products are truncated to int and made positive, since
                            // FormatIncrease supplies the minus sign itself; for example, cooldown
                            // 30000 with a summed value of -0.1 gives 3000.
                            bonus = Mathf.Abs((int)(cooldown*_skillCooldownDecreases.Sum(c => c.Value)));
                            bonuses = _skillCooldownDecreases.Select(c => new KeyValuePair<string, float>(c.Key, Mathf.Abs((int)(cooldown * c.Value)))).ToList();
                        }

                        var increase = GetIncreaseData(cooldownDif, bonus, FormatIncrease, 0, bonuses);

                        details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("cooldown"), "cooldown", Converter.MsToFormatedString(cooldown, false, true), Locale.Locale.TryGet("tooltip_cooldown"), increase));
                    }
                }

                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }

            /// <summary>
            /// Formats a millisecond amount as a reduction by prefixing a minus sign.
            /// </summary>
            private string FormatIncrease(float inc)
            {
                return "-" + Converter.MsToFormatedString((int)inc, false, true);
            }
        }

        /// <summary>
        /// Shows how many troops the action drops. When its unit def is found, it also shows that
        /// unit's health and DPS at the action's level.
        /// </summary>
        private class InfoDialogParatroopsEntry : InfoDialogActionEntry
        {
            /// <summary>
            /// Per-hero troop count bonus in whole units, keyed by hero name.
            /// </summary>
            private readonly Dictionary<string, int> _skillCountIncreases = new Dictionary<string, int>();
            private readonly UnitDef _unitDef;

            public InfoDialogParatroopsEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(def, defId, level, logic)
            {
                // The unit def stays null when the id is empty or unknown, which hides the unit
                // rows.
                if (!string.IsNullOrEmpty(def.unit))
                {
                    if (logic.Defs.units.ContainsKey(def.unit))
                    {
                        _unitDef = logic.Defs.units[def.unit];
                    }
                }

                if (logic != null && logic.Data.self != null)
                {
                    var squads = logic.Data.self.squads.Values;
                    foreach (var squad in squads)
                    {
                        if (squad.heroId == null)
                        {
                            continue;
                        }
                        var hero = logic.Data.self.heroes[squad.heroId.Value];
                        if (hero.deathEndTime == null || hero.deathEndTime != null && hero.deathEndTime <= logic.TimeProvider.GetTime())
                        {
                            var heroDef = logic.Defs.heroes[hero.defId];
                            var skillId = heroDef.skillId;
                            var effects = logic.Defs.heroSkills[skillId].effects;
                            // Each effect's power is truncated to int before summing, so fractions
                            // are dropped per effect; for example, 1.7 and 1.7 add up to 2, not 3.
                            int incr = 0;
                            // effIdx is advanced for every effect, matching or not, so it stays
                            // equal to the array position passed to CalculateSkillPower.
                            int effIdx = 0;
                            foreach (var effect in effects)
                            {
                                if (effect.abilAddBoost != null)
                                {
                                    if ((effect.abilAddBoost.abil == null || effect.abilAddBoost.abil == DefId))
                                    {
                                        if (effect.abilAddBoost.stat == "paratroops")
                                        {
                                            var fusionCounter = hero.fusionCounter;
                                            incr += (int) logic.Queries.CalculateSkillPower(skillId, fusionCounter, effIdx);
                                        }
                                    }
                                }
                                ++effIdx;
                            }

                            if (incr > 0)
                            {
                                _skillCountIncreases.Add(heroDef.name, incr);
                            }
                        }
                    }
                }
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                var curLevel = _def.levels[Level];

                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : _def.levels[Level];

                // Every level of this action needs a count, as Value is read without a check.
                int count = curLevel.count.Value;
                int? countDif = null;
                if (showIncrease)
                {
                    countDif = nextLevel.count.Value - count;
                }
                if (!showIncrease || countDif.Value > 0)
                {
                    float? countBonus = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    if (showBonus)
                    {
                        // Integer bonus counts are summed and shown as whole numbers through the
                        // formatter's int cast.
                        countBonus = _skillCountIncreases.Sum(c => c.Value);
                        bonuses = _skillCountIncreases.Select(c => new KeyValuePair<string, float>(c.Key, (float)c.Value)).ToList();
                    }
                    var increase = GetIncreaseData(countDif, countBonus, inc => Formatter.SplitNumber((int)inc), heroBonuses: bonuses);

                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("paratroops_count"), "paratroops", count.ToString(), Locale.Locale.TryGet("tooltip_paratroops_count"), increase));
                }

                if (_unitDef != null)
                {
                    // The action's Level also indexes the unit's levels, and the bounds check uses
                    // the action's level count, so the unit def needs at least as many levels as
                    // the action.
                    var curUnitLevel = _unitDef.levels[Level];
                    var nextUnitLevel = Level < _def.levels.Length - 1 ? _unitDef.levels[Level + 1] : curUnitLevel;
                    var hDif = nextUnitLevel.health - curUnitLevel.health;
                    if (!showIncrease || hDif > 0)
                    {
                        details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("health"), "health", (curUnitLevel.health).ToString(), Locale.Locale.TryGet("tooltip_unit_health"), showIncrease ? Formatter.SplitNumber(hDif) : null));
                    }

                    // Unit rows carry only plain upgrade steps, with no hero bonuses.
                    var damage = DefTools.CalculateDPS(_unitDef, Level);
                    var nextDamage = Level < _def.levels.Length - 1 ? DefTools.CalculateDPS(_unitDef, Level + 1) : damage;
                    var dmgDif = nextDamage - damage;
                    if (!showIncrease || dmgDif > 0)
                    {
                        details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("damage_per_second"), "damage", damage.ToString(), Locale.Locale.TryGet("tooltip_damage_per_second", new object[] {damage.ToString(), Formatter.FloatToString(_unitDef.attackTime/1000f), ""}),
                            showIncrease ? Formatter.SplitNumber(dmgDif) : null));
                    }
                }

                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }
        }

        /// <summary>
        /// Shows the total damage per use for napalm and artillery.
        /// </summary>
        private class InfoDialogRocketsEntry : InfoDialogActionEntry
        {
            private List<KeyValuePair<string, float>> _skillDamageIncreases;

            public InfoDialogRocketsEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(def, defId, level, logic)
            {
                _skillDamageIncreases = GetSkillStatIncreases(logic, "damage");
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                var curLevel = _def.levels[Level];

                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : _def.levels[Level];

                var count = curLevel.count ?? 1;
                // Total damage is the per-hit damage times the hit count, with a missing count
                // meaning a single hit; for example, 300 damage and count 4 gives 1200.
                int attacks = curLevel.damage*count;
                int? attacksDif = null;
                if (showIncrease)
                {
                    attacksDif = nextLevel.damage*(nextLevel.count ?? 1) - attacks;
                }
                if (!showIncrease || attacksDif.Value > 0)
                {
                    // Multi-hit levels get a tooltip naming the per-hit damage and the hit count;
                    // single hits use the plain damage tooltip.
                    var desc = curLevel.count != null && curLevel.count > 1 ? Locale.Locale.TryGet("tooltip_damage_burst", new object[] { curLevel.damage, curLevel.count.Value }) : Locale.Locale.TryGet("tooltip_damage");

                    float? bonus = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    if (showBonus)
                    {
                        // The skill bonus scales the total damage, not the per-hit value.
                        bonus = attacks*_skillDamageIncreases.Sum(d => d.Value);
                        bonuses = _skillDamageIncreases.Select(d => new KeyValuePair<string, float>(d.Key, attacks * d.Value)).ToList();
                    }

                    var increase = GetIncreaseData(attacksDif, bonus, Formatter.SmartRound, heroBonuses: bonuses);

                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("damage"), "damage", Formatter.SplitNumber(attacks), desc, increase));
                }

                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }
        }

        /// <summary>
        /// Shows the healing amount ahead of the inherited duration and experience rows.
        /// </summary>
        private class InfoDialogMedkitEntry : InfoDialogTimeEntry
        {
            private readonly List<KeyValuePair<string, float>> _skillHealingIncreases;

            public InfoDialogMedkitEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(def, defId, level, logic)
            {
                // Boosts for the damage stat are used, and the same damage field of each level
                // holds the healing amount read below.
                _skillHealingIncreases = GetSkillStatIncreases(logic, "damage");
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();
                
                var curLevel = _def.levels[Level];

                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] : _def.levels[Level];

                int healing = curLevel.damage;
                int? healingDif = null;
                if (showIncrease)
                {
                    healingDif = nextLevel.damage - healing;
                }
                if (!showIncrease || healingDif.Value > 0)
                {
                    float? bonus = null;
                    List<KeyValuePair<string, float>> bonuses = null;
                    if (showBonus)
                    {
                        bonus = healing * _skillHealingIncreases.Sum(h => h.Value);
                        bonuses = _skillHealingIncreases.Select(h => new KeyValuePair<string, float>(h.Key, healing*h.Value)).ToList();
                    }

                    var increase = GetIncreaseData(healingDif, bonus, Formatter.SmartRound, heroBonuses: bonuses);

                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("heal_per_second"), "health", Formatter.SplitNumber(healing), Locale.Locale.TryGet("tooltip_healing"), increase));
                }

                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }
        }

        private class InfoDialogEnrageEntry : InfoDialogTimeEntry
        {
            public InfoDialogEnrageEntry(ActionDef def, string defId, int level, ISharedLogic logic) : base(def, defId, level, logic)
            {
            }

            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();

                // Shown in every mode with no increase, since the values come from the def rather
                // than its levels; a missing value reads as +0%.
                details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("move_speedup"), "speed", "+" + _def.moveSpeedup.GetValueOrDefault() + "%", Locale.Locale.TryGet("tooltip_move_speedup"), null));
                details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("shot_speedup"), "damage", "+" + _def.shotSpeedup.GetValueOrDefault() + "%", Locale.Locale.TryGet("tooltip_shot_speedup"), null));
                
                details.AddRange(base.GetDetails(showIncrease, showBonus));

                return details;
            }
        }

        private partial class InfoDialogMineEntry : InfoDialogEntry
        {
            private MineDef _def;

            /// <summary>
            /// Lists the mine's damage and, in increase mode, the experience cost; mines have no
            /// bonus rows.
            /// </summary>
            public override List<ItemDetailsEntry> GetDetails(bool showIncrease, bool showBonus)
            {
                List<ItemDetailsEntry> details = new List<ItemDetailsEntry>();
                
                // Level entries are cast to MineLevelDef, and the damage reads below need that
                // cast to succeed.
                var curLevel = _def.levels[Level] as MineLevelDef;
                var nextLevel = Level < _def.levels.Length - 1 ? _def.levels[Level + 1] as MineLevelDef : curLevel;

                var damage = curLevel.damage;
                var dmgDif = nextLevel.damage - damage;
                if (!showIncrease || dmgDif > 0)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("damage"), "damage", Formatter.SplitNumber(damage), Locale.Locale.TryGet("tooltip_damage"), showIncrease ? Formatter.SplitNumber(dmgDif) : null));
                }

                if (showIncrease)
                {
                    details.Add(new ItemDetailsEntry(Locale.Locale.TryGet("experience"), "experience", null, Locale.Locale.TryGet("tooltip_experience"), curLevel.upgrade.exp.ToString()));
                }

                return details;
            }
        }
    }
}
