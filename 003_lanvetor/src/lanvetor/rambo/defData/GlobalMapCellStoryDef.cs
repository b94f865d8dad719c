/*
 * Story cell type with no fields of its own beyond the base ones.
 */
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellStoryDef : GlobalMapCellDef {
		public GlobalMapCellStoryDef(object value) : base(value) {
		}
		
	}
}
