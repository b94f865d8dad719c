/*
 * Holds two required integers, rate and limit, read once from the raw record. The class has no
 * logic beyond returning them.
 */
namespace lanvetor.rambo.defData {
    public class TributeDef {
        public TributeDef(object value) {
            this._limit = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "limit", 1963007803, true));
            this._rate = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rate", 1269060320, true));
        }

        protected int _rate;

        public int rate => _get_rate();

        protected int _get_rate() {
            return this._rate;
        }

        protected int _limit;

        public int limit => _get_limit();

        protected int _get_limit() {
            return this._limit;
        }
    }
}
