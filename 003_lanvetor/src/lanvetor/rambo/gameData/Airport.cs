/*
 * Airport adds nothing to MapItem: its constructor passes value straight to the MapItem
 * constructor.
 */
using haxe.lang;
namespace lanvetor.rambo.gameData {
	public class Airport : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher {
		
		public Airport(object value) : base(value) {
		}
		
		
	}
}
