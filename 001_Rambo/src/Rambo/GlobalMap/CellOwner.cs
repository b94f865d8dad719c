/*
 * Owner of a global map cell: an NPC or the player.
 */
namespace Rambo.GlobalMap
{
	public enum CellOwner
	{

		Npc,

		Player
	}
}
