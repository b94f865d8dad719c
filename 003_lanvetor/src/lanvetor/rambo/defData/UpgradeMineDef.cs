/*
 * Reads a mine upgrade from a dynamic object. Both fields are required: addDefensePercent is kept
 * as a double, and defenseDefs is copied from the nested object's fields into a Dictionary of
 * string to int, one entry per key.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class UpgradeMineDef {
		
		public UpgradeMineDef(object value) {
			// Unlike the int-cast values in the sibling types, this value is kept as a double, so
			// 2.5 stays 2.5.
			this._addDefensePercent = global::haxe.lang.Runtime.getField_f(value, "addDefensePercent", 503527206, true);
			object defenseValues = global::haxe.lang.Runtime.getField(value, "defenseDefs", 2136320174, true);
			this._defenseDefs = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int i = 0;
				// Each key named by Reflect.fields becomes one entry, with its value converted by
				// toInt.
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(defenseValues);
				while (( i < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(i));
					 ++i;
					this._defenseDefs.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(defenseValues, key)));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The stored dictionary is returned directly, so edits made by a caller are shared with
		/// every other reader.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> defenseDefs {
			get {
				return this._get_defenseDefs();
			}
			
		}
		
		
		public double addDefensePercent {
			get {
				return this._get_addDefensePercent();
			}
			
		}
		
		
		protected double _get_addDefensePercent() {
			return this._addDefensePercent;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_defenseDefs() {
			return this._defenseDefs;
		}
		
		
		 protected double _addDefensePercent;
		
		 protected global::System.Collections.Generic.Dictionary<string, int> _defenseDefs;
		
	}
}
