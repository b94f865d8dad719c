/*
 * Global map cell for clan bases: the base cell fields plus a required "emptyPrefabId" string.
 * That string is read after the base constructor has filled the shared fields from the same
 * object.
 */
namespace lanvetor.rambo.defData {
	public class GlobalMapCellClanBaseDef : GlobalMapCellDef {
		public GlobalMapCellClanBaseDef(object value) : base(value) {
			this._emptyPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "emptyPrefabId", 2084603692, true));
		}
		
		protected string _emptyPrefabId;
		
		public string emptyPrefabId {
			get { return this._get_emptyPrefabId(); }
		}
		
		protected string _get_emptyPrefabId() {
			return this._emptyPrefabId;
		}
		
	}
}
