/*
 * A MapItem with no added members; its constructor hands value to MapItem.
 */
namespace lanvetor.rambo.gameData
{
	public class BuildersBase : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher {
		
		public BuildersBase(object value) : base(value) {
		}
		
	}
}
