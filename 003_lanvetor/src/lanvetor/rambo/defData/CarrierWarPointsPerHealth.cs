/*
 * Holds one entry of the clan war scoring table, read from a dynamic definition object; both
 * values are set once in the constructor and only exposed through read-only getters.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// Clan war points per share of a carrier's health taken.
	/// </summary>
	public class CarrierWarPointsPerHealth {
		public CarrierWarPointsPerHealth(object value) {
			// Unlike optional fields elsewhere, neither field is checked with hasField before it
			// is read.
			this._health = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "health", 2097555612, true));
			this._points = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "points", 1999508003, true));
		}
		
		
		protected double _health;
		
		public double health {
			get {
				return this._health;
			}
		}
		
		
		protected int _points;
		
		public int points {
			get {
				return this._points;
			}
		}
		
		
	}
}
