/*
 * Extends MapItemDef with optional market title, description and image strings, and supplies its
 * own level parsing. The override of _init_levels turns a raw array into BuildersBaseLevelDef
 * objects, one per element in the same order, and returns them typed as the base level array.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    /// <summary>
    /// Map item whose levels are BuildersBaseLevelDef objects built directly; the market texts and
    /// image show it among the premium offers.
    /// </summary>
    public class BuildersBaseDef : MapItemDef {
        /// <summary>
        /// base(value) runs before the three market fields are read, so anything the base
        /// constructor does still sees them as null.
        /// </summary>
        public BuildersBaseDef(object value) : base(value) {
            if (haxe.root.Reflect.hasField(value, "marketTitle")) {
                this._marketTitle = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "marketTitle", 2135410236, true));
            }
            if (haxe.root.Reflect.hasField(value, "marketDescription")) {
                this._marketDescription = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "marketDescription", 76401824, true));
            }
            if (haxe.root.Reflect.hasField(value, "marketImage")) {
                this._marketImage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "marketImage", 745918463, true));
            }
        }

        protected string _marketTitle;

        public string marketTitle => _marketTitle;

        protected string _marketDescription;

        public string marketDescription => _marketDescription;

        protected string _marketImage;

        public string marketImage => _marketImage;

        protected override MapItemLevelDef[] _init_levels(object value) {
            // The value must be a runtime array; any other non-null object makes this cast throw
            // InvalidCastException.
            Array rawLevels = ((Array) (value) );
            // The array's runtime element type is BuildersBaseLevelDef, so storing any other
            // MapItemLevelDef subtype into the returned array throws ArrayTypeMismatchException.
            BuildersBaseLevelDef[] levels = new BuildersBaseLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = new BuildersBaseLevelDef(rawLevels.__get(i));
                }
            }
            
            // Covariant array cast; the element type stays BuildersBaseLevelDef.
            return ((MapItemLevelDef[]) (levels) );
        }
    }
}
