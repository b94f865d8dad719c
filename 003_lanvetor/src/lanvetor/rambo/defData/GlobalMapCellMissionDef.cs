/*
 * Global map cell for missions, keeping only the base cell fields.
 */
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellMissionDef : GlobalMapCellDef {
		public GlobalMapCellMissionDef(object value) : base(value) {
		}
		
	}
}
