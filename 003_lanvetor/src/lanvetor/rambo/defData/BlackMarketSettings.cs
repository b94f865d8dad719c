using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// How often the black market changes its lots and what an early refresh costs.
	/// </summary>
	public class BlackMarketSettings {
		public BlackMarketSettings(object value) {
			this._refreshPeriod = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "refreshPeriod", 961938748, true));
			if (global::haxe.root.Reflect.hasField(value, "refreshCost")) {
				this._refreshCost = global::haxe.lang.Runtime.getField(value, "refreshCost", 912281032, true);
			}
			if (global::haxe.root.Reflect.hasField(value, "forceRefreshCosts")) {
				this._forceRefreshCosts = global::lanvetor.ViewTools.toArray<int>(global::haxe.lang.Runtime.getField(value, "forceRefreshCosts", 1459844150, true), x => global::haxe.lang.Runtime.toInt(x));
			}
		}
		
		
		protected double _refreshPeriod;
		
		public double refreshPeriod {
			get {
				return this._refreshPeriod;
			}
		}
		
		
		protected object _refreshCost;
		
		public object refreshCost {
			get {
				return this._refreshCost;
			}
		}
		
		
		protected int[] _forceRefreshCosts;
		
		public int[] forceRefreshCosts {
			get {
				return this._forceRefreshCosts;
			}
		}
		
		
	}
}
