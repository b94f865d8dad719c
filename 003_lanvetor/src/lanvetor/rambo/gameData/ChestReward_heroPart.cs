using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Hero parts a chest may give: the hero they belong to.
	/// </summary>
	public class ChestReward_heroPart {
		public ChestReward_heroPart(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
		}
		
		
		protected string _defId;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
	}
}
