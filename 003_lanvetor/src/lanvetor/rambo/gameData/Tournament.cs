/*
 * Holds the player's tournament league and an optional current tournament. Dispatch either
 * replaces these fields or forwards deeper paths into the current tournament, and events fire
 * after whole replacements.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The player's tournament league and the tournament running.
	/// </summary>
	public class Tournament : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Both fields are optional: league stays 0 and current stays null when they are missing.
		/// </summary>
		public Tournament(object value) {
			if (global::haxe.root.Reflect.hasField(value, "league")) {
				this._league = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "league", 376426415, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "current")) {
				// Unlike the ViewTools-wrapped views elsewhere, current is built directly with
				// new.
				this._current = new global::lanvetor.rambo.gameData.Tournament_current(global::haxe.lang.Runtime.getField(value, "current", 1273207865, true));
			}
		}
		
		
		protected int _league;
		
		public event global::System.Action<int> leagueChanged;
		
		public int league {
			get {
				return this._league;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.Tournament_current _current;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.Tournament_current> currentChanged;
		
		public global::lanvetor.rambo.gameData.Tournament_current current {
			get {
				return this._current;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "league": {
					if (final) {
						this._league = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.leagueChanged != null) {
							this.leagueChanged(this._league);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: league");
					}
					return true;
				}
				
				// A final path replaces current with a fresh object, or with null when the value
				// is null, and fires currentChanged. A deeper path such as current.endTime goes to
				// the existing object's Dispatch without raising currentChanged.
				case "current": {
					if (final) {
						this._current = ( value == null ? null : new global::lanvetor.rambo.gameData.Tournament_current(value) );
						if (this.currentChanged != null) {
							this.currentChanged(this._current);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._current)).Dispatch(path, value);
					}
					return true;
				}
				
				default: {
					// The key is restored so an unhandled path reaches the caller intact.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
