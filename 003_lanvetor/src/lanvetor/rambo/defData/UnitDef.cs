/*
 * Parses a unit definition on top of UnitDefBase: two prefab ids, a description, a required space
 * number, an ordered array of UnitLevelDef entries, and two optional parts, a hidden flag and a
 * RestrictionsDef. Required fields are read directly. hidden and restriction are read only when
 * Reflect.hasField finds them and otherwise stay null. Levels keep their source order, so
 * levels[i] comes from element i of the raw list.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Reflect = haxe.root.Reflect;
    using Array = haxe.root.Array;

    public class UnitDef : UnitDefBase {
        public UnitDef(object value) : base(value) {
            this._battlePrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "battlePrefabId", 1042166999, true));
            this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
            
            // hidden stays null when absent, which callers can treat differently from an explicit
            // false.
            if (Reflect.hasField(value, "hidden")) {
                this._hidden = ((bool?) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "hidden", 1284898666, true))) );
            }
            
            // The raw levels must be an array; an empty list produces a zero-length array.
            Array rawLevels = ((Array) (global::haxe.lang.Runtime.getField(value, "levels", 609205871, true)) );
            UnitLevelDef[] levels = new UnitLevelDef[rawLevels.length];
            this._levels = levels;
            int index = 0;
            {
                int count = rawLevels.length;
                
                while (index < count) {
                    int i = index++;
                    this._levels[i] = new UnitLevelDef(rawLevels.__get(i));
                }
            }
            
            this._placementPrefabId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "placementPrefabId", 1637355140, true));
            this._requiredSpace = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "requiredSpace", 975901415, true));
            
            // restriction is built only when present. With no restriction field the property
            // returns null, so callers must check before using it.
            if (Reflect.hasField(value, "restriction")) {
                this._restriction = new RestrictionsDef(((object) (global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true)) ));
            }
        }

        protected RestrictionsDef _restriction;

        public RestrictionsDef restriction => _get_restriction();

        protected RestrictionsDef _get_restriction() {
            return this._restriction;
        }

        protected int _requiredSpace;

        public int requiredSpace => _get_requiredSpace();

        protected int _get_requiredSpace() {
            return this._requiredSpace;
        }

        protected string _placementPrefabId;

        public string placementPrefabId => _get_placementPrefabId();

        protected string _get_placementPrefabId() {
            return this._placementPrefabId;
        }

        protected UnitLevelDef[] _levels;

        /// <summary>
        /// Returns the stored array itself, so writes by callers change this definition.
        /// </summary>
        public UnitLevelDef[] levels => _get_levels();

        protected UnitLevelDef[] _get_levels() {
            return this._levels;
        }

        protected bool? _hidden;

        public bool? hidden => _get_hidden();

        protected bool? _get_hidden() {
            return this._hidden;
        }

        protected string _desc;

        public string desc => _get_desc();

        protected string _get_desc() {
            return this._desc;
        }

        protected string _battlePrefabId;

        public string battlePrefabId => _get_battlePrefabId();

        protected string _get_battlePrefabId() {
            return this._battlePrefabId;
        }
    }
}
