using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// How often the black market changes its lots and what an early refresh costs.
	/// </summary>
	public class BlackMarketSettings {
		public BlackMarketSettings(object value) {
			this._refreshPeriod = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "refreshPeriod", 961938748, true));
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
		
		
		protected int[] _forceRefreshCosts;
		
		/// <summary>
		/// The "real" price of an early refresh by the count of refreshes made; past the end, the last.
		/// </summary>
		public int[] forceRefreshCosts {
			get {
				return this._forceRefreshCosts;
			}
		}
		
		
	}
}
