/*
 * Holds the research level of a unit, action or mine, plus its optional running upgrade (stateId,
 * start and end time) and an isNew flag. The constructor fills it from a loose object. Dispatch
 * then applies later changes addressed by a key path. Each field has a read-only property and a
 * change event, and the event fires only after the field has been written, so a handler reading
 * the property sees the new value.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Research level of a unit, action or mine, and its upgrade if one is running.
	/// </summary>
	public class ResearchItem : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Only level is read unconditionally. The other fields are read only when the object has
		/// them, so absent ones keep their defaults: null stateId, 0 for both times and null isNew.
		/// </summary>
		public ResearchItem(object value) {
			this._level = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "level", 1919096196, true));
			if (global::haxe.root.Reflect.hasField(value, "stateId")) {
				this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "startTime")) {
				this._startTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "startTime", 99632527, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "endTime")) {
				this._endTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "endTime", 790726024, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "isNew")) {
				this._isNew = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true));
			}
		}
		
		
		protected int _level;
		
		public event global::System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._level;
			}
		}
		
		
		protected string _stateId;
		
		public event global::System.Action<string> stateIdChanged;
		
		public string stateId {
			get {
				return this._stateId;
			}
		}
		
		
		protected double _startTime;
		
		public event global::System.Action<double> startTimeChanged;
		
		public double startTime {
			get {
				return this._startTime;
			}
		}
		
		
		protected double _endTime;
		
		public event global::System.Action<double> endTimeChanged;
		
		public double endTime {
			get {
				return this._endTime;
			}
		}
		
		
		protected bool? _isNew;
		
		public event global::System.Action<bool?> isNewChanged;
		
		public bool? isNew {
			get {
				return this._isNew;
			}
		}
		
		
		/// <summary>
		/// The top of the path names the field and is popped, and final is true when nothing lies
		/// under it. For example, a stack holding only "level" sets the level and fires
		/// levelChanged. A known key returns true, and an unknown key is pushed back and returns
		/// false, leaving the path as it came for the caller.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "level": {
					if (final) {
						// A null value resets the level to 0 rather than failing.
						this._level = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.levelChanged != null) {
							this.levelChanged(this._level);
						}
					}
					else {
						// Level is a plain value, so a path that goes deeper than it is rejected
						// with an exception.
						throw new global::System.Exception("Invalid change dispatch: level");
					}
					return true;
				}
				
				case "stateId": {
					if (final) {
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (this.stateIdChanged != null) {
							this.stateIdChanged(this._stateId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: stateId");
					}
					return true;
				}
				
				case "startTime": {
					if (final) {
						this._startTime = ( value == null ? default(double) : global::haxe.lang.Runtime.toDouble(value) );
						if (this.startTimeChanged != null) {
							this.startTimeChanged(this._startTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: startTime");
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
				
				case "isNew": {
					if (final) {
						// default(bool?) is null, so a null value clears isNew instead of setting
						// it to false.
						this._isNew = ( value == null ? default(bool?) : global::haxe.lang.Runtime.toBool(value) );
						if (this.isNewChanged != null) {
							this.isNewChanged(this._isNew);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isNew");
					}
					return true;
				}
				
				default: {
					// Restoring the popped key keeps the stack intact when this object does not
					// own the field.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
