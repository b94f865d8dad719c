/*
 * Holds the world map state: an optional last opened cell, a required last spawn time and the open
 * cells keyed by string. The open cells live in a DispatchingDictionary built from the raw
 * openCells payload and two function objects. One function maps keys and the other builds a
 * GlobalMapCell from each raw value. Dispatch updates the two scalar fields in place and rebuilds
 * the dictionary when openCells is the final segment. Any longer openCells path goes to the
 * current dictionary.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// World map state: the spawn time is required, the last opened cell is optional, and the open
	/// cells are a keyed dictionary that handles its own nested dispatch.
	/// </summary>
	public class GlobalMap : global::elravan.clientapi.IDispatcher{
		public GlobalMap(object value){
			// hasField guards lastOpenedCell, so a payload without it leaves the field null;
			// lastSpawnTime and openCells are read without a check.
			if (global::haxe.root.Reflect.hasField(value, "lastOpenedCell")){
				this._lastOpenedCell = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastOpenedCell", 792874721, true));
			}
			
			// The number from getField_f is cast to double and stored as is.
			this._lastSpawnTime = ((double) (global::haxe.lang.Runtime.getField_f(value, "lastSpawnTime", 717269682, true)) );
			// Function objects are created once and cached in static fields, so later
			// constructions reuse them.
			if (global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun_0.__hx_current == null){
				global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun_0();
			}
			
			if (global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun.__hx_current == null){
				global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun();
			}
			
			// Keys pass through unchanged as strings, and each value is built into a GlobalMapCell
			// by the second function.
			this._openCells = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>(new global::System.Func<string, string>(global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun_0.__hx_current.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.GlobalMapCell>(global::lanvetor.rambo.gameData.GlobalMap_new_692__Fun.__hx_current.Delegate), global::haxe.lang.Runtime.getField(value, "openCells", 921025639, true));
		}
		
		/// <summary>
		/// Raised only when openCells is replaced as a whole; changes forwarded into the dictionary
		/// do not raise it here.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>> openCellsChanged;
		
		public event global::System.Action<double> lastSpawnTimeChanged;
		
		public event global::System.Action<string> lastOpenedCellChanged;
		
		/// <summary>
		/// Null until a payload or Dispatch supplies a cell; a Dispatch with a null value also
		/// resets it to null.
		/// </summary>
		protected string _lastOpenedCell;
		
		protected double _lastSpawnTime;
		
		/// <summary>
		/// Keys are strings and each value is a GlobalMapCell, produced by the value function given
		/// at construction.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> _openCells;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> openCells{
			get{
				return this._get_openCells();
			}
		}
		
		
		public double lastSpawnTime{
			get{
				return this._get_lastSpawnTime();
			}
		}
		
		
		public string lastOpenedCell{
			get{
				return this._get_lastOpenedCell();
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell> _get_openCells(){
			return this._openCells;
		}
		
		
		protected double _get_lastSpawnTime(){
			return this._lastSpawnTime;
		}
		
		
		protected string _get_lastOpenedCell(){
			return this._lastOpenedCell;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			// For a stack with "openCells" on top of a cell key, Count is 1 after the pop, so the
			// dictionary receives a stack holding only that key.
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "lastOpenedCell":
				{
					if (isLast){
						// A null clears the last opened cell instead of converting it to text.
						this._lastOpenedCell = ((value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value));
						if (((global::System.Action<string>) (this.lastOpenedCellChanged) != null)){
							((global::System.Action<string>) (this.lastOpenedCellChanged) )( this._lastOpenedCell );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: lastOpenedCell");
					}
					
					break;
				}
				
				
				case "lastSpawnTime":
				{
					if (isLast){
						this._lastSpawnTime = global::haxe.lang.Runtime.toDouble(value);
						if (((global::System.Action<double>) (this.lastSpawnTimeChanged) != null)){
							((global::System.Action<double>) (this.lastSpawnTimeChanged) )( this._lastSpawnTime );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: lastSpawnTime");
					}
					
					break;
				}
				
				
				case "openCells":
				{
					if (isLast){
						// The Dispatch path uses its own cached function classes, separate from
						// the constructor's, and creates each one only on first use.
						if (global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun_0.__hx_current == null){
							global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun_0();
						}
						
						if (global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun.__hx_current == null){
							global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun();
						}
						
						// A full replacement builds a new dictionary, so listeners on the old one
						// get no more events.
						this._openCells = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>(new global::System.Func<string, string>(global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun_0.__hx_current.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.GlobalMapCell>(global::lanvetor.rambo.gameData.GlobalMap_Dispatch_692__Fun.__hx_current.Delegate), value);
						// The event hands out the new dictionary, so subscribers can attach to it
						// in place of the old one.
						if (((global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>>) (this.openCellsChanged) != null)){
							((global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.GlobalMapCell, global::lanvetor.rambo.gameData.GlobalMapCell>>) (this.openCellsChanged) )( this._openCells );
						}
						
					}
					else{
						// Deeper paths, such as a single cell, go to the current dictionary.
						this.openCells.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					// Returning false after the push tells the caller that this object did not use
					// the key.
					return false;
				}
				
			}
			
			// True for any handled key, including forwarded openCells paths, whatever the
			// dictionary's own Dispatch returns.
			return true;
		}
		
	}
}
