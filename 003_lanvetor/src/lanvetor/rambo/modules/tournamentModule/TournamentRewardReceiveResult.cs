/*
 * Turns the receiveTournamentReward reply into a snapshot of the league, the reward amount and an
 * optional chest id.
 */
using System;

namespace lanvetor.rambo.modules.tournamentModule {
	/// <summary>
	/// What the receiveTournamentReward command returns: the league and the reward.
	/// </summary>
	public class TournamentRewardReceiveResult {
		/// <summary>
		/// league is always read. A missing reward stays 0 and a missing chestId stays null.
		/// </summary>
		public TournamentRewardReceiveResult(object value) {
			this._league = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "league", 376426415, true));
			if (global::haxe.root.Reflect.hasField(value, "reward")) {
				this._reward = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "chestId")) {
				this._chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chestId", 499046652, true));
			}
		}
		
		
		protected int _league;
		
		public int league {
			get {
				return this._league;
			}
		}
		
		
		protected int _reward;
		
		public int reward {
			get {
				return this._reward;
			}
		}
		
		
		protected string _chestId;
		
		public string chestId {
			get {
				return this._chestId;
			}
		}
		
		
	}
}
