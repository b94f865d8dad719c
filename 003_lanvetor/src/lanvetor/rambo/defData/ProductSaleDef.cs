/*
 * Copies the resources object of a dynamic source into a string-to-int dictionary, one entry per
 * field name, and exposes that dictionary.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ProductSaleDef
	{
		public ProductSaleDef(Object value)
		{
			object _this = haxe.lang.Runtime.getField(value, "resources", 967890917, true);
			global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>();
			int i = 0;
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(_this);
			
			// Each field name of the resources object becomes a key. Dictionary.Add throws if a
			// name were to repeat.
			while (i < fields.length)
			{
				string field = global::haxe.lang.Runtime.toString(fields.__get(i));
				i++;
				dictionary.Add(field, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this, field)));
			}
			
			this._resources = dictionary;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _resources;
		
		/// <summary>
		/// Callers get the stored dictionary itself, so edits made through it change this
		/// definition.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> resources
		{
			get
			{
				return this._get_resources();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_resources()
		{
			return this._resources;
		}
		
		
	}
}
