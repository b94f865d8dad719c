using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// The window a limited chest is sold in: from startTime for duration milliseconds.
	/// </summary>
	public class ChestLimitedDef {
		public ChestLimitedDef(object value) {
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
		}
		
		
		protected double _startTime;
		
		public double startTime {
			get {
				return this._startTime;
			}
		}
		
		
		protected double _duration;
		
		public double duration {
			get {
				return this._duration;
			}
		}
		
	}
}
