/*
 * Extends the clan battle data with a carrier id, a battle report id and a level. These are read
 * from optional keys at construction and later changed by path-based updates. Dispatch first
 * offers each update to the base class and handles it here only when the base declines. A handled
 * final key stores the converted value and then raises its change event. Events fire only from
 * Dispatch, never from the constructor.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A battle against a clan carrier: the clan battle fields, the carrier, its level and the
	/// battle report.
	/// </summary>
	public class ClanCarrierBattleData : global::lanvetor.rambo.gameData.ClanBattleData, global::elravan.clientapi.IDispatcher {
		public ClanCarrierBattleData(object value) : base(value) {
			// Each key is read only when present, so missing ones leave carrierId null and the two
			// ints at 0.
			if (global::haxe.root.Reflect.hasField(value, "carrierId")) {
				this._carrierId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "carrierId", 283317235, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "battleReportId")) {
				this._battleReportId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "battleReportId", 868125447, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "level")) {
				this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			}
		}
		
		
		protected string _carrierId;
		
		public event global::System.Action<string> carrierIdChanged;
		
		public string carrierId {
			get {
				return this._carrierId;
			}
		}
		
		
		protected int _battleReportId;
		
		public event global::System.Action<int> battleReportIdChanged;
		
		public int battleReportId {
			get {
				return this._battleReportId;
			}
		}
		
		
		protected int _level;
		
		public event global::System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		/// <summary>
		/// The path is a stack whose top is the next key to resolve. True means the update was
		/// consumed, and false means neither this class nor its base owns the key.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Base keys take priority over the keys handled here. For the pop below to see the
			// same key, a base that declines has to leave the stack as it found it, as the default
			// branch here does.
			if (base.Dispatch(path, value)) {
				return true;
			}
			string key = path.Pop();
			// final is true when the popped key was the last one. A stack holding only "level"
			// updates the level; a stack with "level" on top and another key below it throws,
			// since these fields have no children.
			bool final = path.Count == 0;
			switch (key) {
				case "carrierId": {
					if (final) {
						this._carrierId = global::haxe.lang.Runtime.toString(value);
						// Handlers run after the field is stored, so they and the getter see the
						// new value. The null check skips the call when nobody has subscribed.
						if (this.carrierIdChanged != null) {
							this.carrierIdChanged(this._carrierId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: carrierId");
					}
					return true;
				}
				
				case "battleReportId": {
					if (final) {
						this._battleReportId = global::haxe.lang.Runtime.toInt(value);
						if (this.battleReportIdChanged != null) {
							this.battleReportIdChanged(this._battleReportId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: battleReportId");
					}
					return true;
				}
				
				case "level": {
					if (final) {
						this._level = global::haxe.lang.Runtime.toInt(value);
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					return true;
				}
				
				default: {
					// An unknown key is pushed back so the stack is exactly as it was passed in,
					// letting the caller route the update elsewhere.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
