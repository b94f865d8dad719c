/*
 * Models a tagged union of events: each value has an index that selects one of 23 cases and a
 * parameter array that holds that case's arguments. Cases with arguments are created fresh by
 * static factory methods. The six cases without arguments are shared static instances with null
 * parameters. The tag name comes from indexing the name table with the case index.
 */
using haxe.lang;

namespace rambo {
	public class Event : haxe.lang.ParamEnum {
		/// <summary>
		/// Index and parameters go straight to the base class. Nothing checks that the index is
		/// inside the name table or that the parameter count fits the case.
		/// </summary>
		public Event(int index, object[] @params) : base(index, @params) {
		}
		
		
		/// <summary>
		/// A name's position in this table must equal the index its factory passes, so index 10
		/// yields BattleEnd. Reordering the names without changing the indices would change the
		/// tags.
		/// </summary>
		public readonly static string[] __hx_constructs = new string[]{"ChangeRating", "BoostHero", "GainResource", "OpenChest", "OpenCell", "CaptureCell", "LoseCell", "UpgradeMapItem", "BuildMapItem", "ClearObstacle", "BattleEnd", "ResearchComplete", "DefendBase", "AddHero", "CollectHeroTomb", "CompleteMission", "JoinClan", "DonateClanResource", "CollectContractReward", "GainReputation", "GainHeroBoostConsumables", "FinishMission", "FinishClanWar"};
		
		/// <summary>
		/// Parameters are stored in argument order, with delta at position 0 and newValue at
		/// position 1. The int arguments are boxed into the object array.
		/// </summary>
		public static Event ChangeRating(int delta, int newValue) {
			#line 5 "rambo/CommandEvents.hx"
			return new Event(0, new object[]{delta, newValue});
		}
		
		
		public static Event BoostHero(int heroId, int numLevels) {
			#line 6 "rambo/CommandEvents.hx"
			return new Event(1, new object[]{heroId, numLevels});
		}
		
		
		public static Event GainResource(string name, int amount, ResourceChangeReason source) {
			#line 7 "rambo/CommandEvents.hx"
			return new Event(2, new object[]{name, amount, source});
		}
		
		
		public static Event OpenChest(string defId) {
			#line 8 "rambo/CommandEvents.hx"
			return new Event(3, new object[]{defId});
		}
		
		
		public static Event OpenCell(string cellId) {
			#line 9 "rambo/CommandEvents.hx"
			return new Event(4, new object[]{cellId});
		}
		
		
		/// <summary>
		/// The battle result is stored first, then the cell id, then the player flag.
		/// </summary>
		public static Event CaptureCell(rambo.battle.ProcessResult result, string cellId, bool player) {
			#line 10 "rambo/CommandEvents.hx"
			return new Event(5, new object[]{result, cellId, player});
		}
		
		
		public static Event LoseCell(string cellId) {
			#line 11 "rambo/CommandEvents.hx"
			return new Event(6, new object[]{cellId});
		}
		
		
		public static Event UpgradeMapItem(string defId, int level) {
			#line 12 "rambo/CommandEvents.hx"
			return new Event(7, new object[]{defId, level});
		}
		
		
		public static Event BuildMapItem(string defId) {
			#line 13 "rambo/CommandEvents.hx"
			return new Event(8, new object[]{defId});
		}
		
		
		public static Event ClearObstacle(string defId) {
			#line 14 "rambo/CommandEvents.hx"
			return new Event(9, new object[]{defId});
		}
		
		
		public static Event BattleEnd(rambo.battle.ProcessResult result, bool player, int level) {
			#line 15 "rambo/CommandEvents.hx"
			return new Event(10, new object[]{result, player, level});
		}
		
		
		/// <summary>
		/// One shared instance serves every use of this case, and its parameter array is null
		/// rather than empty.
		/// </summary>
		public readonly static Event ResearchComplete = new Event(11, null);
		
		public readonly static Event DefendBase = new Event(12, null);
		
		public static Event AddHero(string defId) {
			#line 17 "rambo/CommandEvents.hx"
			return new Event(13, new object[]{defId});
		}
		
		
		public static Event CollectHeroTomb(int fuse) {
			#line 18 "rambo/CommandEvents.hx"
			return new Event(14, new object[]{fuse});
		}
		
		
		public static Event CompleteMission(string queueDefId) {
			#line 19 "rambo/CommandEvents.hx"
			return new Event(15, new object[]{queueDefId});
		}
		
		
		public readonly static Event JoinClan = new Event(16, null);
		
		public static Event DonateClanResource(string type, int amount) {
			#line 21 "rambo/CommandEvents.hx"
			return new Event(17, new object[]{type, amount});
		}
		
		
		public readonly static Event CollectContractReward = new Event(18, null);
		
		public static Event GainReputation(string type, int amount) {
			#line 23 "rambo/CommandEvents.hx"
			return new Event(19, new object[]{type, amount});
		}
		
		
		public static Event GainHeroBoostConsumables(string type, int count) {
			#line 24 "rambo/CommandEvents.hx"
			return new Event(20, new object[]{type, count});
		}
		
		
		public readonly static Event FinishMission = new Event(21, null);
		
		public readonly static Event FinishClanWar = new Event(22, null);
		
		/// <summary>
		/// Looks up the name by the inherited index. An index outside 0 to 22 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override string getTag() {
			return __hx_constructs[index];
		}
	}
}
