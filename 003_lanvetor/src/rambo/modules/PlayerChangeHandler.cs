using haxe.lang;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Tells the registered listeners when the player reaches a new level.
	/// </summary>
	public class PlayerChangeHandler : HxObject
	{
		public Array<object> listeners = new Array<object>();

		public virtual void addListener(IPlayerChangeListener listener)
		{
			listeners.push(listener);
		}

		public virtual void levelChanged(int level)
		{
			for (int i = 0; i < listeners.length; i++)
				((IPlayerChangeListener)listeners.__get(i)).levelChanged(level);
		}
	}
}
