using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The clan war the player takes part in.
	/// </summary>
	public class ClanWarInfoData : global::elravan.clientapi.IDispatcher {
		public ClanWarInfoData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "warId")) {
				this._warId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warId", 1159953187, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "enemyClanId")) {
				this._enemyClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "enemyClanId", 1824470457, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "endTime")) {
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
		}
		
		
		protected int _warId;
		
		public event global::System.Action<int> warIdChanged;
		
		public int warId {
			get {
				return this._warId;
			}
		}
		
		
		protected string _enemyClanId;
		
		public event global::System.Action<string> enemyClanIdChanged;
		
		public string enemyClanId {
			get {
				return this._enemyClanId;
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
				case "warId": {
					if (final) {
						this._warId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.warIdChanged != null) {
							this.warIdChanged(this._warId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: warId");
					}
					return true;
				}
				
				case "enemyClanId": {
					if (final) {
						this._enemyClanId = global::haxe.lang.Runtime.toString(value);
						if (this.enemyClanIdChanged != null) {
							this.enemyClanIdChanged(this._enemyClanId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: enemyClanId");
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
