/*
 * Tower level that reads one more required integer, duration, after the base constructor has
 * parsed the shared level fields.
 */
namespace lanvetor.rambo.defData {
    public class TimeTowerLevelDef : TowerLevelDef {
        public TimeTowerLevelDef(object value) : base(value) {
            this._duration = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
        }

        protected int _duration;

        public int duration => _get_duration();

        protected int _get_duration() {
            return this._duration;
        }
    }
}
