/*
 * Player base cell that adds nothing beyond the base cell fields.
 */
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellPlayerBaseDef : GlobalMapCellDef {
		public GlobalMapCellPlayerBaseDef(object value) : base(value) {
		}
		
	}
}
