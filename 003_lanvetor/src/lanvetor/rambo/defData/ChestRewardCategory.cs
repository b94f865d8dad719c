using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// One entry of a chest's reward category: the reward, and its place in the chest's info
	/// carousel (entries without uiOrder are not shown there).
	/// </summary>
	public class ChestRewardCategory {
		public ChestRewardCategory(object value) {
			this._reward = new global::lanvetor.rambo.gameData.ChestReward(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			if (global::haxe.root.Reflect.hasField(value, "uiOrder")) {
				this._uiOrder = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "uiOrder", 1159104922, true));
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ChestReward _reward;
		
		public global::lanvetor.rambo.gameData.ChestReward reward {
			get {
				return this._reward;
			}
		}
		
		
		protected int? _uiOrder;
		
		public int? uiOrder {
			get {
				return this._uiOrder;
			}
		}
		
		
	}
}
