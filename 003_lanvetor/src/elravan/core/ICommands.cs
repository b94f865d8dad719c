/*
 * Contract for running a named command with arguments and returning its result.
 */
using System;
using haxe.root;
using haxe.lang;
namespace elravan.core
{
	public interface ICommands
	{
		object execute(string name, haxe.root.Array args);
		
	}
}
