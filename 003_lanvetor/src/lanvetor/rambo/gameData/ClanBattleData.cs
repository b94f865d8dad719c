/*
 * Holds seven values: an int attack index, a string attack stage, a double attack time, a clan id,
 * a defs string, a state string, and a map of Squad objects keyed by int. They are filled from a
 * dynamic object and afterwards changed only through Dispatch, which pops a field name from a
 * stack of names. Scalar fields are replaced only when their name is the last on the stack, while
 * squads is rebuilt from a new value or given the remaining path to apply itself. Each replacement
 * raises that field's Changed event with the stored value.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class ClanBattleData : global::elravan.clientapi.IDispatcher {
		
		public ClanBattleData(object value) {
			unchecked {
				this._attackIdx = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "attackIdx", 1078545749, true))) );
				this._attackStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackStage", 733686230, true));
				this._attackTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(value, "attackTime", 119764981, true));
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
				this._defs = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defs", 1114002190, true));
				// The key delegate takes a string and returns an int, so squads is keyed by int,
				// and the value delegate yields a Squad. Both delegate objects are created once
				// and kept in static __hx_current fields.
				this._squads = new global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>(new global::System.Func<string, int>((global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun_0())).Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.Squad>((global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ClanBattleData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "squads", 1492251769, true));
				this._state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			}
		}
		
		
		public event global::System.Action<string> stateChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>> squadsChanged;
		
		public event global::System.Action<string> defsChanged;
		
		public event global::System.Action<string> clanIdChanged;
		
		public event global::System.Action<double> attackTimeChanged;
		
		public event global::System.Action<string> attackStageChanged;
		
		public event global::System.Action<int> attackIdxChanged;
		
		/// <summary>
		/// The properties only read; outside the class and its subclasses, Dispatch is the one way
		/// to change these values.
		/// </summary>
		public string state {
			get {
				return this._get_state();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> squads {
			get {
				return this._get_squads();
			}
		}
		
		
		public string defs {
			get {
				return this._get_defs();
			}
		}
		
		
		public string clanId {
			get {
				return this._get_clanId();
			}
		}
		
		
		public double attackTime {
			get {
				return this._get_attackTime();
			}
		}
		
		
		public string attackStage {
			get {
				return this._get_attackStage();
			}
		}
		
		
		public int attackIdx {
			get {
				return this._get_attackIdx();
			}
		}
		
		
		protected int _attackIdx;
		
		protected string _attackStage;
		
		protected double _attackTime;
		
		protected string _clanId;
		
		protected string _defs;
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> _squads;
		
		protected string _state;
		
		protected int _get_attackIdx() {
			return this._attackIdx;
		}
		
		
		protected string _get_attackStage() {
			return this._attackStage;
		}
		
		
		protected double _get_attackTime() {
			return this._attackTime;
		}
		
		
		protected string _get_clanId() {
			return this._clanId;
		}
		
		
		protected string _get_defs() {
			return this._defs;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> _get_squads() {
			return this._squads;
		}
		
		
		protected string _get_state() {
			return this._state;
		}
		
		
		/// <summary>
		/// Requires at least one name on the stack, because Pop throws when the stack is empty.
		/// Example: with "squads" on top and "4" beneath, key is "squads" and path.Count is 1, so
		/// hasSubPath is true and squads.Dispatch gets the stack with "4" on top. With "state"
		/// alone and value "done", _state becomes "done" and stateChanged("done") fires.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool hasSubPath = ((int) (path.Count) ) > 0;
				switch (((string) (key) )) {
					case "attackIdx":{
						if ((!hasSubPath)) {
							this._attackIdx = global::haxe.lang.Runtime.toInt(value);
							if ((this.attackIdxChanged != null)) {
								this.attackIdxChanged(this._attackIdx);
							}
						}
						 else {
							// attackIdx, like the other scalar fields here, has no sub-fields, so
							// a longer path throws.
							throw new global::System.Exception("Invalid change dispatch: attackIdx");
						}
						break;
					}
					
					
					case "attackStage":{
						if ((!hasSubPath)) {
							this._attackStage = global::haxe.lang.Runtime.toString(value);
							if ((this.attackStageChanged != null)) {
								this.attackStageChanged(this._attackStage);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: attackStage");
						}
						break;
					}
					
					
					case "attackTime":{
						if ((!hasSubPath)) {
							// attackTime is kept as a double, unlike attackIdx, which is an int.
							this._attackTime = global::haxe.lang.Runtime.toDouble(value);
							if ((this.attackTimeChanged != null)) {
								this.attackTimeChanged(this._attackTime);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: attackTime");
						}
						break;
					}
					
					
					case "clanId":{
						if ((!hasSubPath)) {
							this._clanId = global::haxe.lang.Runtime.toString(value);
							if ((this.clanIdChanged != null)) {
								this.clanIdChanged(this._clanId);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: clanId");
						}
						break;
					}
					
					
					case "defs":{
						if ((!hasSubPath)) {
							this._defs = global::haxe.lang.Runtime.toString(value);
							if ((this.defsChanged != null)) {
								this.defsChanged(this._defs);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: defs");
						}
						break;
					}
					
					
					case "squads":{
						if ((!hasSubPath)) {
							// Rebuilds squads as a new dictionary from value. Code still holding
							// the old squads reference keeps the old object, and squadsChanged
							// hands out the new one.
							this._squads = new global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>(new global::System.Func<string, int>((global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.Squad>((global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ClanBattleData_Dispatch_692__Fun())).Delegate), value);
							if ((this.squadsChanged != null)) {
								this.squadsChanged(this._squads);
							}
						}
						 else {
							// A deeper change is applied inside the map; squadsChanged is not
							// raised and the map's bool result is ignored.
							this.squads.Dispatch(path, value);
						}
						break;
					}
					
					
					case "state":{
						if ((!hasSubPath)) {
							this._state = global::haxe.lang.Runtime.toString(value);
							if ((this.stateChanged != null)) {
								this.stateChanged(this._state);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: state");
						}
						break;
					}
					
					
					default:{
						// An unknown name is pushed back, leaving the stack as passed, and false
						// tells the caller that no field matched.
						path.Push(key);
						return false;
					}
					
				}
				
				// Reached after any matched case, whether a field was replaced or the change went
				// into squads.
				return true;
			}
		}
		
	}
}
