/*
 * Builds Change values as a tagged union: each factory stores a fixed index together with its
 * arguments in order. getTag maps the index back to the construct name. The order of
 * __hx_constructs must match the indices the factories pass, from Set at 0 to ClientEvent at 6.
 */
using System;
namespace elravan.core
{
	/// <summary>
	/// One effect of a command: a state write or delete, a service use or request, an analytics
	/// record, a server-only command to run, or an event for the client.
	/// </summary>
	public class Change : global::haxe.lang.ParamEnum
	{
		public Change(int index, object[] @params) : base(index, @params)
		{
		}
		
		
		/// <summary>
		/// Entry i names construct i. For example, UseService passes index 2, and getTag then
		/// returns "UseService".
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"Set", "Delete", "UseService", "CreateService", "Stat", "ExecuteServerCommand", "ClientEvent"};
		
		public static global::elravan.core.Change Set(global::haxe.root.Array path, object @value)
		{
			return new global::elravan.core.Change(0, new object[]{path, @value});
		}
		
		
		public static global::elravan.core.Change Delete(global::haxe.root.Array path)
		{
			return new global::elravan.core.Change(1, new object[]{path});
		}
		
		
		public static global::elravan.core.Change UseService(string id)
		{
			return new global::elravan.core.Change(2, new object[]{id});
		}
		
		
		public static global::elravan.core.Change CreateService(string type, string targetType, string targetId, object @params)
		{
			return new global::elravan.core.Change(3, new object[]{type, targetType, targetId, @params});
		}
		
		
		public static global::elravan.core.Change Stat(object data)
		{
			return new global::elravan.core.Change(4, new object[]{data});
		}
		
		
		public static global::elravan.core.Change ExecuteServerCommand(string name, global::haxe.root.Array args)
		{
			return new global::elravan.core.Change(5, new object[]{name, args});
		}
		
		
		public static global::elravan.core.Change ClientEvent(object @event)
		{
			return new global::elravan.core.Change(6, new object[]{@event});
		}
		
		
		public override string getTag()
		{
			// An index outside 0 to 6 throws from the array access.
			return global::elravan.core.Change.__hx_constructs[this.index];
		}
		
		
	}
}
