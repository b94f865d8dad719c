/*
 * Extends a map item level with an integer energy value and an optional ability string, both read
 * from a dynamic object after the base constructor has run.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CommandPostLevelDef : MapItemLevelDef {
		
		public CommandPostLevelDef(object value) : base(value) {
			// ability stays null when the key is absent, while energy is always read.
			if (Reflect.hasField(value, "ability")) {
				this._ability = Runtime.toString(Runtime.getField(value, "ability", 761356714, true));
			}
			this._energy = ((int)(((double)(Runtime.getField_f(value, "energy", 2067310792, true))) ));
		}
		
		public int energy {
			get {
				return this._get_energy();
			}
		}
		
		public string ability {
			get {
				return this._get_ability();
			}
		}
		
		protected string _get_ability() {
			return this._ability;
		}
		
		protected int _get_energy() {
			return this._energy;
		}
		
		protected string _ability;
		
		protected int _energy;
		
	}
}
