/*
 * Map contract over object keys offering lookup, membership tests and iterators.
 */
using haxe.lang;
namespace haxe
{
	public interface IMap : IHxObject
	{
		object @get(object k);
		
		bool exists(object k);
		
		object keys();
		
		object iterator();
		
	}
}
