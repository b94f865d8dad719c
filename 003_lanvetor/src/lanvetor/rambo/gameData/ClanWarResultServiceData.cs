/*
 * Holds the result of one clan war, read from a dynamic server object and kept current as later
 * changes arrive. The constructor always reads warId. It reads win and reward only when their keys
 * exist, so an absent win stays false and an absent reward stays null. Dispatch takes a change
 * path as a stack of keys with the outermost key on top. It pops one key and either writes a leaf
 * field and raises its Changed event, or hands the rest of the path to reward. An unknown key is
 * pushed back and false is returned, so the caller still has the path intact.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The result of a clan war sent by the server.
	/// </summary>
	public class ClanWarResultServiceData : global::elravan.clientapi.IDispatcher {
		public ClanWarResultServiceData(object value) {
			this._warId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "warId", 1159953187, true));
			if (global::haxe.root.Reflect.hasField(value, "win")) {
				this._win = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "win", 5941276, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "reward")) {
				// Reward keys are kept as strings and values are converted with toInt, giving a
				// string-to-int dictionary.
				this._reward = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
		}
		
		
		protected int _warId;
		
		public event global::System.Action<int> warIdChanged;
		
		public int warId {
			get {
				return this._warId;
			}
		}
		
		
		protected bool _win;
		
		public event global::System.Action<bool> winChanged;
		
		public bool win {
			get {
				return this._win;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _reward;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> rewardChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> reward {
			get {
				return this._reward;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// final is true only when the popped key was the last one. For example, the path
			// reward then gold pops reward with one key left, so final is false and gold goes on
			// to the dictionary.
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "warId": {
					if (final) {
						// A null value resets warId to 0 instead of reaching toInt. The event
						// fires even when the new value equals the old one.
						this._warId = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.warIdChanged != null) {
							this.warIdChanged(this._warId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: warId");
					}
					return true;
				}
				
				case "win": {
					if (final) {
						this._win = ( value == null ? default(bool) : global::haxe.lang.Runtime.toBool(value) );
						if (this.winChanged != null) {
							this.winChanged(this._win);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: win");
					}
					return true;
				}
				
				case "reward": {
					if (final) {
						// A whole reward replaces the dictionary and raises rewardChanged. A
						// deeper path is dispatched into the existing dictionary instead, and
						// rewardChanged is not raised for it.
						this._reward = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.rewardChanged != null) {
							this.rewardChanged(this._reward);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._reward)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// Restoring the popped key leaves the stack as it was received.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
