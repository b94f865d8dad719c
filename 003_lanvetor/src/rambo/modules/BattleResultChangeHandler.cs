using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Tells the registered listeners when a battle ends and when a cell is captured.
	/// </summary>
	public class BattleResultChangeHandler : HxObject
	{
		public Array<object> listeners = new Array<object>();

		public virtual void addListener(IBattleResultChangeListener listener)
		{
			listeners.push(listener);
		}

		public virtual void battleEnd(string cellId, bool win)
		{
			for (int i = 0; i < listeners.length; i++)
				((IBattleResultChangeListener)listeners.__get(i)).battleEnd(cellId, win);
		}

		public virtual void cellCaptured(string cellId)
		{
			for (int i = 0; i < listeners.length; i++)
				((IBattleResultChangeListener)listeners.__get(i)).cellCaptured(cellId);
		}
	}
}
