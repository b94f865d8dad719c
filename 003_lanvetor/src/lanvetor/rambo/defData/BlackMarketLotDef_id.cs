using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// What a black market lot sells: a hero boost consumable, a hero's parts or a chest; the
	/// other two fields stay null.
	/// </summary>
	public class BlackMarketLotDef_id {
		public BlackMarketLotDef_id(object value) {
			if (global::haxe.root.Reflect.hasField(value, "consumable")) {
				this._consumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "consumable", 1612784803, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "chest")) {
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
		}
		
		
		protected string _consumable;
		
		public string consumable {
			get {
				return this._consumable;
			}
		}
		
		
		protected string _heroPart;
		
		public string heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
		protected string _chest;
		
		public string chest {
			get {
				return this._chest;
			}
		}
		
		
	}
}
