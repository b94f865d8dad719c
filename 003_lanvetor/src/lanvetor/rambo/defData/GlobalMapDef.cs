/*
 * Reads the whole global map: a "cells" object whose fields become dictionary entries keyed by
 * field name, and a required "size" value wrapped in a Vector.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapDef {
		public GlobalMapDef(object value) {
			object _g = haxe.lang.Runtime.getField(value, "cells", 1136675985, true);
			System.Collections.Generic.Dictionary<string, GlobalMapCellDef> _g1 = new System.Collections.Generic.Dictionary<string, GlobalMapCellDef>();
			int _g2 = 0;
			haxe.root.Array x = haxe.root.Reflect.fields(_g);
			while (_g2 < x.length) {
				string n = haxe.lang.Runtime.toString(x.__get(_g2));
				 ++_g2;
				// Each cell is built through ChildClassFactory.create with the base class name and
				// the raw value, so the stored type is whatever the factory returns. The result is
				// cast to GlobalMapCellDef, and an object of an unrelated type fails that cast
				// with InvalidCastException.
				_g1.Add(n, ((GlobalMapCellDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.GlobalMapCellDef", haxe.root.Reflect.field(_g, n))) ));
			}
			this._cells = _g1;
			this._size = new lanvetor.rambo.vector.Vector(haxe.lang.Runtime.getField(value, "size", 1280549057, true));
		}
		
		protected System.Collections.Generic.Dictionary<string, GlobalMapCellDef> _cells;
		
		protected lanvetor.rambo.vector.Vector _size;
		
		public lanvetor.rambo.vector.Vector size {
			get { return this._get_size(); }
		}
		
		public System.Collections.Generic.Dictionary<string, GlobalMapCellDef> cells {
			get { return this._get_cells(); }
		}
		
		protected System.Collections.Generic.Dictionary<string, GlobalMapCellDef> _get_cells() {
			return this._cells;
		}
		
		protected lanvetor.rambo.vector.Vector _get_size() {
			return this._size;
		}
		
	}
}
