/*
 * Level entry that reads one required integer, capacity, after MapItemLevelDef's constructor has
 * handled the common level fields.
 */
namespace lanvetor.rambo.defData {
    public class TrainingGroundLevelDef : MapItemLevelDef {
        public TrainingGroundLevelDef(object value) : base(value) {
            this._capacity = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "capacity", 1136329018, true));
        }

        protected int _capacity;

        public int capacity => _get_capacity();

        protected int _get_capacity() {
            return this._capacity;
        }
    }
}
