/*
 * Adds nothing to MapItem; the raw object goes straight to the base constructor.
 */
using elravan.clientapi;

namespace lanvetor.rambo.gameData {
	public class CommandPost : MapItem, IDispatcher {
		public    CommandPost(object value) : base(value) {
		}
	}
}
