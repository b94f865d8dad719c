namespace lanvetor.rambo.defData {
    /// <summary>
    /// Tower level that adds a required integer damage value.
    /// </summary>
    public class TowerLevelDef : MapItemLevelDef {
        public TowerLevelDef(object value) : base(value) {
            this._damage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "damage", 501518447, true));
        }

        protected int _damage;

        public int damage => _get_damage();

        protected int _get_damage() {
            return this._damage;
        }
    }
}
