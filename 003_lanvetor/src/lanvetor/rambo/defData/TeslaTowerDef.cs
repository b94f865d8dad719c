/*
 * Tower definition whose levels are TimeTowerLevelDef entries, each adding a duration to the usual
 * tower level fields.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TeslaTowerDef : TowerDef {
        public TeslaTowerDef(object value) : base(value) {
        }

        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
            TimeTowerLevelDef[] levels = new TimeTowerLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = new TimeTowerLevelDef(rawLevels.__get(i));
                }
            }
            
            // The array's runtime type stays TimeTowerLevelDef[], so storing any other
            // MapItemLevelDef subtype into the returned array later throws
            // ArrayTypeMismatchException.
            return ((MapItemLevelDef[]) (levels) );
        }
    }
}
