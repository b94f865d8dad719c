/*
 * Names the reasons a player's resources can change, as a Haxe parameterised enum: a name's
 * position in __hx_constructs is its index, and getTag returns that name. Reasons without details
 * are shared static instances built with null parameters. Reasons that carry an id or other data
 * are built fresh by static factory methods, which store the arguments in order in the parameter
 * array. Each of the 60 names has exactly one static field or factory, and its hand-written index
 * must equal that name's position.
 */
namespace rambo
{
	/// <summary>
	/// Specifies a completely unique economy action.
	/// </summary>
	public class ResourceChangeReason : haxe.lang.ParamEnum
	{
		/// <summary>
		/// Params is null for reasons with no details and otherwise holds the factory arguments in
		/// declaration order.
		/// </summary>
		public ResourceChangeReason ( int index, object[] @params ) : base ( index, @params )
		{
		}
		/// <summary>
		/// Sixty names; an entry's position is the index its constructor call must use, e.g.
		/// ContractReplaceSpeedUp sits at position 23. Inserting or reordering names shifts every
		/// later tag unless the indices are changed to match.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[] { "PlayerFlagSetup", "MapItemBuildStart", "MapItemBuildAbort", "MapItemBuildSpeedup", "MapItemBuildComplete", "MapItemUpgradeStart", "MapItemUpgradeInstant", "MapItemUpgradeAbort", "MapItemUpgradeSpeedup", "MapItemUpgradeComplete", "MapItemCollect", "ObstacleClear", "AchievementCollect", "UnitRecruitStart", "UnitRecruitInstant", "UnitRecruitAbort", "UnitRecruitSpeedup", "ResearchStart", "ResearchInstant", "ResearchAbort", "ResearchSpeedup", "ResearchComplete", "StartContract", "ContractReplaceSpeedUp", "CompletedContractsCountReset", "ContractSpeedUp", "CollectContractReward", "BlackMarketRefresh", "BlackMarketBuying", "PaymentService", "Offer", "BattleStart", "BattleVictory", "BattleLossApply", "CellOpen", "KeyItemRepairStart", "KeyItemRepairSpeedup", "TributeCollect", "ChestBuy", "MissionQuestRewardCollect", "HeroTombCollect", "HeroBoost", "HeroFuse", "HeroDeathSpeedup", "HeroBoostConsumableSell", "BuffActivate", "InviteReward", "FacebookReward", "Tournament", "Tutorial", "VideoOfferReward", "ClanCreate", "ClanDonate", "ClanSquadRecruit", "ClanWarReward", "ClanPerkResearchSpeedup", "ClanFactorySpeedup", "ClanMapItemBuildSpeedup", "ClanMapItemUpgradeSpeedup", "InboxReward" };
		
		/// <summary>
		/// Detail-free reasons are single instances created once; indices 23 and 24 sit between
		/// StartContract (22) and ContractSpeedUp (25), which both take an id.
		/// </summary>
		public static readonly ResourceChangeReason ContractReplaceSpeedUp = new ResourceChangeReason ( 23, null );
		
		public static readonly ResourceChangeReason CompletedContractsCountReset = new ResourceChangeReason ( 24, null );
		
		/// <summary>
		/// BattleStart (31) and BattleLossApply (33) carry no details, unlike BattleVictory (32)
		/// between them, which records the pvp flag and victory type.
		/// </summary>
		public static readonly ResourceChangeReason BattleStart = new ResourceChangeReason ( 31, null );
		
		public static readonly ResourceChangeReason BattleLossApply = new ResourceChangeReason ( 33, null );
		
		public static readonly ResourceChangeReason TributeCollect = new ResourceChangeReason ( 37, null );
		
		public static readonly ResourceChangeReason FacebookReward = new ResourceChangeReason ( 47, null );
		
		public static readonly ResourceChangeReason Tutorial = new ResourceChangeReason ( 49, null );
		
		public static readonly ResourceChangeReason VideoOfferReward = new ResourceChangeReason ( 50, null );
		
		public static readonly ResourceChangeReason ClanCreate = new ResourceChangeReason ( 51, null );
		
		public static readonly ResourceChangeReason ClanDonate = new ResourceChangeReason ( 52, null );
		
		public static readonly ResourceChangeReason ClanPerkResearchSpeedup = new ResourceChangeReason ( 55, null );
		
		public static readonly ResourceChangeReason ClanFactorySpeedup = new ResourceChangeReason ( 56, null );
		
		/// <summary>
		/// InboxReward is the last name, at 59, the highest valid index.
		/// </summary>
		public static readonly ResourceChangeReason InboxReward = new ResourceChangeReason ( 59, null );
		
		/// <summary>
		/// Each call returns a new instance whose single parameter is the given definition id; the
		/// tag is PlayerFlagSetup.
		/// </summary>
		public static ResourceChangeReason PlayerFlagSetup ( string defId )
		{
			return new ResourceChangeReason ( 0, new object[]{defId} );
		}
		
		/// <summary>
		/// Factories 1 to 10 share one shape and differ only in index, which alone decides the tag:
		/// passing 2 instead of 1 here would report MapItemBuildAbort.
		/// </summary>
		public static ResourceChangeReason MapItemBuildStart ( string defId )
		{
			return new ResourceChangeReason ( 1, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemBuildAbort ( string defId )
		{
			return new ResourceChangeReason ( 2, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemBuildSpeedup ( string defId )
		{
			return new ResourceChangeReason ( 3, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemBuildComplete ( string defId )
		{
			return new ResourceChangeReason ( 4, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemUpgradeStart ( string defId )
		{
			return new ResourceChangeReason ( 5, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemUpgradeInstant ( string defId )
		{
			return new ResourceChangeReason ( 6, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemUpgradeAbort ( string defId )
		{
			return new ResourceChangeReason ( 7, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemUpgradeSpeedup ( string defId )
		{
			return new ResourceChangeReason ( 8, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemUpgradeComplete ( string defId )
		{
			return new ResourceChangeReason ( 9, new object[]{defId} );
		}
		
		public static ResourceChangeReason MapItemCollect ( string defId )
		{
			return new ResourceChangeReason ( 10, new object[]{defId} );
		}
		
		public static ResourceChangeReason ObstacleClear ( string defId )
		{
			return new ResourceChangeReason ( 11, new object[]{defId} );
		}
		
		/// <summary>
		/// Takes an achievement id rather than a definition id, in the same one-element parameter
		/// array.
		/// </summary>
		public static ResourceChangeReason AchievementCollect ( string achievementId )
		{
			return new ResourceChangeReason ( 12, new object[]{achievementId} );
		}
		
		/// <summary>
		/// Unit recruit reasons occupy 13 to 16 and take the recruited unit id.
		/// </summary>
		public static ResourceChangeReason UnitRecruitStart ( string unitId )
		{
			return new ResourceChangeReason ( 13, new object[]{unitId} );
		}
		
		public static ResourceChangeReason UnitRecruitInstant ( string unitId )
		{
			return new ResourceChangeReason ( 14, new object[]{unitId} );
		}
		
		public static ResourceChangeReason UnitRecruitAbort ( string unitId )
		{
			return new ResourceChangeReason ( 15, new object[]{unitId} );
		}
		
		public static ResourceChangeReason UnitRecruitSpeedup ( string unitId )
		{
			return new ResourceChangeReason ( 16, new object[]{unitId} );
		}
		
		/// <summary>
		/// Research reasons occupy 17 to 21 in the order start, instant, abort, speedup, complete,
		/// matching the name list.
		/// </summary>
		public static ResourceChangeReason ResearchStart ( string id )
		{
			return new ResourceChangeReason ( 17, new object[]{id} );
		}
		
		public static ResourceChangeReason ResearchInstant ( string id )
		{
			return new ResourceChangeReason ( 18, new object[]{id} );
		}
		
		public static ResourceChangeReason ResearchAbort ( string id )
		{
			return new ResourceChangeReason ( 19, new object[]{id} );
		}
		
		public static ResourceChangeReason ResearchSpeedup ( string id )
		{
			return new ResourceChangeReason ( 20, new object[]{id} );
		}
		
		public static ResourceChangeReason ResearchComplete ( string id )
		{
			return new ResourceChangeReason ( 21, new object[]{id} );
		}
		
		public static ResourceChangeReason StartContract ( string id )
		{
			return new ResourceChangeReason ( 22, new object[]{id} );
		}
		
		public static ResourceChangeReason ContractSpeedUp ( string id )
		{
			return new ResourceChangeReason ( 25, new object[]{id} );
		}
		
		public static ResourceChangeReason CollectContractReward ( string id )
		{
			return new ResourceChangeReason ( 26, new object[]{id} );
		}
		
		/// <summary>
		/// The refresh count is passed as a string, not a number, and stored unchanged.
		/// </summary>
		public static ResourceChangeReason BlackMarketRefresh ( string refreshNumber )
		{
			return new ResourceChangeReason ( 27, new object[]{refreshNumber} );
		}
		
		public static ResourceChangeReason BlackMarketBuying ( string id )
		{
			return new ResourceChangeReason ( 28, new object[]{id} );
		}
		
		/// <summary>
		/// Stores the given product id as the only parameter.
		/// </summary>
		public static ResourceChangeReason PaymentService ( string productId )
		{
			return new ResourceChangeReason ( 29, new object[]{productId} );
		}
		
		public static ResourceChangeReason Offer ( string offerId )
		{
			return new ResourceChangeReason ( 30, new object[]{offerId} );
		}
		
		/// <summary>
		/// Two parameters, stored in order: params[0] is the pvp flag and params[1] the
		/// BattleVictoryType, e.g. BattleVictory(true, BattleVictoryType.Mine) holds {true, Mine}
		/// at index 32.
		/// </summary>
		public static ResourceChangeReason BattleVictory ( bool pvp, BattleVictoryType type )
		{
			return new ResourceChangeReason ( 32, new object[]{pvp, type} );
		}
		
		public static ResourceChangeReason CellOpen ( string cellId )
		{
			return new ResourceChangeReason ( 34, new object[]{cellId} );
		}
		
		public static ResourceChangeReason KeyItemRepairStart ( string cellId )
		{
			return new ResourceChangeReason ( 35, new object[]{cellId} );
		}
		
		public static ResourceChangeReason KeyItemRepairSpeedup ( string cellId )
		{
			return new ResourceChangeReason ( 36, new object[]{cellId} );
		}
		
		public static ResourceChangeReason ChestBuy ( string defId )
		{
			return new ResourceChangeReason ( 38, new object[]{defId} );
		}
		
		public static ResourceChangeReason MissionQuestRewardCollect ( string questId )
		{
			return new ResourceChangeReason ( 39, new object[]{questId} );
		}
		
		/// <summary>
		/// The only single-parameter factory whose argument is an int; fuse is boxed into the
		/// parameter array.
		/// </summary>
		public static ResourceChangeReason HeroTombCollect ( int fuse )
		{
			return new ResourceChangeReason ( 40, new object[]{fuse} );
		}
		
		public static ResourceChangeReason HeroBoost ( string heroId )
		{
			return new ResourceChangeReason ( 41, new object[]{heroId} );
		}
		
		public static ResourceChangeReason HeroFuse ( string heroId )
		{
			return new ResourceChangeReason ( 42, new object[]{heroId} );
		}
		
		public static ResourceChangeReason HeroDeathSpeedup ( string heroId )
		{
			return new ResourceChangeReason ( 43, new object[]{heroId} );
		}
		
		public static ResourceChangeReason HeroBoostConsumableSell ( string materialId )
		{
			return new ResourceChangeReason ( 44, new object[]{materialId} );
		}
		
		public static ResourceChangeReason BuffActivate ( string buffId )
		{
			return new ResourceChangeReason ( 45, new object[]{buffId} );
		}
		
		/// <summary>
		/// Stores an InviteRewardType, so the reason records whether the reward is Register or
		/// Level.
		/// </summary>
		public static ResourceChangeReason InviteReward ( InviteRewardType type )
		{
			return new ResourceChangeReason ( 46, new object[]{type} );
		}
		
		/// <summary>
		/// Stores league then position as two boxed ints, e.g. Tournament(2, 5) holds {2, 5} at
		/// index 48.
		/// </summary>
		public static ResourceChangeReason Tournament ( int league, int position )
		{
			return new ResourceChangeReason ( 48, new object[]{league, position} );
		}
		
		public static ResourceChangeReason ClanSquadRecruit ( string unitId )
		{
			return new ResourceChangeReason ( 53, new object[]{unitId} );
		}
		
		/// <summary>
		/// Takes a parameter named unitId and keeps it as the only element, as ClanSquadRecruit
		/// does.
		/// </summary>
		public static ResourceChangeReason ClanWarReward ( string unitId )
		{
			return new ResourceChangeReason ( 54, new object[]{unitId} );
		}
		
		/// <summary>
		/// Clan map-item speedups take 57 and 58, after the detail-free ClanPerkResearchSpeedup and
		/// ClanFactorySpeedup at 55 and 56.
		/// </summary>
		public static ResourceChangeReason ClanMapItemBuildSpeedup ( string defId )
		{
			return new ResourceChangeReason ( 57, new object[]{defId} );
		}
		
		public static ResourceChangeReason ClanMapItemUpgradeSpeedup ( string defId )
		{
			return new ResourceChangeReason ( 58, new object[]{defId} );
		}
		
		public override string getTag ( )
		{
			// Looks up the name by index, so an index outside 0 to 59 would throw
			// IndexOutOfRangeException.
			return __hx_constructs[index];
		}
		
		
	}
}
