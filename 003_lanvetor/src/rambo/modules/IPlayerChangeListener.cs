/*
 * Listener told the player's new level when it changes.
 */
using haxe.root;
using haxe.lang;
namespace rambo.modules
{
	public interface IPlayerChangeListener : IHxObject
	{
		void levelChanged(int level);
		
	}
}
