/*
 * Extends MultiplierSkillDef with a required stat name and three optional settings: a global flag,
 * a hero flag and a unitId.
 */
namespace lanvetor.rambo.defData {
    using Reflect = haxe.root.Reflect;

    public class UnitBoostSkillDef : MultiplierSkillDef {
        public UnitBoostSkillDef(object value) : base(value) {
            // Optional flags are stored as bool?, so absent, true and false are three separate
            // states. The base constructor has already run on the same record before these reads.
            if (Reflect.hasField(value, "global")) {
                this._global = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "global", 665989475, true))) );
            }
            
            if (Reflect.hasField(value, "hero")) {
                this._hero = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true))) );
            }
            
            // stat is the only required field added here and is read without a presence check.
            this._stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
            
            if (Reflect.hasField(value, "unitId")) {
                this._unitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitId", 1670689663, true));
            }
        }

        protected string _unitId;

        public string unitId => _get_unitId();

        protected string _get_unitId() {
            return this._unitId;
        }

        protected string _stat;

        public string stat => _get_stat();

        protected string _get_stat() {
            return this._stat;
        }

        protected bool? _hero;

        public bool? hero => _get_hero();

        protected bool? _get_hero() {
            return this._hero;
        }

        protected bool? _global;

        /// <summary>
        /// The @ prefix marks global as an identifier rather than the keyword used in global::
        /// qualifiers.
        /// </summary>
        public bool? @global => _get_global();

        protected bool? _get_global() {
            return this._global;
        }
    }
}
