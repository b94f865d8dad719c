/*
 * Listener for map items being added, removed, or changing level or state; changes pass the old
 * value.
 */
using haxe.root;
using haxe.lang;
namespace rambo.modules
{
	public interface IMapChangeListener : IHxObject
	{
		void itemAdded(object item);
		
		void itemRemoved(object item);
		
		void itemLevelChanged(object item, int oldLevel);
		
		void itemStateChanged(object item, object oldState);
		
	}
}
