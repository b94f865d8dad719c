using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Hero parts given as a quest reward: the hero and how many parts.
	/// </summary>
	public class MissionQuestRewardState_heroPart {
		public MissionQuestRewardState_heroPart(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._amount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true));
		}
		
		
		protected string _defId;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected int _amount;
		
		public int amount {
			get {
				return this._amount;
			}
		}
		
		
	}
}
