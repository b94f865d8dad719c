/*
 * Reasons a chest is added, such as battle end, purchase, quest or inbox reward.
 */
using haxe.root;
using haxe.lang;
namespace rambo
{
	/// <summary>
	/// ChestAddReason
	/// </summary>
	public enum  ChestAddReason
	{
		BattleEnd,
		Invite,
		Offer,
		Buy,
		FreeChest,
		Tutorial,
		Quest,
		VideoOffer,
		Tournament,
		BlackMarketBuying,
		ClanDonateLevelReward,
		InboxReward
	}
}
