/*
 * Holds up to three optional strings (action, cellId and unit), each read only when the raw object
 * has that field and otherwise left null.
 */
namespace lanvetor.rambo.defData {
    using Reflect = haxe.root.Reflect;

    public class TutorStageArg {
        public TutorStageArg(object value) {
            // The checks are independent, so any combination of the three may be present. A record
            // with none of them gives an instance whose properties all return null.
            if (Reflect.hasField(value, "action")) {
                this._action = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "action", 373701558, true));
            }
            
            if (Reflect.hasField(value, "cellId")) {
                this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
            }
            
            if (Reflect.hasField(value, "unit")) {
                this._unit = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unit", 1302973060, true));
            }
        }

        protected string _action;

        public string action => _get_action();

        protected string _get_action() {
            return this._action;
        }

        protected string _cellId;

        public string cellId => _get_cellId();

        protected string _get_cellId() {
            return this._cellId;
        }

        protected string _unit;

        public string unit => _get_unit();

        protected string _get_unit() {
            return this._unit;
        }
    }
}
