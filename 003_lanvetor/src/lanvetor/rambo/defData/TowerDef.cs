/*
 * Extends the map item definition with tower combat settings read from the same raw record, and
 * overrides _init_levels to build TowerLevelDef entries. Six numbers (attackTime, damageRange,
 * maxRange, minRange, projectileSpeed, shotDelay) are required and read unconditionally as ints.
 * Five others are read only when Reflect.hasField finds them and otherwise stay null int? values.
 * The base constructor runs before any of these assignments, so anything MapItemDef does during
 * construction sees these fields at their defaults. TeslaTowerDef derives from this type and swaps
 * in its own level parser.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;
    using Reflect = haxe.root.Reflect;

    public class TowerDef : MapItemDef {
        public TowerDef(object value) : base(value) {
            this._attackTime = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackTime", 119764981, true));
            
            // Optional: when damageAngle is missing the property returns null rather than 0, so
            // callers can tell an absent setting from a zero one.
            if (Reflect.hasField(value, "damageAngle")) {
                this._damageAngle = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageAngle", 54407396, true))) );
            }
            
            if (Reflect.hasField(value, "damageDist")) {
                this._damageDist = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageDist", 707364725, true))) );
            }
            
            // No check here ties minRange to maxRange or damageRange to either of them; any
            // ordering between them comes only from the source data.
            this._damageRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damageRange", 1148949198, true));
            this._maxRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxRange", 238876793, true));
            this._minRange = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "minRange", 1532433099, true));
            this._projectileSpeed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "projectileSpeed", 407925982, true));
            this._shotDelay = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "shotDelay", 1383671849, true));
            
            // The three target-timing settings are independent: any subset may be present, and
            // each missing one stays null.
            if (Reflect.hasField(value, "targetSearchPeriod")) {
                this._targetSearchPeriod = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetSearchPeriod", 1768449914, true))) );
            }
            
            if (Reflect.hasField(value, "targetThreshold")) {
                this._targetThreshold = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetThreshold", 425934362, true))) );
            }
            
            if (Reflect.hasField(value, "targetUpdatePeriod")) {
                this._targetUpdatePeriod = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetUpdatePeriod", 82214107, true))) );
            }
        }

        protected int _attackTime;

        public int attackTime => _get_attackTime();

        protected int _get_attackTime() {
            return this._attackTime;
        }

        protected int? _damageAngle;

        public int? damageAngle => _get_damageAngle();

        protected int? _get_damageAngle() {
            return this._damageAngle;
        }

        protected int? _damageDist;

        public int? damageDist => _get_damageDist();

        protected int? _get_damageDist() {
            return this._damageDist;
        }

        protected int _damageRange;

        public int damageRange => _get_damageRange();

        protected int _get_damageRange() {
            return this._damageRange;
        }

        /// <summary>
        /// Takes the raw levels as an array and returns them in order. Each entry is made by the
        /// factory from a type name and cast to TowerLevelDef, which throws InvalidCastException if
        /// the factory returns anything else.
        /// </summary>
        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
            TowerLevelDef[] levels = new TowerLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = ((TowerLevelDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.TowerLevelDef", rawLevels.__get(i))) );
                }
            }
            
            // The returned array's runtime type is TowerLevelDef[], so writing a MapItemLevelDef
            // that is not a TowerLevelDef into it throws ArrayTypeMismatchException.
            return ((MapItemLevelDef[]) (levels) );
        }

        protected int _maxRange;

        public int maxRange => _get_maxRange();

        protected int _get_maxRange() {
            return this._maxRange;
        }

        protected int _minRange;

        public int minRange => _get_minRange();

        protected int _get_minRange() {
            return this._minRange;
        }

        protected int _projectileSpeed;

        public int projectileSpeed => _get_projectileSpeed();

        protected int _get_projectileSpeed() {
            return this._projectileSpeed;
        }

        protected int _shotDelay;

        public int shotDelay => _get_shotDelay();

        protected int _get_shotDelay() {
            return this._shotDelay;
        }

        protected int? _targetSearchPeriod;

        public int? targetSearchPeriod => _get_targetSearchPeriod();

        protected int? _get_targetSearchPeriod() {
            return this._targetSearchPeriod;
        }

        protected int? _targetThreshold;

        public int? targetThreshold => _get_targetThreshold();

        protected int? _get_targetThreshold() {
            return this._targetThreshold;
        }

        protected int? _targetUpdatePeriod;

        public int? targetUpdatePeriod => _get_targetUpdatePeriod();

        protected int? _get_targetUpdatePeriod() {
            return this._targetUpdatePeriod;
        }
    }
}
