/*
 * Turns typed game-server commands into calls on one injected delegate: each method passes a
 * command name and a haxe.root.Array of its arguments, in parameter order, and returns the
 * delegate's result as T unchanged. The delegate is the only state, and nothing here imposes an
 * order of calls. Most methods simply box their parameters into an object array. DonateResources
 * and AdminAddClanMembers first reshape a C# collection into a Haxe runtime value (a dynamic
 * object or a nested Array) before sending it. Every method is virtual, so a subclass can replace
 * individual commands.
 */
using System;
using System.Collections.Generic;
namespace lanvetor
{
	/// <summary>
	/// T is whatever the executor returns; this class never inspects or transforms it, so the
	/// meaning of a result depends entirely on the delegate supplied.
	/// </summary>
	public class ServerCommandAPI<T>
	{
		
		/// <summary>
		/// The delegate is stored without a null check, so a null executor only fails with a
		/// NullReferenceException when the first command is invoked.
		/// </summary>
		public ServerCommandAPI(Func<string,haxe.root.Array,T> executor)
		{
			this.executor = executor;
		}
		
		/// <summary>
		/// Parameterless commands still send a fresh, empty Array rather than null, so the executor
		/// always receives an argument list.
		/// </summary>
		public virtual  T MigrateClanHeroPlaces()
		{
			return this.executor("migrateClanHeroPlaces", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T ChangeClan(string desc, bool open, int minLevel, int minRating, int logo)
		{
			// Arguments are positional: the receiver sees desc, open, minLevel, minRating, logo at
			// indices 0 to 4, so reordering parameters here changes what the command receives.
			return this.executor("changeClan", new haxe.root.Array(new object[]{desc, open, minLevel, minRating, logo}));
		}
		
		public virtual  T JoinClan(string clanId, string message)
		{
			return this.executor("joinClan", new haxe.root.Array(new object[]{clanId, message}));
		}
		
		public virtual  T WithdrawClanRequest()
		{
			return this.executor("withdrawClanRequest", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T AcceptClanRequest(string requestId)
		{
			return this.executor("acceptClanRequest", new haxe.root.Array(new object[]{requestId}));
		}
		
		public virtual  T RejectClanRequest(string requestId)
		{
			return this.executor("rejectClanRequest", new haxe.root.Array(new object[]{requestId}));
		}
		
		public virtual  T ChangeClanMemberRole(string memberId, string role)
		{
			return this.executor("changeClanMemberRole", new haxe.root.Array(new object[]{memberId, role}));
		}
		
		public virtual  T ChangeClanLeader(string newLeaderId)
		{
			return this.executor("changeClanLeader", new haxe.root.Array(new object[]{newLeaderId}));
		}
		
		public virtual  T RemoveClanMember(string memberId)
		{
			return this.executor("removeClanMember", new haxe.root.Array(new object[]{memberId}));
		}
		
		public virtual  T LeaveClan()
		{
			return this.executor("leaveClan", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T RemoveClan()
		{
			return this.executor("removeClan", new haxe.root.Array(new object[]{}));
		}
		
		/// <summary>
		/// The dictionary is copied field by field into a dynamic object. For example, {"gold": 5,
		/// "wood": 3} with spendReal true is sent as [{gold: 5, wood: 3}, true]. An empty
		/// dictionary sends an object with no fields, and a null dictionary throws at
		/// GetEnumerator.
		/// </summary>
		public virtual  T DonateResources(Dictionary<string, int> resources, bool spendReal)
		{
			// The object starts with no fields; every field is added by reflection in the loop
			// below.
			object fields = new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			Dictionary<string,int>.Enumerator it = resources.GetEnumerator();
			while (it.MoveNext())
			{
				string kv = it.Current.Key;
				// Dictionary keys are unique, so each field is set exactly once and no value
				// overwrites another.
				global::haxe.root.Reflect.setField(fields, kv, it.Current.Value);
			}
			return this.executor("donateResources", new haxe.root.Array(new object[]{fields, spendReal}));
		}
		
		public virtual  T TryToCleanDonateLogs(double time)
		{
			// The time value is forwarded as a double with no conversion or range check.
			return this.executor("tryToCleanDonateLogs", new haxe.root.Array(new object[]{time}));
		}
		
		public virtual  T TryToCleanSpeedupLogs(double time)
		{
			return this.executor("tryToCleanSpeedupLogs", new haxe.root.Array(new object[]{time}));
		}
		
		public virtual  T CollectFactoryResources()
		{
			return this.executor("collectFactoryResources", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T SpeedUpFactory(int itemId, int speedUpIdx)
		{
			// speedUpIdx is sent as a plain int; this method does no bounds check.
			return this.executor("speedUpFactory", new haxe.root.Array(new object[]{itemId, speedUpIdx}));
		}
		
		public virtual  T CreateCarrier()
		{
			return this.executor("createCarrier", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T BuyCarrierMapItem(string defId, int x, int y)
		{
			return this.executor("buyCarrierMapItem", new haxe.root.Array(new object[]{defId, x, y}));
		}
		
		public virtual  T BuyCarrierMapItemInSlot(string defId, string slotId)
		{
			return this.executor("buyCarrierMapItemInSlot", new haxe.root.Array(new object[]{defId, slotId}));
		}
		
		public virtual  T FinishCarrierMapItemBuilding(int itemId)
		{
			return this.executor("finishCarrierMapItemBuilding", new haxe.root.Array(new object[]{itemId}));
		}
		
		public virtual  T AbortCarrierMapItemBuilding(int itemId)
		{
			return this.executor("abortCarrierMapItemBuilding", new haxe.root.Array(new object[]{itemId}));
		}
		
		public virtual  T UpgradeCarrierMapItem(int itemId, bool instantly)
		{
			return this.executor("upgradeCarrierMapItem", new haxe.root.Array(new object[]{itemId, instantly}));
		}
		
		public virtual  T FinishCarrierMapItemUpgrade(int itemId)
		{
			return this.executor("finishCarrierMapItemUpgrade", new haxe.root.Array(new object[]{itemId}));
		}
		
		/// <summary>
		/// speedupValue stays a double, unlike the integer item id sent beside it.
		/// </summary>
		public virtual  T SpeedupClanMapItemState(int mapItemId, double speedupValue)
		{
			return this.executor("speedupClanMapItemState", new haxe.root.Array(new object[]{mapItemId, speedupValue}));
		}
		
		public virtual  T MoveCarrierMapItem(int itemId, int x, int y)
		{
			return this.executor("moveCarrierMapItem", new haxe.root.Array(new object[]{itemId, x, y}));
		}
		
		/// <summary>
		/// Both items travel as flat id, x, y triples in one six-element array: first item at
		/// indices 0 to 2, second at 3 to 5.
		/// </summary>
		public virtual  T SwapCarrierMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2)
		{
			return this.executor("swapCarrierMapItems", new haxe.root.Array(new object[]{itemId1, x1, y1, itemId2, x2, y2}));
		}
		
		public virtual  T PlaceCarrierHero(int heroId, int x, int y)
		{
			return this.executor("placeCarrierHero", new haxe.root.Array(new object[]{heroId, x, y}));
		}
		
		public virtual  T BoostClanHero(int heroId, int exp, int level)
		{
			return this.executor("boostClanHero", new haxe.root.Array(new object[]{heroId, exp, level}));
		}
		
		public virtual  T FuseClanHero(int heroId, int exp, int fuse)
		{
			return this.executor("fuseClanHero", new haxe.root.Array(new object[]{heroId, exp, fuse}));
		}
		
		public virtual  T RemoveCarrierHero(int itemId)
		{
			return this.executor("removeCarrierHero", new haxe.root.Array(new object[]{itemId}));
		}
		
		public virtual  T ResearchPerkPackNextGrade(string treeId, string packId)
		{
			return this.executor("researchPerkPackNextGrade", new haxe.root.Array(new object[]{treeId, packId}));
		}
		
		public virtual  T FinalizeResearchPerkGrade()
		{
			return this.executor("finalizeResearchPerkGrade", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T SpeedupPerkResearch(double speedupValue)
		{
			return this.executor("speedupPerkResearch", new haxe.root.Array(new object[]{speedupValue}));
		}
		
		public virtual  T UseClanWarReward(string resType)
		{
			return this.executor("useClanWarReward", new haxe.root.Array(new object[]{resType}));
		}
		
		public virtual  T StartClanMatchmaking()
		{
			return this.executor("startClanMatchmaking", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T StopClanMatchmaking()
		{
			return this.executor("stopClanMatchmaking", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T TickMatchmaking()
		{
			return this.executor("tickMatchmaking", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T AttackEnemyCarrier()
		{
			return this.executor("attackEnemyCarrier", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T AttackEnemyClanMember(string attackedUserId)
		{
			return this.executor("attackEnemyClanMember", new haxe.root.Array(new object[]{attackedUserId}));
		}
		
		public virtual  T TickClanWar()
		{
			return this.executor("tickClanWar", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T ApplyLastWarResult()
		{
			return this.executor("applyLastWarResult", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T LockMap(string mapId, string clanId)
		{
			return this.executor("lockMap", new haxe.root.Array(new object[]{mapId, clanId}));
		}
		
		public virtual  T UpdatePlayerClanRating()
		{
			return this.executor("updatePlayerClanRating", new haxe.root.Array(new object[]{}));
		}
		
		public virtual  T AdminCreateDock(bool spendReal)
		{
			return this.executor("adminCreateDock", new haxe.root.Array(new object[]{spendReal}));
		}
		
		/// <summary>
		/// spendReal is the last of seven positional arguments, after the same five clan settings
		/// that ChangeClan sends.
		/// </summary>
		public virtual  T AdminCreateClan(string name, string desc, bool open, int minLevel, int minRating, int logo, bool spendReal)
		{
			return this.executor("adminCreateClan", new haxe.root.Array(new object[]{name, desc, open, minLevel, minRating, logo, spendReal}));
		}
		
		public virtual  T AdminAddClanMembers(string clanId, string[] members)
		{
			// The string array is copied element by element into an object array so it can be
			// wrapped as a Haxe Array. A null members array throws at members.Length, and an empty
			// one yields an empty Array.
			haxe.root.Array tmp = default(haxe.root.Array);
			{
				object[] val = new object[members.Length];
				int index = 0;
				int length = members.Length;
				while (index < length)
				{
					// The post-increment means i takes the index before it advances. For ["a",
					// "b"], i is 0 and then 1, filling val with a and b.
					int i = index++;
					val[i] = members[i];
				}
				tmp = new haxe.root.Array(val);
			}
			// The member list is nested as a single element, so the command always receives
			// exactly two arguments, however many members there are.
			return this.executor("adminAddClanMembers", new haxe.root.Array(new object[]{clanId, tmp}));
		}
		
		public virtual  T AdminCopyCarrier(string srcClanId, string tgtClanId)
		{
			return this.executor("adminCopyCarrier", new haxe.root.Array(new object[]{srcClanId, tgtClanId}));
		}
		
		public virtual  T AdminCopyPlayerMap(string playerId)
		{
			return this.executor("adminCopyPlayerMap", new haxe.root.Array(new object[]{playerId}));
		}

		
		/// <summary>
		/// Being protected and not readonly, the delegate can be invoked directly by a subclass for
		/// commands not listed here, or reassigned by one.
		/// </summary>
		protected Func<string,haxe.root.Array,T> executor;
	}
}
