/*
 * Transport level definition that adds nothing to the base level fields.
 */
namespace lanvetor.rambo.defData {
	public class DeployTransportLevelDef : MapItemLevelDef {
		public DeployTransportLevelDef(object value) : base(value) {
		}
		
	}
}
