/*
 * Adds nothing to MapItem: construction and changes are handled by the base alone.
 */
namespace lanvetor.rambo.gameData {
	public class Headquarters : MapItem, elravan.clientapi.IDispatcher {
		
		
		public Headquarters(object value) : base(value){
			unchecked {
				{
				}
				
			}
		}
		
		
	}
}
