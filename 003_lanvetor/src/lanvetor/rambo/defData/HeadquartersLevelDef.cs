/*
 * Headquarters level definition that extends the resource storage level with two required
 * dictionaries, "mapItemsAmount" and "reputationLimits". Each maps a field name to an integer, and
 * both are built by the same loop over the object's field names.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.defData {
	public class HeadquartersLevelDef : ResourceStorageLevelDef {
		public HeadquartersLevelDef(object value) : base(value) {
			object _g = haxe.lang.Runtime.getField(value, "mapItemsAmount", 1109118140, true);
			System.Collections.Generic.Dictionary<string, int> _g1 = new System.Collections.Generic.Dictionary<string, int>();
			int _g2 = 0;
			haxe.root.Array x = haxe.root.Reflect.fields(_g);
			while (_g2 < x.length) {
				string n = haxe.lang.Runtime.toString(x.__get(_g2));
				 ++_g2;
				// Each value goes through Runtime.toInt before Add. A repeated key would make
				// Dictionary.Add throw ArgumentException.
				_g1.Add(n, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g, n)));
			}
			this._mapItemsAmount = _g1;
			// Read without a presence check, as mapItemsAmount is. It is built into a fresh
			// dictionary even when the object has no fields.
			object _g3 = haxe.lang.Runtime.getField(value, "reputationLimits", 418646513, true);
			System.Collections.Generic.Dictionary<string, int> _g4 = new System.Collections.Generic.Dictionary<string, int>();
			int _g5 = 0;
			haxe.root.Array x1 = haxe.root.Reflect.fields(_g3);
			while (_g5 < x1.length) {
				string n1 = haxe.lang.Runtime.toString(x1.__get(_g5));
				 ++_g5;
				_g4.Add(n1, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g3, n1)));
			}
			this._reputationLimits = _g4;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _mapItemsAmount;
		
		protected System.Collections.Generic.Dictionary<string, int> _reputationLimits;
		
		/// <summary>
		/// The properties return the stored dictionaries, so edits by one caller show up for every
		/// later reader of this level.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, int> reputationLimits {
			get { return this._get_reputationLimits(); }
		}
		
		public System.Collections.Generic.Dictionary<string, int> mapItemsAmount {
			get { return this._get_mapItemsAmount(); }
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_mapItemsAmount() {
			return this._mapItemsAmount;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_reputationLimits() {
			return this._reputationLimits;
		}
		
	}
}
