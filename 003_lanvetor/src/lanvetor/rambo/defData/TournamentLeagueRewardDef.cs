/*
 * One league reward in which both parts are optional: a chest id and an integer named real may
 * appear alone, together, or not at all.
 */
namespace lanvetor.rambo.defData {
    using Reflect = haxe.root.Reflect;

    public class TournamentLeagueRewardDef {
        public TournamentLeagueRewardDef(object value) {
            // Each field is read only when present. An absent field leaves the string null or the
            // int? without a value, so callers must check before use.
            if (Reflect.hasField(value, "chestId")) {
                this._chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
            }
            
            if (Reflect.hasField(value, "real")) {
                this._real = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "real", 1269255006, true))) );
            }
        }

        protected int? _real;

        public int? real => _get_real();

        protected int? _get_real() {
            return this._real;
        }

        protected string _chestId;

        public string chestId => _get_chestId();

        protected string _get_chestId() {
            return this._chestId;
        }
    }
}
