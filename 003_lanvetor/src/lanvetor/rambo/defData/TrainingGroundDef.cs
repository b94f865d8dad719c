/*
 * Map item definition that adds no fields of its own; its levels are TrainingGroundLevelDef
 * entries, each carrying a capacity.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TrainingGroundDef : MapItemDef {
        public TrainingGroundDef(object value) : base(value) {
        }

        /// <summary>
        /// The raw value is cast to an array, so a non-array value fails the cast and a null value
        /// fails at the length read. Entries keep their source order.
        /// </summary>
        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
            TrainingGroundLevelDef[] levels = new TrainingGroundLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = new TrainingGroundLevelDef(rawLevels.__get(i));
                }
            }
            
            return ((MapItemLevelDef[]) (levels) );
        }
    }
}
