using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Chests given by an offer.
	/// </summary>
	public class ChestOfferRewardDef {
		public ChestOfferRewardDef(object value) {
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
		}
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected int _count;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
	}
}
