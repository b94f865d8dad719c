/*
 * Describes one squad in a battle report: the squad's type, its size, how many of it died, and an
 * optional nested hero view. The constructor builds the view from a loose object. Dispatch updates
 * a single field, or forwards any deeper path into the hero. Every field has a change event,
 * raised after the write when a whole value is replaced.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// One squad in a battle report: its hero, type, size and losses.
	/// </summary>
	public class SquadReport : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Every field is optional. Missing ones stay at null for hero and squadDef, and at 0 for
		/// the two counts.
		/// </summary>
		public SquadReport(object value) {
			if (global::haxe.root.Reflect.hasField(value, "hero")) {
				// The hero is wrapped through ViewTools.toView, with a factory that builds a
				// SquadReport_hero from the raw object.
				this._hero = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.SquadReport_hero>(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true), o => new global::lanvetor.rambo.gameData.SquadReport_hero(o));
			}
			if (global::haxe.root.Reflect.hasField(value, "squadDef")) {
				this._squadDef = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "squadDef", 1888449323, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "squadCount")) {
				this._squadCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "squadCount", 1022632885, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "squadDead")) {
				this._squadDead = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "squadDead", 217403006, true));
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.SquadReport_hero _hero;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.SquadReport_hero> heroChanged;
		
		public global::lanvetor.rambo.gameData.SquadReport_hero hero {
			get {
				return this._hero;
			}
		}
		
		
		protected string _squadDef;
		
		public event global::System.Action<string> squadDefChanged;
		
		public string squadDef {
			get {
				return this._squadDef;
			}
		}
		
		
		protected int _squadCount;
		
		public event global::System.Action<int> squadCountChanged;
		
		public int squadCount {
			get {
				return this._squadCount;
			}
		}
		
		
		protected int _squadDead;
		
		public event global::System.Action<int> squadDeadChanged;
		
		public int squadDead {
			get {
				return this._squadDead;
			}
		}
		
		
		/// <summary>
		/// A path ending at a field replaces that field. A longer path is legal only under "hero",
		/// and every other field throws on one.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "hero": {
					if (final) {
						// Replacing the hero builds a fresh view from the value, so earlier
						// handlers on the old hero's events no longer see changes.
						this._hero = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.SquadReport_hero>(value, o => new global::lanvetor.rambo.gameData.SquadReport_hero(o));
						if (this.heroChanged != null) {
							this.heroChanged(this._hero);
						}
					}
					else {
						// A deeper path such as hero.level is handled by the hero's own Dispatch.
						// heroChanged does not fire, and true is returned whatever the nested call
						// returned.
						this._hero.Dispatch(path, value);
					}
					return true;
				}
				
				case "squadDef": {
					if (final) {
						this._squadDef = global::haxe.lang.Runtime.toString(value);
						if (this.squadDefChanged != null) {
							this.squadDefChanged(this._squadDef);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: squadDef");
					}
					return true;
				}
				
				case "squadCount": {
					if (final) {
						// A null value sets the count to 0.
						this._squadCount = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.squadCountChanged != null) {
							this.squadCountChanged(this._squadCount);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: squadCount");
					}
					return true;
				}
				
				case "squadDead": {
					if (final) {
						// squadDead follows the same null-to-0 rule as squadCount. No check
						// relates it to squadCount.
						this._squadDead = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.squadDeadChanged != null) {
							this.squadDeadChanged(this._squadDead);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: squadDead");
					}
					return true;
				}
				
				default: {
					// The key is pushed back so the caller gets the path unchanged.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
