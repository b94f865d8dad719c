/*
 * Dock adds no members; construction passes the raw value to MapItem.
 */
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class Dock : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher{
		public Dock(object value) : base(value){
		}
	}
}
