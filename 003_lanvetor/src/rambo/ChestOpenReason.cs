/*
 * Reasons a chest is opened: regular, tutorial or clan donation level reward.
 */
using haxe.root;
using haxe.lang;
namespace rambo
{
	/// <summary>
	/// ChestOpenReason
	/// </summary>
	public enum  ChestOpenReason
	{
		Regular,
		Tutorial,
		ClanDonateLevelReward
	}
}
