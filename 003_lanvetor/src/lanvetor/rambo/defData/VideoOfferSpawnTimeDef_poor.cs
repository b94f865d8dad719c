/*
 * Reads the spawn-time window for the poor case. min and max are required and kept as doubles
 * without truncation, while limit is optional and stays null when the key is absent. Nothing here
 * compares min with max, so the values are kept as given.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class VideoOfferSpawnTimeDef_poor {
		
		public VideoOfferSpawnTimeDef_poor(object value) {
			if (global::haxe.root.Reflect.hasField(value, "limit")) {
				// limit is read only if present, and a missing key leaves an empty Nullable rather
				// than 0.
				this._limit = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "limit", 1963007803, true));
			}
			
			// max and min are read independently and are not truncated, so 1.5 stays 1.5.
			this._max = global::haxe.lang.Runtime.getField_f(value, "max", 5442212, true);
			this._min = global::haxe.lang.Runtime.getField_f(value, "min", 5443986, true);
		}
		
		
		public double min {
			get {
				return this._get_min();
			}
			
		}
		
		
		public double max {
			get {
				return this._get_max();
			}
			
		}
		
		
		public global::System.Nullable<int> limit {
			get {
				return this._get_limit();
			}
			
		}
		
		
		protected global::System.Nullable<int> _get_limit() {
			return this._limit;
		}
		
		
		protected double _get_max() {
			return this._max;
		}
		
		
		protected double _get_min() {
			return this._min;
		}
		
		
		 protected global::System.Nullable<int> _limit;
		
		 protected double _max;
		
		 protected double _min;
		
	}
}
