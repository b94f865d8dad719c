using System;
namespace elravan.core
{
	/// <summary>
	/// A tree of plain objects reached by paths of field names. Every write and delete is recorded
	/// in changes as a Set or Delete change, so the caller can hand them on; one inside an object
	/// that an earlier Set of the list carries is in that Set's value.
	/// </summary>
	public class DataStorage : global::haxe.lang.HxObject
	{
		public DataStorage(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public DataStorage(object data)
		{
			global::elravan.core.DataStorage.__hx_ctor_elravan_core_DataStorage(this, data);
		}
		
		
		public static void __hx_ctor_elravan_core_DataStorage(global::elravan.core.DataStorage __hx_this, object data)
		{
			__hx_this.data = ( data ?? new global::haxe.lang.DynamicObject() );
			__hx_this.changes = new global::haxe.root.Array<object>();
			__hx_this.onChange = global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun.__hx_current ?? ( global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun.__hx_current = new global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun() );
		}
		
		
		public object data;
		
		public global::haxe.root.Array<object> changes;
		
		/// <summary>
		/// Called with the path of each write or delete.
		/// </summary>
		public global::haxe.lang.Function onChange;
		
		/// <summary>
		/// The value at the path, or null when any step of it is missing.
		/// </summary>
		public virtual object _get(global::haxe.root.Array path)
		{
			object cur = this.data;
			for (int i = 0; i < path.length && cur != null; i++)
			{
				cur = path.__get(i) == null ? null : global::haxe.root.Reflect.field(cur, global::haxe.lang.Runtime.toString(path.__get(i)));
			}
			
			return cur;
		}
		
		
		/// <summary>
		/// Writes the value, creating the missing objects along the path.
		/// </summary>
		public virtual void _set(global::haxe.root.Array path, object @value)
		{
			object cur = this.data;
			// The first object the path lacked: the change sets it, whole, so that a reader of the
			// changes gets the objects the path goes through.
			int created = path.length - 1;
			object createdValue = @value;
			for (int i = 0; i < path.length - 1; i++)
			{
				string key = global::haxe.lang.Runtime.toString(path.__get(i));
				object next = global::haxe.root.Reflect.field(cur, key);
				if (next == null)
				{
					next = new global::haxe.lang.DynamicObject();
					global::haxe.root.Reflect.setField(cur, key, next);
					if (created == path.length - 1)
					{
						created = i;
						createdValue = next;
					}
				}
				
				cur = next;
			}
			
			global::haxe.root.Reflect.setField(cur, global::haxe.lang.Runtime.toString(path.__get(path.length - 1)), @value);
			global::haxe.root.Array<object> p = this.copyPath(path);
			while (p.length > created + 1)
			{
				p.pop();
			}
			
			// A write inside an object that an earlier Set of the list carries is in that Set's value
			// already; a change of its own would make its reader replace the object it just took (a
			// delete likewise).
			if (!this.carried(p))
			{
				this.changes.push(global::elravan.core.Change.Set(p, createdValue));
			}
			
			this.onChange.__hx_invoke1_o(0.0, p);
		}
		
		
		/// <summary>
		/// Whether an earlier Set of the list is at a path that the given path lies under.
		/// </summary>
		private bool carried(global::haxe.root.Array<object> path)
		{
			for (int i = 0; i < this.changes.length; i++)
			{
				global::elravan.core.Change c = (global::elravan.core.Change) this.changes.__get(i);
				if (c.index != 0)
				{
					continue;
				}
				
				global::haxe.root.Array setPath = (global::haxe.root.Array) c.@params.__get(0);
				int j = 0;
				while (j < setPath.length && j < path.length && string.Equals(global::haxe.lang.Runtime.toString(setPath.__get(j)), global::haxe.lang.Runtime.toString(path.__get(j))))
				{
					j++;
				}
				
				if (j == setPath.length && j < path.length)
				{
					return true;
				}
			}
			
			return false;
		}
		
		
		public virtual void _delete(global::haxe.root.Array path)
		{
			object parent = this.data;
			for (int i = 0; i < path.length - 1 && parent != null; i++)
			{
				parent = global::haxe.root.Reflect.field(parent, global::haxe.lang.Runtime.toString(path.__get(i)));
			}
			
			if (parent == null)
			{
				return;
			}
			
			global::haxe.root.Reflect.deleteField(parent, global::haxe.lang.Runtime.toString(path.__get(path.length - 1)));
			global::haxe.root.Array<object> p = this.copyPath(path);
			if (!this.carried(p))
			{
				this.changes.push(global::elravan.core.Change.Delete(p));
			}
			
			this.onChange.__hx_invoke1_o(0.0, p);
		}
		
		
		private global::haxe.root.Array<object> copyPath(global::haxe.root.Array path)
		{
			global::haxe.root.Array<object> p = new global::haxe.root.Array<object>();
			for (int i = 0; i < path.length; i++)
			{
				p.push(global::haxe.lang.Runtime.toString(path.__get(i)));
			}
			
			return p;
		}
		
		
	}
}
