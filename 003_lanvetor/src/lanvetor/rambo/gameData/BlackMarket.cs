/*
 * A MapItem that adds no members of its own; construction is passed to MapItem.
 */
namespace lanvetor.rambo.gameData
{
	public class BlackMarket : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher {
		
		public BlackMarket(object value) : base(value) {
		}
		
	}
}
