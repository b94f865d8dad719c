/*
 * Holds one clan's war figures. They are filled from optional keys at construction and kept
 * current afterward by Dispatch, which applies single-key updates and raises a per-field change
 * event. The constructor sets the fields silently; only Dispatch notifies subscribers. Dispatch is
 * virtual and, for keys it does not own, restores the path and returns false, so an override can
 * call it first and then try its own keys.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// One clan's side of a clan war in a battle report: its name and logo, its war points, the attacks it used, its wins and the damage done to its carrier (in hundredths of a percent).
	/// </summary>
	public class ClanWarInfoData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Each key is read only when present. Missing ones leave name null and the numbers at 0,
		/// and no events are raised here.
		/// </summary>
		public ClanWarInfoData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "name")) {
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "logo")) {
				this._logo = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "logo", 1203216235, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "warPoint")) {
				this._warPoint = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warPoint", 1182880264, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "attackUsed")) {
				this._attackUsed = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "attackUsed", 131350053, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "winRate")) {
				this._winRate = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "winRate", 1552180508, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "carrierDamage")) {
				this._carrierDamage = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "carrierDamage", 1411462279, true));
			}
		}
		
		
		protected string _name;
		
		public event global::System.Action<string> nameChanged;
		
		public string name {
			get {
				return this._name;
			}
		}
		
		
		protected int _logo;
		
		public event global::System.Action<int> logoChanged;
		
		public int logo {
			get {
				return this._logo;
			}
		}
		
		
		protected int _warPoint;
		
		public event global::System.Action<int> warPointChanged;
		
		public int warPoint {
			get {
				return this._warPoint;
			}
		}
		
		
		protected int _attackUsed;
		
		public event global::System.Action<int> attackUsedChanged;
		
		public int attackUsed {
			get {
				return this._attackUsed;
			}
		}
		
		
		protected int _winRate;
		
		public event global::System.Action<int> winRateChanged;
		
		public int winRate {
			get {
				return this._winRate;
			}
		}
		
		
		protected int _carrierDamage;
		
		public event global::System.Action<int> carrierDamageChanged;
		
		public int carrierDamage {
			get {
				return this._carrierDamage;
			}
		}
		
		
		/// <summary>
		/// Only single-key paths are accepted. The key is popped, and if it names a field and
		/// nothing remains below it, the value is converted, stored, and then announced through
		/// that field's event.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// For example, a stack holding just "warPoint" gives final true. With any key below
			// it, the branch throws instead.
			bool final = path.Count == 0;
			switch (key) {
				case "name": {
					if (final) {
						// name is converted with Runtime.toString directly, without the
						// null-to-default step the int fields use.
						this._name = global::haxe.lang.Runtime.toString(value);
						if (this.nameChanged != null) {
							// The event fires after the store, so subscribers reading the name
							// property already see the new value.
							this.nameChanged(this._name);
						}
					}
					else {
						// A path deeper than name is rejected. The popped key is not pushed back
						// before the throw, so the stack stays one key shorter.
						throw new global::System.Exception("Invalid change dispatch: name");
					}
					return true;
				}
				
				case "logo": {
					if (final) {
						// A null value is stored as 0 instead of being passed to Runtime.toInt. An
						// update to logo with null therefore leaves logo at 0, and logoChanged
						// fires with 0.
						this._logo = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.logoChanged != null) {
							this.logoChanged(this._logo);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: logo");
					}
					return true;
				}
				
				case "warPoint": {
					if (final) {
						// warPoint, attackUsed, winRate and carrierDamage follow the same rule:
						// null becomes 0, and any other value goes through Runtime.toInt.
						this._warPoint = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.warPointChanged != null) {
							this.warPointChanged(this._warPoint);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: warPoint");
					}
					return true;
				}
				
				case "attackUsed": {
					if (final) {
						this._attackUsed = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.attackUsedChanged != null) {
							this.attackUsedChanged(this._attackUsed);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: attackUsed");
					}
					return true;
				}
				
				case "winRate": {
					if (final) {
						this._winRate = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.winRateChanged != null) {
							this.winRateChanged(this._winRate);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: winRate");
					}
					return true;
				}
				
				case "carrierDamage": {
					if (final) {
						// carrierDamage keeps its raw int, and no scaling is applied here.
						this._carrierDamage = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.carrierDamageChanged != null) {
							this.carrierDamageChanged(this._carrierDamage);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: carrierDamage");
					}
					return true;
				}
				
				default: {
					// Restoring the key returns the stack unchanged. A path topped by "foo" comes
					// back still topped by "foo", and the method returns false.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
