/*
 * Holds the state of a map item as a text stateId and two doubles, startTime and endTime, all read
 * without key checks. Dispatch follows the same pattern as MapItemDamageState: single-key paths
 * only, each write raising its Changed event, deeper paths throwing, and unknown keys pushed back.
 * MapItem routes paths that begin with state here, so the path state then endTime arrives with
 * only endTime on the stack.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// State of a map item: idle, building or upgrade, with the time it started and ends.
	/// </summary>
	public class MapItemState : global::elravan.clientapi.IDispatcher {
		public MapItemState(object value) {
			this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
			this._startTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
		}
		
		
		protected string _stateId;
		
		public event global::System.Action<string> stateIdChanged;
		
		public string stateId {
			get {
				return this._stateId;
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
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "stateId": {
					if (final) {
						// stateId stores whatever toString gives for the value, with no null
						// default.
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (this.stateIdChanged != null) {
							this.stateIdChanged(this._stateId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: stateId");
					}
					return true;
				}
				
				case "startTime": {
					if (final) {
						// The three fields change one dispatch at a time, so a new stateId can be
						// seen alongside the previous state's times until those changes arrive.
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
						// A null endTime resets the field to 0.0, and endTimeChanged still fires.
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
				
				default: {
					path.Push(key);
					// The key is restored so the caller's stack is unchanged when false is
					// returned.
					return false;
				}
			}
		}
		
	}
}
