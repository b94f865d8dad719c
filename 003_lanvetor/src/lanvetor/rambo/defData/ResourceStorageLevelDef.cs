/*
 * Level of a storage building. It adds a required capacity map from string to int, built from the
 * fields of a nested source object after the base level constructor runs.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResourceStorageLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef
	{
		public ResourceStorageLevelDef(Object value) : base(value)
		{
			object _this = haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
			global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>();
			int i = 0;
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(_this);
			
			while (i < fields.length)
			{
				string field = global::haxe.lang.Runtime.toString(fields.__get(i));
				i++;
				// Each key is a field name of the capacity object, and Add throws if a key
				// repeats.
				dictionary.Add(field, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this, field)));
			}
			
			this._capacity = dictionary;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _capacity;
		
		/// <summary>
		/// Callers receive the stored dictionary, not a copy.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> capacity
		{
			get
			{
				return this._get_capacity();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_capacity()
		{
			return this._capacity;
		}
		
		
	}
}
