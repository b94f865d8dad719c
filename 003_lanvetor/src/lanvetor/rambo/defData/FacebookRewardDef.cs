/*
 * Reads a reward definition whose optional "resources" object is copied into a dictionary from
 * resource name to integer amount.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class FacebookRewardDef {
		public FacebookRewardDef(object value) {
			// Without a "resources" field the dictionary is never created, so resources returns
			// null. An object that exists but has no fields gives an empty dictionary instead.
			if (haxe.root.Reflect.hasField(value, "resources")) {
				object _g = haxe.lang.Runtime.getField(value, "resources", 967890917, true);
				System.Collections.Generic.Dictionary<string, int> _g1 = new System.Collections.Generic.Dictionary<string, int>();
				int _g2 = 0;
				haxe.root.Array x = haxe.root.Reflect.fields(_g);
				while (_g2 < x.length) {
					string n = haxe.lang.Runtime.toString(x.__get(_g2));
					 ++_g2;
					_g1.Add(n, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g, n)));
				}
				this._resources = _g1;
			}
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _resources;
		
		public System.Collections.Generic.Dictionary<string, int> resources {
			get { return this._get_resources(); }
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_resources() {
			return this._resources;
		}
		
	}
}
