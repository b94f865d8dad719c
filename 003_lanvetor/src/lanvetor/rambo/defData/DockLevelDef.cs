/*
 * Dock level definition that adds a required boat prefab id string and a required "capacity"
 * object. The capacity object is read as a dictionary from each field name to its integer value.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class DockLevelDef : MapItemLevelDef {
		public DockLevelDef(object value) : base(value) {
			this._boatPrefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "boatPrefabId", 1056501663, true));
			object _g = haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
			System.Collections.Generic.Dictionary<string, int> _g1 = new System.Collections.Generic.Dictionary<string, int>();
			int _g2 = 0;
			haxe.root.Array x = haxe.root.Reflect.fields(_g);
			// Each field of the capacity object becomes one entry. The dictionary is created
			// before the loop, so an object with no fields yields an empty dictionary, not null.
			while (_g2 < x.length) {
				string n = haxe.lang.Runtime.toString(x.__get(_g2));
				 ++_g2;
				_g1.Add(n, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g, n)));
			}
			this._capacity = _g1;
		}
		
		protected string _boatPrefabId;
		
		protected System.Collections.Generic.Dictionary<string, int> _capacity;
		
		public System.Collections.Generic.Dictionary<string, int> capacity {
			get { return this._get_capacity(); }
		}
		
		public string boatPrefabId {
			get { return this._get_boatPrefabId(); }
		}
		
		protected string _get_boatPrefabId() {
			return this._boatPrefabId;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_capacity() {
			return this._capacity;
		}
		
	}
}
