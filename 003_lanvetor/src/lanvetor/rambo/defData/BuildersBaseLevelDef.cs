namespace lanvetor.rambo.defData {
    /// <summary>
    /// Builders base level that adds a required integer maxBuilders.
    /// </summary>
    public class BuildersBaseLevelDef : MapItemLevelDef {
        public BuildersBaseLevelDef(object value) : base(value) {
            this._maxBuilders = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxBuilders", 1233840060, true));
        }

        protected int _maxBuilders;

        public int maxBuilders => _get_maxBuilders();

        protected int _get_maxBuilders() {
            return this._maxBuilders;
        }
    }
}
