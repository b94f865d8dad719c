/*
 * Listener for captured cells and battle ends, with a win flag.
 */
using haxe.root;
using haxe.lang;
namespace rambo.modules
{
	public interface IBattleResultChangeListener : IHxObject
	{
		void cellCaptured(string cellId);
		
		void battleEnd(string cellId, bool win);
		
	}
}
