/*
 * Holds the repair timing of a damaged map item as two doubles, startTime and endTime, plus an
 * optional startPercent that stays 0 when the server object lacks it. The times are stored as
 * given, with no unit conversion. Dispatch takes single-key paths only: it writes the named field,
 * resets it to 0 on a null value, and raises that field's Changed event. A longer path under a
 * known key throws, and an unknown key is pushed back with false returned.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Repair of a damaged building after a battle: from startTime at startPercent health to endTime.
	/// </summary>
	public class MapItemDamageState : global::elravan.clientapi.IDispatcher {
		public MapItemDamageState(object value) {
			// startTime and endTime are required and are read without a key check.
			this._startTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			if (global::haxe.root.Reflect.hasField(value, "startPercent")) {
				this._startPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startPercent", 1787203203, true));
			}
		}
		
		
		protected double _startTime;
		
		public event global::System.Action<double> startTimeChanged;
		
		public double startTime {
			get {
				return this._startTime;
			}
		}
		
		
		protected double _endTime;
		
		public event global::System.Action<double> endTimeChanged;
		
		public double endTime {
			get {
				return this._endTime;
			}
		}
		
		
		protected double _startPercent;
		
		public event global::System.Action<double> startPercentChanged;
		
		public double startPercent {
			get {
				return this._startPercent;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "startTime": {
					if (final) {
						// Each time is set by its own dispatch. A listener on startTimeChanged may
						// therefore still read the previous endTime until that change arrives.
						this._startTime = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.startTimeChanged != null) {
							this.startTimeChanged(this._startTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					return true;
				}
				
				case "endTime": {
					if (final) {
						this._endTime = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.endTimeChanged != null) {
							this.endTimeChanged(this._endTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					return true;
				}
				
				case "startPercent": {
					if (final) {
						// A null startPercent resets the field to 0.0 before startPercentChanged
						// fires.
						this._startPercent = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.startPercentChanged != null) {
							this.startPercentChanged(this._startPercent);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: startPercent");
					}
					return true;
				}
				
				default: {
					// Pushing the key back keeps the path intact for another dispatcher.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
