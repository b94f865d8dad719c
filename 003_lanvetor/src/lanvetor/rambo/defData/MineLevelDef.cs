/*
 * Mine level that adds a per-level damage value and its own resource cost table to the base level
 * fields.
 */
using System;

namespace lanvetor.rambo.defData {

	public class MineLevelDef : lanvetor.rambo.defData.MapItemLevelDef  {
		public MineLevelDef(object value) : base(value) {
			// This buildCost is separate from MapItemDef.buildCost on the mine itself. Each field
			// name maps to Runtime.toInt of its value, and Add throws on a repeated name.
			object costSource = haxe.lang.Runtime.getField(value, "buildCost", 1644229787, true);
			System.Collections.Generic.Dictionary<string,int> costs = new System.Collections.Generic.Dictionary<string,int>();
			haxe.root.Array costKeys = haxe.root.Reflect.fields(costSource);
			int keyIndex = 0;
			while (keyIndex < costKeys.length) {
				string key = haxe.lang.Runtime.toString(costKeys.__get(keyIndex));
				keyIndex++;
				costs.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(costSource, key)));
			}
			_buildCost = costs;
			// The int cast drops any fraction.
			_damage = (int)haxe.lang.Runtime.getField_f(value, "damage", 501518447, true);
		}

		public int damage {
			get { return _get_damage(); }
		}

		public System.Collections.Generic.Dictionary<string,int> buildCost {
			get { return _get_buildCost(); }
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_buildCost() {
			return this._buildCost;
		}

		protected int _get_damage() {
			return this._damage;
		}

		protected System.Collections.Generic.Dictionary<string,int> _buildCost;

		protected int _damage;
	}
}
