/*
 * Holds the running tournament's id, its end time and the optional result object. Dispatch updates
 * scalars directly and forwards deeper paths into the result. Change events follow whole-field
 * writes.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The tournament running: its id and end time, and the player's result once it has ended.
	/// </summary>
	public class Tournament_current : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// id and endTime are always read, and result only when the object has one.
		/// </summary>
		public Tournament_current(object value) {
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			if (global::haxe.root.Reflect.hasField(value, "result")) {
				this._result = new global::lanvetor.rambo.gameData.Tournament_current_result(global::haxe.lang.Runtime.getField(value, "result", 142895325, true));
			}
		}
		
		
		protected string _id;
		
		public event global::System.Action<string> idChanged;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected double _endTime;
		
		public event global::System.Action<double> endTimeChanged;
		
		public double endTime {
			get {
				return this._endTime;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.Tournament_current_result _result;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.Tournament_current_result> resultChanged;
		
		public global::lanvetor.rambo.gameData.Tournament_current_result result {
			get {
				return this._result;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "id": {
					if (final) {
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null) {
							this.idChanged(this._id);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					return true;
				}
				
				case "endTime": {
					if (final) {
						// A null end time becomes 0.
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
				
				// A final path replaces the result, or clears it to null when the value is null. A
				// deeper path such as result.position is handed to the existing result and does
				// not raise resultChanged.
				case "result": {
					if (final) {
						this._result = ( value == null ? null : new global::lanvetor.rambo.gameData.Tournament_current_result(value) );
						if (this.resultChanged != null) {
							this.resultChanged(this._result);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._result)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// An unknown key is pushed back and false is returned.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
