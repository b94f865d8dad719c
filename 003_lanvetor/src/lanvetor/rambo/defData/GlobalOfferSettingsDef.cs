/*
 * Holds one global offer. Numeric "startTime" and "endTime" are kept as doubles, and a "packs"
 * array is copied into a string array. All three fields are read without presence checks.
 */
using System;

namespace lanvetor.rambo.defData {
	public class GlobalOfferSettingsDef {
		public GlobalOfferSettingsDef(object value) {
			this._endTime = haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			haxe.root.Array _g = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "packs", 1028269946, true)) );
			int _g1 = _g.length;
			string[] _g2 = new string[_g1];
			// The countdown loop fills from the last index to the first, so packs keeps the source
			// order. An empty source array yields an empty array.
			while (_g1-- > 0){
				_g2[_g1] = haxe.lang.Runtime.toString(_g.__get(_g1));
			}
			this._packs = _g2;
			this._startTime = haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
		}
		
		protected double _endTime;
		
		protected string[] _packs;
		
		protected double _startTime;
		
		public double startTime {
			get { return this._get_startTime(); }
		}
		
		public string[] packs {
			get { return this._get_packs(); }
		}
		
		public double endTime {
			get { return this._get_endTime(); }
		}
		
		protected double _get_endTime() {
			return this._endTime;
		}
		
		protected string[] _get_packs() {
			return this._packs;
		}
		
		protected double _get_startTime() {
			return this._startTime;
		}
		
	}
}
