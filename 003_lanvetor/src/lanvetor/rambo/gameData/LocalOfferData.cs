using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The player's own offer: its packs, algorithms and end time.
	/// </summary>
	public class LocalOfferData : global::elravan.clientapi.IDispatcher {
		public LocalOfferData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "packs")) {
				this._packs = global::lanvetor.ViewTools.toArray<string>(global::haxe.lang.Runtime.getField(value, "packs", 1028269946, true), x => global::haxe.lang.Runtime.toString(x));
			}
			if (global::haxe.root.Reflect.hasField(value, "algorithms")) {
				this._algorithms = global::lanvetor.ViewTools.toArray<string>(global::haxe.lang.Runtime.getField(value, "algorithms", 1005073700, true), x => global::haxe.lang.Runtime.toString(x));
			}
			if (global::haxe.root.Reflect.hasField(value, "endTime")) {
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
		}
		
		
		protected string[] _packs;
		
		public event global::System.Action<string[]> packsChanged;
		
		public string[] packs {
			get {
				return this._packs;
			}
		}
		
		
		protected string[] _algorithms;
		
		public event global::System.Action<string[]> algorithmsChanged;
		
		public string[] algorithms {
			get {
				return this._algorithms;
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
				case "packs": {
					if (final) {
						this._packs = global::lanvetor.ViewTools.toArray<string>(value, x => global::haxe.lang.Runtime.toString(x));
						if (this.packsChanged != null) {
							this.packsChanged(this._packs);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: packs");
					}
					return true;
				}
				
				case "algorithms": {
					if (final) {
						this._algorithms = global::lanvetor.ViewTools.toArray<string>(value, x => global::haxe.lang.Runtime.toString(x));
						if (this.algorithmsChanged != null) {
							this.algorithmsChanged(this._algorithms);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: algorithms");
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
				
				default: {
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
