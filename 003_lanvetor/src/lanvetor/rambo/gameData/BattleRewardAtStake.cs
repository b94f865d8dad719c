/*
 * BattleRewardAtStake holds what a battle may win and keeps it in step with change messages. The
 * constructor reads each of six fields only when the source object has it, so a missing field
 * stays null. Dispatch then applies later changes addressed by a stack of keys, with this object's
 * field name on top. When that key is the last one, the field is replaced and its matching Changed
 * event fires. A longer path is passed on to the field's own object for the dictionaries and
 * consumables, but is rejected for the three text fields.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// What a battle may win: resources, reputation, a reward pack, a chest, consumables, hero parts.
	/// </summary>
	public class BattleRewardAtStake : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// No Changed event fires here, because handlers cannot be attached before the constructor
		/// returns.
		/// </summary>
		public BattleRewardAtStake(object value) {
			if (global::haxe.root.Reflect.hasField(value, "resources")) {
				// Keys stay as text, and each value goes through toInt. The same conversion is
				// used in Dispatch, so a dictionary built here matches one rebuilt by a full
				// update later.
				this._resources = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "resources", 967890917, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "reputation")) {
				this._reputation = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "reputation", 1779036217, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			if (global::haxe.root.Reflect.hasField(value, "rewardPack")) {
				this._rewardPack = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "rewardPack", 275317224, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "chest")) {
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "consumables")) {
				// Consumables gets its own object rather than a plain copy, so later nested paths
				// can be handed to it through its Dispatch.
				this._consumables = new global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables(global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resources;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resources {
			get {
				return this._resources;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _reputation;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> reputationChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> reputation {
			get {
				return this._reputation;
			}
		}
		
		
		protected string _rewardPack;
		
		public event global::System.Action<string> rewardPackChanged;
		
		public string rewardPack {
			get {
				return this._rewardPack;
			}
		}
		
		
		protected string _chest;
		
		public event global::System.Action<string> chestChanged;
		
		public string chest {
			get {
				return this._chest;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables _consumables;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables> consumablesChanged;
		
		public global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables consumables {
			get {
				return this._consumables;
			}
		}
		
		
		protected string _heroPart;
		
		public event global::System.Action<string> heroPartChanged;
		
		public string heroPart {
			get {
				return this._heroPart;
			}
		}
		
		
		/// <summary>
		/// Dispatch pops the top key to pick a field. For example, the path with "resources" on top
		/// and "gold" below pops "resources", leaves one key, and hands the stack holding "gold" to
		/// the resources dictionary. Nested updates go to whatever object the field already holds,
		/// so that field must have been set by the constructor or an earlier full update.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// The update is final when popping left nothing, meaning the value replaces this field
			// as a whole.
			bool final = path.Count == 0;
			switch (key) {
				case "resources": {
					if (final) {
						// The field is assigned before the event fires, so handlers reading the
						// resources property see the new dictionary.
						this._resources = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.resourcesChanged != null) {
							this.resourcesChanged(this._resources);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._resources)).Dispatch(path, value);
					}
					// The return is true whether the change was applied here or passed down. A
					// child's own false result is not passed back to the caller.
					return true;
				}
				
				case "reputation": {
					if (final) {
						this._reputation = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.reputationChanged != null) {
							this.reputationChanged(this._reputation);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._reputation)).Dispatch(path, value);
					}
					return true;
				}
				
				case "rewardPack": {
					if (final) {
						this._rewardPack = global::haxe.lang.Runtime.toString(value);
						if (this.rewardPackChanged != null) {
							this.rewardPackChanged(this._rewardPack);
						}
					}
					else {
						// A text field has nothing below it, so any further key in the path throws
						// instead of being ignored.
						throw new global::System.Exception("Invalid change dispatch: rewardPack");
					}
					return true;
				}
				
				case "chest": {
					if (final) {
						this._chest = global::haxe.lang.Runtime.toString(value);
						if (this.chestChanged != null) {
							this.chestChanged(this._chest);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: chest");
					}
					return true;
				}
				
				case "consumables": {
					if (final) {
						// A null value clears consumables instead of wrapping null in a new
						// object.
						this._consumables = ((value == null) ? default(global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables) : new global::lanvetor.rambo.gameData.BattleRewardAtStake_consumables(value));
						if (this.consumablesChanged != null) {
							this.consumablesChanged(this._consumables);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._consumables)).Dispatch(path, value);
					}
					return true;
				}
				
				case "heroPart": {
					if (final) {
						this._heroPart = global::haxe.lang.Runtime.toString(value);
						if (this.heroPartChanged != null) {
							this.heroPartChanged(this._heroPart);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: heroPart");
					}
					return true;
				}
				
				default: {
					// The key is pushed back so the caller gets the stack unchanged, and false
					// tells it that this object did not handle the path.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
