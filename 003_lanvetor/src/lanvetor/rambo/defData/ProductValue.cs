/*
 * Parses a product entry from a dynamic object. It has two optional parts, a bonus map and a
 * hidden flag, and three required parts: an icon, a resource map and a price string. The bonus and
 * resource maps are built by the same loop, which turns each field of a nested object into a
 * string-to-int entry. All values are fixed after the constructor and read back through
 * properties.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class ProductValue
	{
		public ProductValue(Object value)
		{
			// Without a bonus field the dictionary stays null rather than empty, so readers must
			// test for null.
			if (haxe.root.Reflect.hasField(value, "bonus"))
			{
				object _this = haxe.lang.Runtime.getField(value, "bonus", 922183327, true);
				global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>();
				int i = 0;
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(_this);
				
				while (i < fields.length)
				{
					string field = global::haxe.lang.Runtime.toString(fields.__get(i));
					i++;
					// Each value goes through the runtime's int conversion before Add, which
					// throws on a repeated key.
					dictionary.Add(field, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this, field)));
				}
				
				this._bonus = dictionary;
			}
			
			if (haxe.root.Reflect.hasField(value, "hidden"))
			{
				// The nullable bool keeps three states: null when the field is absent, otherwise
				// the converted true or false.
				this._hidden = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "hidden", 1284898666, true))) );
			}
			
			// Icon, resources and price are read with no presence check.
			this._icon = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			object _this1 = haxe.lang.Runtime.getField(value, "resources", 967890917, true);
			global::System.Collections.Generic.Dictionary<string, int> dictionary1 = new global::System.Collections.Generic.Dictionary<string, int>();
			int i1 = 0;
			global::haxe.root.Array fields1 = global::haxe.root.Reflect.fields(_this1);
			
			while (i1 < fields1.length)
			{
				string field1 = global::haxe.lang.Runtime.toString(fields1.__get(i1));
				i1++;
				dictionary1.Add(field1, global::haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_this1, field1)));
			}
			
			this._resources = dictionary1;
			// The price is kept as a string, not a number, so no rounding happens here.
			this._usdPrice = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "usdPrice", 698045539, true));
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _bonus;
		
		protected global::System.Nullable<bool> _hidden;
		
		protected string _icon;
		
		protected global::System.Collections.Generic.Dictionary<string, int> _resources;
		
		protected string _usdPrice;
		
		public string usdPrice
		{
			get
			{
				return this._get_usdPrice();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, int> resources
		{
			get
			{
				return this._get_resources();
			}
		}
		
		
		public string icon
		{
			get
			{
				return this._get_icon();
			}
		}
		
		
		public global::System.Nullable<bool> hidden
		{
			get
			{
				return this._get_hidden();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, int> bonus
		{
			get
			{
				return this._get_bonus();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_bonus()
		{
			return this._bonus;
		}
		
		
		protected global::System.Nullable<bool> _get_hidden()
		{
			return this._hidden;
		}
		
		
		protected string _get_icon()
		{
			return this._icon;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_resources()
		{
			return this._resources;
		}
		
		
		protected string _get_usdPrice()
		{
			return this._usdPrice;
		}
		
		
	}
}
