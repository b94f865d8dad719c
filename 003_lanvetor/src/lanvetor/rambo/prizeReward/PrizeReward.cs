using System;

namespace lanvetor.rambo.prizeReward {
	/// <summary>
	/// A prize: the reward chosen (resource, chest, hero parts or boost consumables).
	/// </summary>
	public class PrizeReward {
		public PrizeReward(object value) {
			this._choice = global::lanvetor.ViewTools.toView<lanvetor.rambo.prizeReward.PrizeReward_choice>(global::haxe.lang.Runtime.getField(value, "choice", 1085259617, true), o => new lanvetor.rambo.prizeReward.PrizeReward_choice(o));
		}
		
		
		protected lanvetor.rambo.prizeReward.PrizeReward_choice _choice;
		
		public lanvetor.rambo.prizeReward.PrizeReward_choice choice {
			get {
				return this._choice;
			}
		}
		
		
	}
}
