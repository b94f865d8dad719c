/*
 * Builds two integer-keyed lookup tables of free chest definitions from a dynamic settings object:
 * its "regular" object becomes FreeChestsDef entries and its "unique" object becomes
 * UniqueFreeChestsDef entries. Each table is filled by walking the object's field names, parsing
 * each name as an integer key and wrapping that field's value in the matching definition class.
 * The read-only properties return the same dictionaries the constructor built.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class DefData_freeChestSettings {
		public DefData_freeChestSettings(object value) {
			object _g = haxe.lang.Runtime.getField(value, "regular", 42488412, true);
			System.Collections.Generic.Dictionary<int, FreeChestsDef> _g1 = new System.Collections.Generic.Dictionary<int, FreeChestsDef>();
			int _g2 = 0;
			haxe.root.Array x = haxe.root.Reflect.fields(_g);
			// A field named "3" becomes key 3. If two names parse to the same integer,
			// Dictionary.Add throws ArgumentException and construction stops.
			while (_g2 < x.length) {
				string n = haxe.lang.Runtime.toString(x.__get(_g2));
				 ++_g2;
				_g1.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(n)), new FreeChestsDef(haxe.root.Reflect.field(_g, n)));
			}
			this._regular = _g1;
			object _g3 = haxe.lang.Runtime.getField(value, "unique", 1670550289, true);
			System.Collections.Generic.Dictionary<int, UniqueFreeChestsDef> _g4 = new System.Collections.Generic.Dictionary<int, UniqueFreeChestsDef>();
			int _g5 = 0;
			haxe.root.Array x1 = haxe.root.Reflect.fields(_g3);
			while (_g5 < x1.length) {
				string n1 = haxe.lang.Runtime.toString(x1.__get(_g5));
				 ++_g5;
				_g4.Add(haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(n1)), new UniqueFreeChestsDef(haxe.root.Reflect.field(_g3, n1)));
			}
			this._unique = _g4;
		}
		
		protected System.Collections.Generic.Dictionary<int, FreeChestsDef> _regular;
		
		protected System.Collections.Generic.Dictionary<int, UniqueFreeChestsDef> _unique;
		
		public System.Collections.Generic.Dictionary<int, UniqueFreeChestsDef> unique {
			get { return this._get_unique(); }
		}
		
		public System.Collections.Generic.Dictionary<int, FreeChestsDef> regular {
			get { return this._get_regular(); }
		}
		
		protected System.Collections.Generic.Dictionary<int, FreeChestsDef> _get_regular() {
			return this._regular;
		}
		
		protected System.Collections.Generic.Dictionary<int, UniqueFreeChestsDef> _get_unique() {
			return this._unique;
		}
		
	}
}
