/*
 * Holds one upgrade step read from a dynamic object. A required cost object is copied field by
 * field into a Dictionary of string to int, and the required duration and exp are truncated to
 * int. An optional restriction is parsed into a RestrictionsDef and is left null when absent.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class UpgradeDef {
		
		public UpgradeDef(object value) {
			// The cost copy works like buyCost in UnitLevelDef: one entry per field name, each
			// value converted with toInt, and an empty dictionary when the object has no fields.
			object costValues = global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
			this._cost = new global::System.Collections.Generic.Dictionary<string, int>();
			{
				int i = 0;
				global::haxe.root.Array keys = global::haxe.root.Reflect.fields(costValues);
				while (( i < keys.length )) {
					string key = global::haxe.lang.Runtime.toString(keys.__get(i));
					 ++i;
					this._cost.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(costValues, key)));
				}
				
			}
			
			// The cast truncates toward zero, so a duration of 30.9 is stored as 30.
			this._duration = ((int) (global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true)) );
			this._exp = ((int) (global::haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)) );
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// restriction stays null unless the key exists, so readers must test it before
				// use.
				this._restriction = new global::lanvetor.rambo.defData.RestrictionsDef(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true));
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._get_restriction();
			}
			
		}
		
		
		public int exp {
			get {
				return this._get_exp();
			}
			
		}
		
		
		public int duration {
			get {
				return this._get_duration();
			}
			
		}
		
		
		/// <summary>
		/// The property hands out the stored dictionary, not a copy.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, int> cost {
			get {
				return this._get_cost();
			}
			
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, int> _get_cost() {
			return this._cost;
		}
		
		
		protected int _get_duration() {
			return this._duration;
		}
		
		
		protected int _get_exp() {
			return this._exp;
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _get_restriction() {
			return this._restriction;
		}
		
		
		 protected global::System.Collections.Generic.Dictionary<string, int> _cost;
		
		 protected int _duration;
		
		 protected int _exp;
		
		 protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
	}
}
