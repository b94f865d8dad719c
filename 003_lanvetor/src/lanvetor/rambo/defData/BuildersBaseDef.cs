namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    /// <summary>
    /// Map item whose levels are BuildersBaseLevelDef objects built directly.
    /// </summary>
    public class BuildersBaseDef : MapItemDef {
        public BuildersBaseDef(object value) : base(value) {
        }

        protected override MapItemLevelDef[] _init_levels(object value) {
            Array rawLevels = ((Array) (value) );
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
