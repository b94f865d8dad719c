/*
 * Obstacle adds nothing beyond MapItem, handing the raw value to its base constructor.
 */
namespace lanvetor.rambo.gameData {
	public class Obstacle : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher {
		public Obstacle(object @value) : base(@value) {
			unchecked {
			}
		}
		
	}
}
