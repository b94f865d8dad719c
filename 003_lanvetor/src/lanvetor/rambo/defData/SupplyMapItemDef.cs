/*
 * Map item definition that adds no fields and only overrides level parsing, creating each level
 * through a factory call from a type name instead of a direct constructor.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class SupplyMapItemDef : MapItemDef {
        public SupplyMapItemDef(object value) : base(value) {
        }

        /// <summary>
        /// Expects the raw levels as an array and returns one MapItemLevelDef per entry, in the
        /// same order. The cast after the factory call throws InvalidCastException if the factory
        /// returns some other type.
        /// </summary>
        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
            MapItemLevelDef[] levels = new MapItemLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = ((MapItemLevelDef) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.defData.MapItemLevelDef", rawLevels.__get(i))) );
                }
            }
            
            return levels;
        }
    }
}
