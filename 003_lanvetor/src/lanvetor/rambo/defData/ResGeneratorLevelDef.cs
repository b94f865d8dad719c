/*
 * Extends a map item level with two required string-to-int maps, capacity and rate. Each is built
 * from a nested object of the source by turning every field into a dictionary entry, after the
 * base level constructor has read the same object.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ResGeneratorLevelDef : global::lanvetor.rambo.defData.MapItemLevelDef
	{
		public ResGeneratorLevelDef(Object value) : base(value)
		{
			object _this = haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
			// A new dictionary is made for each level, so levels never share a capacity map.
			global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>();
			int i = 0;
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(_this);
			
			while (i < fields.length)
			{
				string field = global::haxe.lang.Runtime.toString(fields.__get(i));
				i++;
				dictionary.Add(field, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this, field)));
			}
			
			this._capacity = dictionary;
			// Rate is built by the same loop with its own counter and field list, so the two maps
			// are filled independently.
			object _this1 = haxe.lang.Runtime.getField(value, "rate", 1269060320, true);
			global::System.Collections.Generic.Dictionary<string, int> dictionary1 = new global::System.Collections.Generic.Dictionary<string, int>();
			int i1 = 0;
			global::haxe.root.Array fields1 = global::haxe.root.Reflect.fields(_this1);
			
			while (i1 < fields1.length)
			{
				string field1 = global::haxe.lang.Runtime.toString(fields1.__get(i1));
				i1++;
				dictionary1.Add(field1, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this1, field1)));
			}
			
			this._rate = dictionary1;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _capacity;
		
		protected global::System.Collections.Generic.Dictionary<string, int> _rate;
		
		/// <summary>
		/// Returns the stored dictionary itself, so changes made by one caller are seen by every
		/// other reader of this level.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> rate
		{
			get
			{
				return this._get_rate();
			}
		}
		
		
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
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_rate()
		{
			return this._rate;
		}
		
		
	}
}
