/*
 * Holds skill effects that change ability or building stats, and a module that tracks achievement
 * progress and pays achievement rewards. Each AbilBoost and BuildingBoost subclass overrides only
 * mod, adding a power value to one or more stat fields. BuildingBoost.applyDefender chooses which
 * map objects in State.instance receive that mod: objects within a radius found through objBVH, or
 * every object when radius is 0. ExplodeOnDeath copies its scaled range and the power onto a Unit.
 * AchievementsModule feeds achievement conditions to ConditionProcessor through callback objects
 * that share one-element int arrays with the caller, records progress in context.storage, and lets
 * collectAchievementReward consume completed levels one at a time. Apart from the three callback
 * classes, each class also answers the haxe runtime's reflective get, set and invoke calls by
 * matching the hash passed in.
 */
using rambo.battle.entities;
using haxe.root;

namespace rambo.battle.skills {
    /// <summary>
    /// Ability boost that raises AbilStats.damage by the skill power.
    /// </summary>
    public class AbilBoostDamage : AbilBoost {
        /// <summary>
        /// The EmptyObject constructor runs no setup. The parameterless one runs the static
        /// constructor below, which chains to AbilBoost's static setup.
        /// </summary>
        public AbilBoostDamage(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public AbilBoostDamage() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_AbilBoostDamage(this);
        }

        public static void __hx_ctor_rambo_battle_skills_AbilBoostDamage(AbilBoostDamage __hx_this) {
            AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(__hx_this);
        }

        /// <summary>
        /// Adds power as given, so a negative power lowers damage. No bound is applied.
        /// </summary>
        override public void mod(AbilStats stats, int power) {
            stats.damage += power;
        }

        /// <summary>
        /// For the hash paired with "mod" it returns a Closure bound to this instance. Every other
        /// hash falls through to AbilBoost, so inherited members stay reachable by reflection.
        /// </summary>
        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Ability boost that raises AbilStats.duration by the skill power; same constructor chain as
    /// AbilBoostDamage.
    /// </summary>
    public class AbilBoostDuration : AbilBoost {
        public AbilBoostDuration(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public AbilBoostDuration() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_AbilBoostDuration(this);
        }

        public static void __hx_ctor_rambo_battle_skills_AbilBoostDuration(AbilBoostDuration __hx_this) {
            AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(__hx_this);
        }
        /// <summary>
        /// Plain addition with no bound on either side.
        /// </summary>
        override public void mod(AbilStats stats, int power) {
            stats.duration += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Ability boost that raises AbilStats.count by the skill power.
    /// </summary>
    public class AbilBoostCount : AbilBoost {
        public AbilBoostCount(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public AbilBoostCount() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_AbilBoostCount(this);
        }

        public static void __hx_ctor_rambo_battle_skills_AbilBoostCount(AbilBoostCount __hx_this) {
            AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(__hx_this);
        }

        /// <summary>
        /// Plain addition; the result is not clamped.
        /// </summary>
        override public void mod(AbilStats stats, int power) {
            stats.count += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Ability boost that raises AbilStats.cooldown, with an upper cap.
    /// </summary>
    public class AbilBoostCooldown : AbilBoost {
        public AbilBoostCooldown(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public AbilBoostCooldown() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_AbilBoostCooldown(this);
        }

        public static void __hx_ctor_rambo_battle_skills_AbilBoostCooldown(AbilBoostCooldown __hx_this) {
            AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(__hx_this);
        }

        /// <summary>
        /// Sums first and then caps at 100: cooldown 90 with power 25 gives 100, not 115. There is
        /// no lower cap, so a negative power can take cooldown below 0.
        /// </summary>
        override public void mod(AbilStats stats, int power) {
            stats.cooldown = System.Math.Min(stats.cooldown+power, 100);
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Base for boosts applied to map objects around a position. Subclasses supply mod, and radius,
    /// def and type decide which objects receive it.
    /// </summary>
    public class BuildingBoost : SkillEffectDef {
        /// <summary>
        /// Starts as read from the skill def and is rescaled once by init. A value of 0 removes the
        /// distance limit altogether.
        /// </summary>
        public int radius;
        /// <summary>
        /// When not null, only objects whose MapObjectDef name equals this string are boosted.
        /// </summary>
        public string def;
        /// <summary>
        /// When not null, only objects whose MapObjectDef type equals this string are boosted. init
        /// checks it against MapObjectDef.ctorMap.
        /// </summary>
        public string type;
        public BuildingBoost(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public BuildingBoost() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_BuildingBoost(this);
        }

        /// <summary>
        /// Clears all three filters to null or 0 before the SkillEffectDef setup runs.
        /// </summary>
        public static void __hx_ctor_rambo_battle_skills_BuildingBoost(BuildingBoost __hx_this) {
            __hx_this.type = null;
            __hx_this.def = null;
            __hx_this.radius = 0;
            SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
        }
        /// <summary>
        /// Scales radius by 8/100 using integer division: 250 becomes 20, and 12 becomes 0, which
        /// means no range limit. A second call would scale it again, so this must run once per def.
        /// A non-null type that is missing from MapObjectDef.ctorMap throws, and the message names
        /// the skill.
        /// </summary>
        override public void init(string name, Defs defs) {
            radius = radius * 8 / 100;
            if (type != null && !MapObjectDef.ctorMap.exists(type))
                throw haxe.lang.HaxeException.wrap("invalid type name " + type + " in skill def " + name);
        }
        /// <summary>
        /// Calls mod on each map object that passes the def and type filters and, when radius is
        /// positive, lies within radius of (posX, posY).
        /// </summary>
        override public void applyDefender(int posX, int posY, int power) {
            var _this = this;
            if (radius > 0) {
                // The spatial query is padded by 8 beyond radius, while testRangeSq keeps the
                // exact radius. The callback therefore makes the final distance decision.
                var queryRange = radius + 8;
                var queryRangeSq = queryRange * queryRange;
                var testRangeSq = radius * radius;
                // Worked case for radius 20: queryRangeSq is 784 and testRangeSq is 400. An object
                // offset by (12,16) gives 144+256 = 400, so it is boosted.
                State.instance.objBVH.query(posX, posY, queryRangeSq, new BuildingBoost_applyDefender_166__Fun(testRangeSq, queryRangeSq, power, posY, posX, _this));
            } else {
                // With radius 0 or below, distance is ignored and every slot of
                // State.instance.objects is visited.
                for (int i = 0, n = State.instance.objects.Length; i < n; i++) {
                    var obj = State.instance.objects[i];
                    // Null slots are skipped, and a null def or type filter matches anything. _def
                    // is cast to MapObjectDef to read its name and type.
                    if (obj != null && (_this.def == null || ((MapObjectDef)(object)obj._def).name == _this.def) && (_this.type == null || ((MapObjectDef)(object)obj._def).type == _this.type)) {
                        mod(obj.stats, power);
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing here; each BuildingBoost subclass overrides it to change specific
        /// MapObjectStats fields.
        /// </summary>
        public virtual void mod(MapObjectStats stats, int power) {}

        /// <summary>
        /// A float assigned to radius is truncated toward zero by the int cast, so 12.9 is stored
        /// as 12.
        /// </summary>
        override public double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
            if (hash == 821481554) {
                radius = (int)value;
                return value;
            }
            return base.__hx_setField_f(field, hash, value, handleProperties);
        }

        /// <summary>
        /// Strings are converted with Runtime.toString and radius with Runtime.toInt. Unmatched
        /// hashes go to SkillEffectDef.
        /// </summary>
        override public object __hx_setField(string field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 1292432058:
                    type = haxe.lang.Runtime.toString(value);
                    return value;
                case 4995525:
                    def = haxe.lang.Runtime.toString(value);
                    return value;
                case 821481554:
                    radius = haxe.lang.Runtime.toInt(value);
                    return value;
                default:
                    return base.__hx_setField(field, hash, value, handleProperties);
            }
        }

        /// <summary>
        /// Methods come back as Closures bound to this instance and fields come back as their
        /// current values. Anything else is looked up in SkillEffectDef.
        /// </summary>
        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 5445314:
                    return new haxe.lang.Closure(this, "mod", 5445314);
                case 952296625:
                    return new haxe.lang.Closure(this, "applyDefender", 952296625);
                case 1169898256:
                    return new haxe.lang.Closure(this, "init", 1169898256);
                case 1292432058:
                    return type;
                case 4995525:
                    return def;
                case 821481554:
                    return radius;
                default:
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
            }
        }

        /// <summary>
        /// Float read path; only radius is served here.
        /// </summary>
        override public double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            if (hash == 821481554)
                return radius;
            return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
        }

        /// <summary>
        /// mod is called directly: the first argument is cast to MapObjectStats, the second is
        /// converted to int, and null is returned. applyDefender and init are dispatched by name
        /// through Runtime.slowCallField.
        /// </summary>
        override public object __hx_invokeField(string field, int hash, Array dynargs) {
            switch (hash) {
                case 952296625:
                case 1169898256:
                    return haxe.lang.Runtime.slowCallField(this, field, dynargs);
                case 5445314:
                    mod((MapObjectStats)dynargs.__get(0), haxe.lang.Runtime.toInt(dynargs.__get(1)));
                    break;
                default:
                    return base.__hx_invokeField(field, hash, dynargs);
            }
            return null;
        }

        /// <summary>
        /// Adds this class's field names before the base class appends its own.
        /// </summary>
        override public void __hx_getFields(Array baseArr) {
            baseArr.push("type");
            baseArr.push("def");
            baseArr.push("radius");
            base.__hx_getFields(baseArr);
        }
    }
    /// <summary>
    /// Callback passed to objBVH.query by applyDefender. It carries the query values and the owning
    /// BuildingBoost, so it applies the same filters as the full scan.
    /// </summary>
    public class BuildingBoost_applyDefender_166__Fun : haxe.lang.Function {
        public int testRangeSq;
        public int queryRangeSq;
        public int power;
        public int posY;
        public int posX;
        /// <summary>
        /// The boost whose def and type filters and whose mod are applied to each candidate.
        /// </summary>
        public BuildingBoost _gthis;

        public BuildingBoost_applyDefender_166__Fun(int testRangeSq, int queryRangeSq, int power, int posY, int posX, BuildingBoost _gthis) : base(1, 1) {
            this.testRangeSq = testRangeSq;
            this.queryRangeSq = queryRangeSq;
            this.power = power;
            this.posY = posY;
            this.posX = posX;
            this._gthis = _gthis;
        }

        /// <summary>
        /// The candidate index arrives either as the float argument or, when the dynamic argument
        /// is not undefined, converted from it. It indexes State.instance.objects.
        /// </summary>
        override public double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
            int i = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (int)__fn_float1 : haxe.lang.Runtime.toInt(__fn_dyn1);
            var obj = State.instance.objects[i];
            if (obj != null && (_gthis.def == null || ((MapObjectDef)(object)obj._def).name == _gthis.def) && (_gthis.type == null || ((MapObjectDef)(object)obj._def).type == _gthis.type)) {
                // The offset from the boost centre, used only in squared form so no square root is
                // needed.
                var nx = obj.posX - posX;
                var ny = obj.posY - posY;
                // Objects returned by the padded query but lying outside the exact radius are left
                // unchanged.
                if (nx*nx + ny*ny <= testRangeSq) {
                    _gthis.mod(obj.stats, power);
                }
            }
            // Returns queryRangeSq on every call, whether or not the object matched.
            return queryRangeSq;
        }
    }
    /// <summary>
    /// Building boost that adds power to MapObjectStats.health.
    /// </summary>
    public class BuildingBoostHealth : BuildingBoost {
        public BuildingBoostHealth(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public BuildingBoostHealth() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_BuildingBoostHealth(this);
        }

        public static void __hx_ctor_rambo_battle_skills_BuildingBoostHealth(BuildingBoostHealth __hx_this) {
            BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(__hx_this);
        }

        /// <summary>
        /// Plain addition; no cap or floor is applied.
        /// </summary>
        override public void mod(MapObjectStats stats, int power) {
            stats.health += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Building boost that adds power to MapObjectStats.damage.
    /// </summary>
    public class BuildingBoostDamage : BuildingBoost {
        public BuildingBoostDamage(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public BuildingBoostDamage() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_BuildingBoostDamage(this);
        }

        public static void __hx_ctor_rambo_battle_skills_BuildingBoostDamage(BuildingBoostDamage __hx_this) {
            BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(__hx_this);
        }

        /// <summary>
        /// Plain addition of the raw power.
        /// </summary>
        override public void mod(MapObjectStats stats, int power) {
            stats.damage += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Building boost that changes three timing fields by the same amount.
    /// </summary>
    public class BuildingBoostAttackSpeed : BuildingBoost {
        public BuildingBoostAttackSpeed(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public BuildingBoostAttackSpeed() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_BuildingBoostAttackSpeed(this);
        }

        public static void __hx_ctor_rambo_battle_skills_BuildingBoostAttackSpeed(BuildingBoostAttackSpeed __hx_this) {
            BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(__hx_this);
        }

        /// <summary>
        /// The same power is added to shotDelay, period and burstReload, so all three move
        /// together.
        /// </summary>
        override public void mod(MapObjectStats stats, int power) {
            stats.shotDelay += power;
            stats.period += power;
            stats.burstReload += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Building boost that adds power to MapObjectStats.duration.
    /// </summary>
    public class BuildingBoostDuration : BuildingBoost {
        public BuildingBoostDuration(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public BuildingBoostDuration() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_BuildingBoostDuration(this);
        }

        public static void __hx_ctor_rambo_battle_skills_BuildingBoostDuration(BuildingBoostDuration __hx_this) {
            BuildingBoost.__hx_ctor_rambo_battle_skills_BuildingBoost(__hx_this);
        }
        /// <summary>
        /// Plain addition of the raw power.
        /// </summary>
        override public void mod(MapObjectStats stats, int power) {
            stats.duration += power;
        }

        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            if (hash == 5445314)
                return new haxe.lang.Closure(this, "mod", 5445314);
            return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Skill effect that arms a unit to explode when it dies.
    /// </summary>
    public class ExplodeOnDeath : SkillEffectDef {
        /// <summary>
        /// Explosion range. It starts at 3, may be replaced from the def, and is then rescaled by
        /// init.
        /// </summary>
        public int range;
        public ExplodeOnDeath(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {}

        public ExplodeOnDeath() : base(haxe.lang.EmptyObject.EMPTY) {
            __hx_ctor_rambo_battle_skills_ExplodeOnDeath(this);
        }

        public static void __hx_ctor_rambo_battle_skills_ExplodeOnDeath(ExplodeOnDeath __hx_this) {
            __hx_this.range = 3;
            SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
        }

        /// <summary>
        /// Same integer scaling as BuildingBoost.init. The default 3 becomes 3*8/100 = 0, and a def
        /// range of 50 becomes 4. A second call would scale it again.
        /// </summary>
        override public void init(string name, Defs defs) {
            range = range * 8 / 100;
        }
        /// <summary>
        /// Overwrites rather than adds, so the last ExplodeOnDeath applied to a hero sets both its
        /// explosion range and its damage. The power is used directly as the damage.
        /// </summary>
        override public void applySelf(Unit hero, int power) {
            hero.deathExplosionRange = range;
            hero.deathExplosionDamage = power;
        }

        /// <summary>
        /// A float value is truncated into the int range field.
        /// </summary>
        override public double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
            if (hash == 1679795645) {
                range = (int)value;
                return value;
            }
            return base.__hx_setField_f(field, hash, value, handleProperties);
        }

        /// <summary>
        /// Non-float values are converted with Runtime.toInt; other hashes go to SkillEffectDef.
        /// </summary>
        override public object __hx_setField(string field, int hash, object value, bool handleProperties) {
            if (hash == 1679795645) {
                range = haxe.lang.Runtime.toInt(value);
                return value;
            }
            return base.__hx_setField(field, hash, value, handleProperties);
        }

        /// <summary>
        /// Exposes applySelf and init as bound Closures and range as its value.
        /// </summary>
        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 908037146:
                    return new haxe.lang.Closure(this, "applySelf", 908037146);
                case 1169898256:
                    return new haxe.lang.Closure(this, "init", 1169898256);
                case 1679795645:
                    return range;
                default:
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
            }
        }

        override public double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            if (hash == 1679795645)
                return range;
            return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
        }

        /// <summary>
        /// Adds "range" before the base class fields.
        /// </summary>
        override public void __hx_getFields(Array baseArr) {
            baseArr.push("range");
            base.__hx_getFields(baseArr);
        }
    }
}
namespace rambo.modules {
    /// <summary>
    /// Tracks achievement progress under storage path self/achievements/&lt;id&gt; and pays one
    /// reward level per collect call.
    /// </summary>
    public class AchievementsModule : haxe.lang.HxObject {
        /// <summary>
        /// Supplies storage, defs and the player module; it is read on every call and never
        /// replaced except through reflection.
        /// </summary>
        public Context context;
        /// <summary>
        /// Evaluates each achievement condition and reports the result to a callback.
        /// </summary>
        public ConditionProcessor conditions;

        public  AchievementsModule(global::haxe.lang.EmptyObject empty) {
        }

        public  AchievementsModule(global::rambo.Context context, global::rambo.modules.ConditionProcessor conditions) {
            global::rambo.modules.AchievementsModule.__hx_ctor_rambo_modules_AchievementsModule(this, context, conditions);
        }

        public static void __hx_ctor_rambo_modules_AchievementsModule(AchievementsModule __hx_this, Context context, ConditionProcessor conditions) {
            __hx_this.context = context;
            __hx_this.conditions = conditions;
        }

        /// <summary>
        /// Pays the next uncollected level of one achievement in the "real" resource. It throws if
        /// the achievement has no stored state, if its def has no logic, if every completed level
        /// has already been paid, or if the logic kind is unknown.
        /// </summary>
        public virtual void collectAchievementReward(string achievementId, double time) {
            object state = context.storage._get(new Array(new object[] { "self", "achievements", achievementId }));
            if (state == null)
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/AchievementsModule.hx:13: characters 31-91)");

            // If no reward has been collected yet, the field is absent and the last taken level
            // counts as -1, so the first payable level is 0.
            int lastTakenRewardLevel = Reflect.hasField(state, "lastTakenRewardLevel")
                ? haxe.lang.Runtime.toInt(haxe.lang.Runtime.getField(state, "lastTakenRewardLevel", 223822596, true))
                : -1;
            int lastCompleteLevel = (int)haxe.lang.Runtime.getField_f(state, "lastCompleteLevel", 1819102677, true);
            // Throws when no completed level is left to pay. This also covers a fresh state, where
            // both values are -1.
            if (lastTakenRewardLevel >= lastCompleteLevel)
                throw haxe.lang.HaxeException.wrap("Награда за текущий уровень достижения уже получена");

            // Only one level is paid per call, even if several are complete.
            int rewardLevel = lastTakenRewardLevel + 1;
            object logic = context.defs._get(new Array(new object[] { "achievements", achievementId, "logic" }));
            if (logic == null)
                throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/AchievementsModule.hx:20: characters 25-83)");

            int reward = 0;
            // The name of the first field of logic selects the shape. "complex" holds the levels
            // array directly, "simple" holds it under simple.levels, and any other name throws.
            switch (haxe.lang.Runtime.toString(Reflect.fields(logic).__get(0))) {
                case "complex": {
                    Array levels = (Array)haxe.lang.Runtime.getField(logic, "complex", 57763376, true);
                    reward = (int)haxe.lang.Runtime.getField_f(levels.__get(rewardLevel), "realReward", 1363260781, true);
                    break;
                }
                case "simple": {
                    object simple = haxe.lang.Runtime.getField(logic, "simple", 947848242, true);
                    Array levels = (Array)haxe.lang.Runtime.getField(simple, "levels", 609205871, true);
                    reward = (int)haxe.lang.Runtime.getField_f(levels.__get(rewardLevel), "realReward", 1363260781, true);
                    break;
                }
                default:
                    throw haxe.lang.HaxeException.wrap("invalid choice");
            }

            // The reward is added before the storage updates below, so a throw from addOneResource
            // leaves the stored level unchanged.
            context.modules.player.addOneResource("real", reward, ResourceChangeReason.AchievementCollect(achievementId));
            context.storage._set(new Array(new object[] { "self", "achievements", achievementId, "lastTakenRewardLevel" }), rewardLevel);
            // lastRewardTime stays set while completed levels remain unpaid. For example, with
            // lastComplete 2 and nothing taken, calls pay levels 0, 1 and 2; the first two set
            // lastRewardTime and the third deletes it.
            if (lastCompleteLevel > rewardLevel) {
                context.storage._set(new Array(new object[] { "self", "achievements", achievementId, "lastRewardTime" }), time);
            } else {
                context.storage._delete(new Array(new object[] { "self", "achievements", achievementId, "lastRewardTime" }));
            }
        }

        /// <summary>
        /// Advances stored progress for every achievement in defs by evaluating its conditions. It
        /// updates count and lastCompleteLevel and stamps lastRewardTime with time whenever a new
        /// level is reached.
        /// </summary>
        public virtual void processAchievements(double time) {
            object achievements = context.defs._get(new Array(new object[] { "achievements" }));
            // Achievements are visited in the order given by orderedKeys.
            Array ids = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(achievements);
            int index = 0;
            while (index < ids.length) {
                string id = haxe.lang.Runtime.toString(ids.__get(index));
                index++;
                object achievement = Reflect.field(achievements, id);
                object state = context.storage._get(new Array(new object[] { "self", "achievements", id }));
                if (state == null) {
                    // A missing state is created with count 0 and lastCompleteLevel -1, meaning no
                    // level done, and is stored at once.
                    state = new haxe.lang.DynamicObject(new int[0], new object[0], new int[] { 1248019663, 1819102677 }, new double[] { 0d, -1d });
                    context.storage._set(new Array(new object[] { "self", "achievements", id }), state);
                }

                int storedCount = (int)haxe.lang.Runtime.getField_f(state, "count", 1248019663, true);
                int storedLevel = (int)haxe.lang.Runtime.getField_f(state, "lastCompleteLevel", 1819102677, true);
                object logic = haxe.lang.Runtime.getField(achievement, "logic", 2029246814, true);

                switch (haxe.lang.Runtime.toString(Reflect.fields(logic).__get(0))) {
                    case "complex": {
                        Array levels = (Array)haxe.lang.Runtime.getField(logic, "complex", 57763376, true);
                        // Every level is already complete, so the condition is not evaluated at
                        // all.
                        if (storedLevel >= levels.length - 1)
                            break;

                        // One-element arrays let the callback write results back to this method.
                        int[] count = new int[] { storedCount };
                        int[] lastCompleteLevel = new int[] { storedLevel };
                        int levelCount = levels.length;
                        // Checks each unfinished level in turn, passing that level's condition.
                        // Each level that is met moves lastCompleteLevel forward and restarts the
                        // count at 0; the first level not met ends the loop.
                        for (int level = lastCompleteLevel[0] + 1; level < levelCount; level++) {
                            // Each level has its own condition, and the callback compares the
                            // resulting count against that level's count.
                            conditions.processCondition(haxe.lang.Runtime.getField(levels.__get(level), "condition", 2083776923, true),
                                new AchievementsModule_processAchievements_91__Fun(levels, lastCompleteLevel, level, count));
                            // Stops at the first level that the callback did not mark complete.
                            if (lastCompleteLevel[0] < level)
                                break;
                        }

                        // Writes only values that changed, so an achievement with no progress
                        // produces no storage writes.
                        if (count[0] != storedCount) {
                            context.storage._set(new Array(new object[] { "self", "achievements", id, "count" }), count[0]);
                        }
                        // A newly reached level records both the time and the level;
                        // lastTakenRewardLevel is left for collectAchievementReward.
                        if (lastCompleteLevel[0] != storedLevel) {
                            context.storage._set(new Array(new object[] { "self", "achievements", id, "lastRewardTime" }), time);
                            context.storage._set(new Array(new object[] { "self", "achievements", id, "lastCompleteLevel" }), lastCompleteLevel[0]);
                        }
                        break;
                    }
                    case "simple": {
                        // A single condition drives every level, and each level only sets a count
                        // threshold.
                        object simple = haxe.lang.Runtime.getField(logic, "simple", 947848242, true);
                        Array levels = (Array)haxe.lang.Runtime.getField(simple, "levels", 609205871, true);
                        // Skipped once the last level is complete.
                        if (storedLevel >= levels.length - 1)
                            break;

                        int[] newCount = new int[] { storedCount };
                        conditions.processCondition(haxe.lang.Runtime.getField(simple, "condition", 2083776923, true),
                            new AchievementsModule_processAchievements_52__Fun(newCount));

                        // The count is clamped to the last level's threshold, so progress beyond
                        // the final level is not stored.
                        int maxCount = (int)haxe.lang.Runtime.getField_f(levels.__get(levels.length - 1), "count", 1248019663, true);
                        if (newCount[0] > maxCount)
                            newCount[0] = maxCount;
                        // If the count did not change, nothing is written and levels are not
                        // rechecked.
                        if (newCount[0] == storedCount)
                            break;

                        context.storage._set(new Array(new object[] { "self", "achievements", id, "count" }), newCount[0]);

                        int reachedLevel = storedLevel;
                        // Moves forward while the next level's threshold is met; the length-2
                        // bound keeps reachedLevel+1 inside the array. With thresholds [5,10,20],
                        // storedLevel -1 and count 11, the level goes -1 to 0 to 1 and stops
                        // because 20 > 11.
                        while (reachedLevel <= levels.length - 2
                            && newCount[0] >= (int)haxe.lang.Runtime.getField_f(levels.__get(reachedLevel + 1), "count", 1248019663, true)) {
                            reachedLevel++;
                        }

                        // Several levels can be passed in one call, but only the highest one is
                        // stored.
                        if (reachedLevel > storedLevel) {
                            context.storage._set(new Array(new object[] { "self", "achievements", id, "lastRewardTime" }), time);
                            context.storage._set(new Array(new object[] { "self", "achievements", id, "lastCompleteLevel" }), reachedLevel);
                        }
                        break;
                    }
                    default:
                        throw haxe.lang.HaxeException.wrap("invalid choice");
                }
            }
        }

        /// <summary>
        /// Lets the haxe runtime set conditions or context by hash with a direct cast.
        /// </summary>
        override public object __hx_setField(string field, int hash, object value, bool handleProperties) {
            switch (hash) {
                case 825785976:
                    conditions = (ConditionProcessor)value;
                    return value;
                case 427267567:
                    context = (Context)value;
                    return value;
                default:
                    return base.__hx_setField(field, hash, value, handleProperties);
            }
        }

        /// <summary>
        /// Public methods come back as Closures bound to this instance, and the two fields come
        /// back as values.
        /// </summary>
        override public object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            switch (hash) {
                case 346683955:
                    return new haxe.lang.Closure(this, "processAchievements", 346683955);
                case 1002563636:
                    return new haxe.lang.Closure(this, "collectAchievementReward", 1002563636);
                case 825785976:
                    return conditions;
                case 427267567:
                    return context;
                default:
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
            }
        }

        /// <summary>
        /// Converts the dynamic arguments to the declared types and returns null once the call is
        /// done.
        /// </summary>
        override public object __hx_invokeField(string field, int hash, Array dynargs) {
            switch (hash) {
                case 346683955:
                    processAchievements(haxe.lang.Runtime.toDouble(dynargs.__get(0)));
                    break;
                case 1002563636:
                    collectAchievementReward(haxe.lang.Runtime.toString(dynargs.__get(0)), haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                    break;
                default:
                    return base.__hx_invokeField(field, hash, dynargs);
            }
            return null;
        }

        /// <summary>
        /// Adds this class's field names before the base class names.
        /// </summary>
        override public void __hx_getFields(Array baseArr) {
            baseArr.push("conditions");
            baseArr.push("context");
            base.__hx_getFields(baseArr);
        }
    }

    /// <summary>
    /// Callback for one level of a "complex" achievement. It shares count and lastCompleteLevel
    /// with processAchievements.
    /// </summary>
    public class AchievementsModule_processAchievements_91__Fun : haxe.lang.Function {
        /// <summary>
        /// The achievement's levels array; currentLevel indexes it to read the threshold.
        /// </summary>
        public Array value;
        public int[] lastCompleteLevel;
        public int currentLevel;
        public int[] count;

        public AchievementsModule_processAchievements_91__Fun(Array value, int[] lastCompleteLevel, int currentLevel, int[] count) : base(1, 0) {
            this.value = value;
            this.lastCompleteLevel = lastCompleteLevel;
            this.currentLevel = currentLevel;
            this.count = count;
        }

        /// <summary>
        /// Updates the shared count from a ConditionResult. It returns false once the level is
        /// reached and true otherwise.
        /// </summary>
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            ConditionResult result = (ConditionResult)__fn_dyn1;
            // Index 1 replaces the count with the parameter and index 2 adds the parameter. Any
            // other index leaves the count as it is but still checks the threshold.
            switch (result.index) {
                case 1:
                    count[0] = haxe.lang.Runtime.toInt(result.@params[0]);
                    break;
                case 2:
                    count[0] += haxe.lang.Runtime.toInt(result.@params[0]);
                    break;
            }
            // With count 3, a result of index 2 carrying 4, and a threshold of 5, the count
            // becomes 7 and the level is done. The count then restarts at 0 for the next level.
            if (count[0] >= (int)haxe.lang.Runtime.getField_f(value.__get(currentLevel), "count", 1248019663, true)) {
                lastCompleteLevel[0] = currentLevel;
                count[0] = 0;
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Callback for a "simple" achievement; it only updates the shared count.
    /// </summary>
    public class AchievementsModule_processAchievements_52__Fun : haxe.lang.Function {
        public int[] newCount;

        public AchievementsModule_processAchievements_52__Fun(int[] newCount) : base(1, 0) {
            this.newCount = newCount;
        }

        /// <summary>
        /// Index 1 replaces the count and index 2 adds to it, with no threshold check. The callback
        /// always returns true, and processAchievements does the clamping and level logic.
        /// </summary>
        override public object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
            ConditionResult result = (ConditionResult)__fn_dyn1;
            switch (result.index) {
                case 1:
                    newCount[0] = haxe.lang.Runtime.toInt(result.@params[0]);
                    break;
                case 2:
                    newCount[0] += haxe.lang.Runtime.toInt(result.@params[0]);
                    break;
            }
            return true;
        }
    }

}
