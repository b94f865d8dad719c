/*
 * Contract for routing a value down a stack of path keys.
 */
using System.Collections.Generic;
using haxe.root;
using haxe.lang;
namespace elravan.clientapi
{
	public interface IDispatcher
	{
		bool Dispatch(Stack<string> path, object @object);
		
	}
}
