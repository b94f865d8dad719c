/*
 * Map item definition that adds no fields of its own and only parses each raw level into a
 * TrainingCampLevelDef.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TrainingCampDef : MapItemDef {
        public TrainingCampDef(object value) : base(value) {
        }

        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
            TrainingCampLevelDef[] levels = new TrainingCampLevelDef[((int) (rawLevels.length) )];
            
            int index = 0;
            {
                int count = ((int) (rawLevels.length) );
                
                while (index < count) {
                    int i = index++;
                    levels[i] = new TrainingCampLevelDef(rawLevels.__get(i));
                }
            }
            
            // Because of array covariance the runtime type stays TrainingCampLevelDef[], so only
            // TrainingCampLevelDef values may be stored into the returned array.
            return ((MapItemLevelDef[]) (levels) );
        }
    }
}
