/*
 * Map item type that passes its raw value straight to MapItem's constructor.
 */
namespace lanvetor.rambo.gameData
{
	public class TrainingGround : global::lanvetor.rambo.gameData.MapItem, global::elravan.clientapi.IDispatcher {
		
		public TrainingGround(object value) : base(value) {
		}
		
	}
}
