/*
 * Enum of client events in which each case is an instance carrying a constructor index and an
 * argument array. The factory methods store their arguments in params in declaration order, and
 * getTag maps the index back to the case name.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo {
	public class ClientEvent : ParamEnum {
		public ClientEvent(int index, object[] @params) : base(index, @params) {
		}
		
		
		/// <summary>
		/// Names ordered by index. Each name's position must equal the index its factory passes to
		/// the constructor, or getTag returns the wrong tag.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"OfferHeroAdded", "OfferConsumablesAdded", "ChestAdded", "OpponentChanged", "ClanCreated", "ClanRemoved", "ClanCreateError", "ClanRequestRejected", "ClanCarrierCreateError", "ClanCarrierBattleStarted", "ClanDonateLevelReached"};
		
		public static global::rambo.ClientEvent OfferHeroAdded(string packId, object result) {
			return new global::rambo.ClientEvent(0, new object[]{packId, result});
		}
		
		
		public static global::rambo.ClientEvent OfferConsumablesAdded(string packId, global::haxe.root.Array added) {
			return new global::rambo.ClientEvent(1, new object[]{packId, added});
		}
		
		
		public static global::rambo.ClientEvent ChestAdded(string chestId, int count, global::rambo.ChestAddReason reason) {
			return new global::rambo.ClientEvent(2, new object[]{chestId, count, reason});
		}
		
		
		public static global::rambo.ClientEvent OpponentChanged(string sectorId, int oldLevel, int newLevel, int attemptsCount) {
			return new global::rambo.ClientEvent(3, new object[]{sectorId, oldLevel, newLevel, attemptsCount});
		}
		
		
		public static global::rambo.ClientEvent ClanCreated(object clan, bool join) {
			return new global::rambo.ClientEvent(4, new object[]{clan, join});
		}
		
		
		public static global::rambo.ClientEvent ClanRemoved(bool kicked, global::haxe.root.Array removedHeroes) {
			return new global::rambo.ClientEvent(5, new object[]{kicked, removedHeroes});
		}
		
		
		public static global::rambo.ClientEvent ClanCreateError(string error) {
			return new global::rambo.ClientEvent(6, new object[]{error});
		}
		/// <summary>
		/// The case without arguments is one shared instance with null params, not a new instance
		/// per call.
		/// </summary>
		public static readonly global::rambo.ClientEvent ClanRequestRejected = new global::rambo.ClientEvent(7, null);
		
		public static global::rambo.ClientEvent ClanCarrierCreateError(string errorType) {
			return new global::rambo.ClientEvent(8, new object[]{errorType});
		}
		
		
		public static global::rambo.ClientEvent ClanCarrierBattleStarted(string clanId, global::rambo.battle.Defs defs, global::rambo.battle.InitState state) {
			return new global::rambo.ClientEvent(9, new object[]{clanId, defs, state});
		}
		
		
		public static global::rambo.ClientEvent ClanDonateLevelReached(int level) {
			return new global::rambo.ClientEvent(10, new object[]{level});
		}
		
		
		/// <summary>
		/// Returns the case name by indexing __hx_constructs; for example, index 3 gives
		/// "OpponentChanged".
		/// </summary>
		public override string getTag() {
			return global::rambo.ClientEvent.__hx_constructs[this.index];
		}
		
	}
}
