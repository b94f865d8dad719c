/*
 * Holds a hero's state, read from a loosely typed object, and updates it field by field through
 * Dispatch. The constructor reads defId, exp, fusionCounter, heroId and level without checking
 * that they exist. It reads deathEndTime, mapId, mapItemId and placeTime only when present.
 * Dispatch pops a key from the path, replaces the matching field and raises its Changed event.
 * Every field is a leaf, so a longer path throws, and an unknown key is pushed back while false is
 * returned.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class Hero : elravan.clientapi.IDispatcher {
		
		
		/// <summary>
		/// Optional fields missing from value stay null; the required ones are read with no
		/// presence check.
		/// </summary>
		public Hero(object value) {
			unchecked {
				{
					// deathEndTime stays null when absent, which is distinct from a stored time of
					// 0.
					if (haxe.root.Reflect.hasField(value, "deathEndTime")) {
						this._deathEndTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "deathEndTime", 823340212, true));
					}
					
					// defId is read without a hasField check, the same as the four numeric fields
					// that follow.
					this._defId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true)) ));
					// getField_f yields a double, and the cast truncates it toward zero, e.g. 12.9
					// becomes 12. Inside this unchecked block, a number outside the int range
					// gives an unspecified int instead of an exception.
					this._exp = ((int) (global::haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)) );
					this._fusionCounter = ((int) (global::haxe.lang.Runtime.getField_f(value, "fusionCounter", 245947224, true)) );
					this._heroId = ((int) (global::haxe.lang.Runtime.getField_f(value, "heroId", 138734197, true)) );
					this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
					// Location fields are optional; when absent they stay null, which is distinct
					// from a stored 0 or empty string.
					if (haxe.root.Reflect.hasField(value, "mapId")) {
						this._mapId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "mapId", 52439447, true)) ));
					}
					
					if (haxe.root.Reflect.hasField(value, "mapItemId")) {
						this._mapItemId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "mapItemId", 1810434954, true));
					}
					
					if (haxe.root.Reflect.hasField(value, "placeTime")) {
						this._placeTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "placeTime", 556489844, true));
					}
					
				}
				
			}
		}
		
		
		/// <summary>
		/// Null when the source had no deathEndTime or a later change cleared it.
		/// </summary>
		protected double? _deathEndTime;
		
		public event System.Action<double?> deathEndTimeChanged;
		
		public double? deathEndTime {
			get {
				return this._get_deathEndTime();
			}
		}
		
		
		protected double? _get_deathEndTime() {
			return this._deathEndTime;
		}
		
		protected string _defId;
		
		public event System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		protected string _get_defId() {
			return this._defId;
		}
		
		/// <summary>
		/// Non-nullable, so unlike the optional fields it can never report that no value was given.
		/// </summary>
		protected int _exp;
		
		public event System.Action<int> expChanged;
		
		public int exp {
			get {
				return this._get_exp();
			}
		}
		
		
		protected int _get_exp() {
			return this._exp;
		}
		
		protected int _fusionCounter;
		
		public event System.Action<int> fusionCounterChanged;
		
		public int fusionCounter {
			get {
				return this._get_fusionCounter();
			}
		}
		
		
		protected int _get_fusionCounter() {
			return this._fusionCounter;
		}
		
		protected int _heroId;
		
		public event System.Action<int> heroIdChanged;
		
		public int heroId {
			get {
				return this._get_heroId();
			}
		}
		
		
		protected int _get_heroId() {
			return this._heroId;
		}
		
		protected int _level;
		
		public event System.Action<int> levelChanged;
		
		public int level {
			get {
				return this._get_level();
			}
		}
		
		
		protected int _get_level() {
			return this._level;
		}
		
		protected string _mapId;
		
		public event System.Action<string> mapIdChanged;
		
		public string mapId {
			get {
				return this._get_mapId();
			}
		}
		
		
		protected string _get_mapId() {
			return this._mapId;
		}
		
		/// <summary>
		/// Nullable, unlike heroId, so Dispatch can set it back to null.
		/// </summary>
		protected int? _mapItemId;
		
		public event System.Action<int?> mapItemIdChanged;
		
		public int? mapItemId {
			get {
				return this._get_mapItemId();
			}
		}
		
		
		protected int? _get_mapItemId() {
			return this._mapItemId;
		}
		
		protected double? _placeTime;
		
		public event System.Action<double?> placeTimeChanged;
		
		public double? placeTime {
			get {
				return this._get_placeTime();
			}
		}
		
		
		protected double? _get_placeTime() {
			return this._placeTime;
		}
		
		
		/// <summary>
		/// Same contract as the other dispatchers here: true when the top key names a Hero field,
		/// false with the key pushed back otherwise. Example: a stack holding only "exp" with value
		/// 250 sets _exp through Runtime.toInt and raises expChanged(250).
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				// final means the popped key was the last one on the stack, so value applies to
				// the field itself.
				bool final = path.Count == 0;
				switch (key){
					case "deathEndTime":
					{
						if (final) {
							this._deathEndTime = (value == null) ? default(double?) : global::haxe.lang.Runtime.toDouble(value);
							if (this.deathEndTimeChanged != null) {
								this.deathEndTimeChanged(this._deathEndTime);
							}
							
						}
						else {
							// Every hero field is a leaf, so any path continuing past one is
							// rejected with an exception.
							throw new global::System.Exception("Invalid change dispatch: deathEndTime");
						}
						
						break;
					}
					
					
					case "defId":
					{
						if (final) {
							// defId has no null branch, so the value goes straight to
							// Runtime.toString.
							this._defId = haxe.lang.Runtime.toString(value);
							if (this.defIdChanged != null) {
								this.defIdChanged(this._defId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: defId");
						}
						
						break;
					}
					
					
					case "exp":
					{
						if (final) {
							// The required int fields have no null branch; the value goes straight
							// to Runtime.toInt, and because the field is a plain int it cannot be
							// set back to null.
							this._exp = global::haxe.lang.Runtime.toInt(value);
							if (this.expChanged != null) {
								this.expChanged(this._exp);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: exp");
						}
						
						break;
					}
					
					
					case "fusionCounter":
					{
						if (final) {
							this._fusionCounter = global::haxe.lang.Runtime.toInt(value);
							if (this.fusionCounterChanged != null) {
								this.fusionCounterChanged(this._fusionCounter);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: fusionCounter");
						}
						
						break;
					}
					
					
					case "heroId":
					{
						if (final) {
							this._heroId = global::haxe.lang.Runtime.toInt(value);
							if (this.heroIdChanged != null) {
								this.heroIdChanged(this._heroId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: heroId");
						}
						
						break;
					}
					
					
					case "level":
					{
						if (final) {
							this._level = global::haxe.lang.Runtime.toInt(value);
							if (this.levelChanged != null) {
								this.levelChanged(this._level);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: level");
						}
						
						break;
					}
					
					
					case "mapId":
					{
						if (final) {
							// mapId maps null to null before converting, like the other optional
							// strings.
							this._mapId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.mapIdChanged != null) {
								this.mapIdChanged(this._mapId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: mapId");
						}
						
						break;
					}
					
					
					case "mapItemId":
					{
						if (final) {
							// A null value clears mapItemId; any other value is converted with
							// Runtime.toInt.
							this._mapItemId = (value == null) ? default(int?) : global::haxe.lang.Runtime.toInt(value);
							if (this.mapItemIdChanged != null) {
								this.mapItemIdChanged(this._mapItemId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: mapItemId");
						}
						
						break;
					}
					
					
					case "placeTime":
					{
						if (final) {
							this._placeTime = (value == null) ? default(double?) : global::haxe.lang.Runtime.toDouble(value);
							if (this.placeTimeChanged != null) {
								this.placeTimeChanged(this._placeTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: placeTime");
						}
						
						break;
					}
					
					
					default:
					{
						// Restores the stack so the caller sees the path unchanged after the false
						// result.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx_string_cache;
		
	}
}
