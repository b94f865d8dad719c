/*
 * Fills a dictionary from the fields of a dynamic object, passing each field name and value
 * through the given converters. Dispatch applies an update addressed by a stack of keys. It
 * forwards into nested IDispatcher values until one key is left, then removes or sets that entry
 * and raises ItemChanged.
 */
using System;
namespace elravan.clientapi
{
	public class DispatchingDictionary<K, V, VD> : global::System.Collections.Generic.Dictionary<K, V>, global::elravan.clientapi.IDispatcher
	{
		
		public DispatchingDictionary(global::System.Func<string, K> convertKey, global::System.Func<object, V> convertValue, object src) : base()
		{
			this.convertKey = convertKey;
			this.convertValue = convertValue;
			{
				int _g1 = 0;
				global::haxe.root.Array _g = global::haxe.root.Reflect.fields(src);
				while (( _g1 < _g.length ))
				{
					string field = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					_g1 = ( _g1 + 1 );
					this[this.convertKey.Invoke(field)] = this.convertValue.Invoke(global::haxe.root.Reflect.field(src, field));
				}
				
			}
			
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// The top of the stack is the outermost key, so callers push the innermost key first;
			// an empty stack makes Pop throw.
			string key = path.Pop();
			if (( path.Count > 0 ))
			{
				// The entry for an intermediate key must already exist and implement IDispatcher,
				// or the lookup or cast throws.
				return ((global::elravan.clientapi.IDispatcher) ((object) (this[this.convertKey.Invoke(key)]) )).Dispatch(path, value);
			}
			
			K k = this.convertKey.Invoke(key);
			// A null value means deletion, and listeners then receive the default VD.
			if (( value == default(object) ))
			{
				this.Remove(k);
				if (( this.ItemChanged != default(global::System.Action<K, VD>) ))
				{
					this.ItemChanged(k, default(VD));
				}
				
			}
			else
			{
				V v = this.convertValue.Invoke(value);
				this[k] = v;
				if (( this.ItemChanged != default(global::System.Action<K, VD>) ))
				{
					this.ItemChanged(k, ((VD) ((object) (v) )));
				}
				
			}
			
			return true;
		}
		
		
		public event global::System.Action<K, VD> ItemChanged;
		
		
		protected global::System.Func<string, K> convertKey;
		
		
		protected global::System.Func<object, V> convertValue;
		
		
	}
}
