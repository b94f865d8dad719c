/*
 * Describes a squad's units: the unit definition, how many exist, and optionally how many are in
 * training and when training started. The constructor fills the fields from a loose object.
 * Dispatch replaces single fields by key path and then raises the matching change event.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The units of a squad: their type, how many and how many in training.
	/// </summary>
	public class SquadUnits : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// defId and count are always read. The training fields are read only when present, so
		/// trainingCount stays null and trainingStartTime stays 0 when they are missing.
		/// </summary>
		public SquadUnits(object value) {
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			this._count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "count", 1248019663, true));
			if (global::haxe.root.Reflect.hasField(value, "trainingCount")) {
				this._trainingCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "trainingCount", 423710805, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "trainingStartTime")) {
				this._trainingStartTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "trainingStartTime", 736201749, true));
			}
		}
		
		
		protected string _defId;
		
		public event global::System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._defId;
			}
		}
		
		
		protected int _count;
		
		public event global::System.Action<int> countChanged;
		
		public int count {
			get {
				return this._count;
			}
		}
		
		
		/// <summary>
		/// Being nullable lets "no training" stay distinct from a training count of zero.
		/// </summary>
		protected int? _trainingCount;
		
		public event global::System.Action<int?> trainingCountChanged;
		
		public int? trainingCount {
			get {
				return this._trainingCount;
			}
		}
		
		
		protected double _trainingStartTime;
		
		public event global::System.Action<double> trainingStartTimeChanged;
		
		public double trainingStartTime {
			get {
				return this._trainingStartTime;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "defId": {
					if (final) {
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (this.defIdChanged != null) {
							this.defIdChanged(this._defId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					return true;
				}
				
				case "count": {
					if (final) {
						// A null count becomes 0.
						this._count = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.countChanged != null) {
							this.countChanged(this._count);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: count");
					}
					return true;
				}
				
				case "trainingCount": {
					if (final) {
						// This goes through ViewTools.toNullableInt instead of the null-to-0 rule
						// used for count, which keeps the field nullable.
						this._trainingCount = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.trainingCountChanged != null) {
							this.trainingCountChanged(this._trainingCount);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: trainingCount");
					}
					return true;
				}
				
				case "trainingStartTime": {
					if (final) {
						// A null start time becomes 0.
						this._trainingStartTime = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.trainingStartTimeChanged != null) {
							this.trainingStartTimeChanged(this._trainingStartTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: trainingStartTime");
					}
					return true;
				}
				
				default: {
					// An unknown key is pushed back and false is returned.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
