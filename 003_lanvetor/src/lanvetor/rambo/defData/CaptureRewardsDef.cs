/*
 * Holds the capture rewards for the three cell kinds as raw objects taken straight from the
 * source, without converting them. Each is copied only when present, so a kind missing from the
 * source reads as null, not as an empty reward.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Rewards for capturing cells of each kind.
	/// </summary>
	public class CaptureRewardsDef {
		public CaptureRewardsDef(object value) {
			if (global::haxe.root.Reflect.hasField(value, "npcZone")) {
				this._npcZone = global::haxe.lang.Runtime.getField(value, "npcZone", 1655614637, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "mine")) {
				this._mine = global::haxe.lang.Runtime.getField(value, "mine", 1214008979, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "playerBase")) {
				this._playerBase = global::haxe.lang.Runtime.getField(value, "playerBase", 601015314, true);
			}
		}
		
		
		protected object _npcZone;
		
		public object npcZone {
			get {
				return this._npcZone;
			}
		}
		
		
		protected object _mine;
		
		public object mine {
			get {
				return this._mine;
			}
		}
		
		
		protected object _playerBase;
		
		public object playerBase {
			get {
				return this._playerBase;
			}
		}
		
		
	}
}
