/*
 * Reads a deploy type entry from a dynamic object. The required "defaultType" and "name" strings
 * are read first. An optional "units" object is copied into a string-to-string dictionary, each
 * field name mapped to its value passed through Runtime.toString.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class DeployTypeDef {
		public DeployTypeDef(object value) {
			this._defaultType = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defaultType", 516418587, true));
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			// When "units" is absent, the field stays null rather than becoming an empty
			// dictionary, so callers of units must check for null.
			if (haxe.root.Reflect.hasField(value, "units")) {
				object _g = haxe.lang.Runtime.getField(value, "units", 652700015, true);
				System.Collections.Generic.Dictionary<string, string> _g1 = new System.Collections.Generic.Dictionary<string, string>();
				int _g2 = 0;
				haxe.root.Array x = haxe.root.Reflect.fields(_g);
				while (_g2 < x.length) {
					string n = haxe.lang.Runtime.toString(x.__get(_g2));
					 ++_g2;
					_g1.Add(n, haxe.lang.Runtime.toString(haxe.root.Reflect.field(_g, n)));
				}
				this._units = _g1;
			}
		}
		
		protected string _defaultType;
		
		protected string _name;
		
		protected System.Collections.Generic.Dictionary<string, string> _units;
		
		/// <summary>
		/// Returns the constructor's dictionary itself, so a change made by one caller is seen by
		/// every other reader.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> units {
			get { return this._get_units(); }
		}
		
		public string name {
			get { return this._get_name(); }
		}
		
		public string defaultType {
			get { return this._get_defaultType(); }
		}
		
		protected string _get_defaultType() {
			return this._defaultType;
		}
		
		protected string _get_name() {
			return this._name;
		}
		
		protected System.Collections.Generic.Dictionary<string, string> _get_units() {
			return this._units;
		}
		
	}
}
