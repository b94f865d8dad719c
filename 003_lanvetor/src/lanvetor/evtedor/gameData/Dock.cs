using haxe.lang;
using elravan.clientapi;

namespace lanvetor.evtedor.gameData{
	/// <summary>
	/// Map item with no fields beyond those of MapItem.
	/// </summary>
	public class Dock : global::lanvetor.evtedor.gameData.MapItem, global::elravan.clientapi.IDispatcher{
		public Dock(object value) : base(value){
		}
	}
}
