using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A battle against a clan carrier.
	/// </summary>
	public class ClanCarrierBattleData : global::elravan.clientapi.IDispatcher {
		public ClanCarrierBattleData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "carrierId")) {
				this._carrierId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "carrierId", 283317235, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "clanId")) {
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "battleReportId")) {
				this._battleReportId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "battleReportId", 868125447, true));
			}
		}
		
		
		protected string _carrierId;
		
		public event global::System.Action<string> carrierIdChanged;
		
		public string carrierId {
			get {
				return this._carrierId;
			}
		}
		
		
		protected string _clanId;
		
		public event global::System.Action<string> clanIdChanged;
		
		public string clanId {
			get {
				return this._clanId;
			}
		}
		
		
		protected int _battleReportId;
		
		public event global::System.Action<int> battleReportIdChanged;
		
		public int battleReportId {
			get {
				return this._battleReportId;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "carrierId": {
					if (final) {
						this._carrierId = global::haxe.lang.Runtime.toString(value);
						if (this.carrierIdChanged != null) {
							this.carrierIdChanged(this._carrierId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: carrierId");
					}
					return true;
				}
				
				case "clanId": {
					if (final) {
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (this.clanIdChanged != null) {
							this.clanIdChanged(this._clanId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
					return true;
				}
				
				case "battleReportId": {
					if (final) {
						this._battleReportId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.battleReportIdChanged != null) {
							this.battleReportIdChanged(this._battleReportId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: battleReportId");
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
