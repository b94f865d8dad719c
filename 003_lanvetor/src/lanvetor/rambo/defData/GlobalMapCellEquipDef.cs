/*
 * Global map cell variant that adds a required "name" string on top of the base cell fields. The
 * name is read after the base constructor runs.
 */
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellEquipDef : GlobalMapCellDef {
		public GlobalMapCellEquipDef(object value) : base(value) {
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
		}
		
		protected string _name;
		
		public string name {
			get { return this._get_name(); }
		}
		
		protected string _get_name() {
			return this._name;
		}
		
	}
}
