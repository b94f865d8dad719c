/*
 * A GlobalMapCell with no added members; value goes straight to GlobalMapCell.
 */
namespace lanvetor.rambo.gameData
{
	public class CarrierMapCell : global::lanvetor.rambo.gameData.GlobalMapCell, global::elravan.clientapi.IDispatcher {
		
		public CarrierMapCell(object value) : base(value) {
		}
		
	}
}
