/*
 * Global map cell for mines, extending the base cell with data read after the base constructor.
 * Two dictionaries, "capacity" and "rate", map each field name to an integer. "heroLimit" and
 * "mineLevel" are required integers, and "isSelfMine" is an optional flag. The capacity and rate
 * loops follow the same pattern: enumerate the field names, convert each value with Runtime.toInt
 * and add it. An object with no fields therefore gives an empty dictionary.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellMineDef : GlobalMapCellDef {
		public GlobalMapCellMineDef(object value) : base(value) {
			object _g = haxe.lang.Runtime.getField(value, "capacity", 1136329018, true);
			System.Collections.Generic.Dictionary<string, int> _g1 = new System.Collections.Generic.Dictionary<string, int>();
			int _g2 = 0;
			haxe.root.Array x = haxe.root.Reflect.fields(_g);
			while (_g2 < x.length) {
				string n = haxe.lang.Runtime.toString(x.__get(_g2));
				 ++_g2;
				_g1.Add(n, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g, n)));
			}
			this._capacity = _g1;
			// The raw number is truncated toward zero by the cast, so a heroLimit of 4.8 reads
			// back as 4.
			this._heroLimit = ((int) (haxe.lang.Runtime.getField_f(value, "heroLimit", 827600097, true)) );
			// When "isSelfMine" is absent the nullable stays null, a third state distinct from
			// true and false.
			if (haxe.root.Reflect.hasField(value, "isSelfMine")) {
				this._isSelfMine = ((bool?) (((bool?) (haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "isSelfMine", 821022281, true))) )) );
			}
			this._mineLevel = ((int) (haxe.lang.Runtime.getField_f(value, "mineLevel", 206537201, true)) );
			// Unlike isSelfMine, rate and capacity are read without a presence check. Each is set
			// to a new dictionary by this constructor.
			object _g3 = haxe.lang.Runtime.getField(value, "rate", 1269060320, true);
			System.Collections.Generic.Dictionary<string, int> _g4 = new System.Collections.Generic.Dictionary<string, int>();
			int _g5 = 0;
			haxe.root.Array x1 = haxe.root.Reflect.fields(_g3);
			while (_g5 < x1.length) {
				string n1 = haxe.lang.Runtime.toString(x1.__get(_g5));
				 ++_g5;
				_g4.Add(n1, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g3, n1)));
			}
			this._rate = _g4;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _capacity;
		
		protected int _heroLimit;
		
		protected bool? _isSelfMine;
		
		protected int _mineLevel;
		
		protected System.Collections.Generic.Dictionary<string, int> _rate;
		
		public System.Collections.Generic.Dictionary<string, int> rate {
			get { return this._get_rate(); }
		}
		
		public int mineLevel {
			get { return this._get_mineLevel(); }
		}
		
		public bool? isSelfMine {
			get { return this._get_isSelfMine(); }
		}
		
		public int heroLimit {
			get { return this._get_heroLimit(); }
		}
		
		public System.Collections.Generic.Dictionary<string, int> capacity {
			get { return this._get_capacity(); }
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_capacity() {
			return this._capacity;
		}
		
		protected int _get_heroLimit() {
			return this._heroLimit;
		}
		
		protected bool? _get_isSelfMine() {
			return this._isSelfMine;
		}
		
		protected int _get_mineLevel() {
			return this._mineLevel;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_rate() {
			return this._rate;
		}
		
	}
}
