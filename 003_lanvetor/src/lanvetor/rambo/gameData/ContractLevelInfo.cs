using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The level of a contract: its cost and duration.
	/// </summary>
	public class ContractLevelInfo : global::elravan.clientapi.IDispatcher {
		public ContractLevelInfo(object value) {
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "cost")) {
				this._cost = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "cost", 1103412813, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "duration")) {
				this._duration = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "duration", 344854356, true));
			}
		}
		
		
		protected int _level;
		
		public event global::System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _cost;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> costChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> cost {
			get {
				return this._cost;
			}
		}
		
		
		protected double _duration;
		
		public event global::System.Action<double> durationChanged;
		
		public double duration {
			get {
				return this._duration;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "level": {
					if (final) {
						this._level = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					return true;
				}
				
				case "cost": {
					if (final) {
						this._cost = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.costChanged != null) {
							this.costChanged(this._cost);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._cost)).Dispatch(path, value);
					}
					return true;
				}
				
				case "duration": {
					if (final) {
						this._duration = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.durationChanged != null) {
							this.durationChanged(this._duration);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: duration");
					}
					return true;
				}
				
				default: {
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
