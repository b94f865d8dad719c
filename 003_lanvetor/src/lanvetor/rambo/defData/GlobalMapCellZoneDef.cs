/*
 * Zone cell type that only passes its object to the base constructor.
 */
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellZoneDef : GlobalMapCellDef {
		public GlobalMapCellZoneDef(object value) : base(value) {
		}
		
	}
}
