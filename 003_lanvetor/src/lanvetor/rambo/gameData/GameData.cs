/*
 * Root of the game state: a required map, a required self player and an optional owner player, all
 * built from one dynamic object. Change messages enter through Dispatch with a key path and travel
 * down through child objects, each popping its own key. The object owning the last key replaces
 * that value and raises its event. After a replacement the field no longer references the old
 * child, so listeners must take the new instance from the event or the property.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class GameData : global::elravan.clientapi.IDispatcher{
		public GameData(object value){
			// The map and self fields are read without a presence check, so the input must contain
			// both; owner stays null when absent.
			this._map = new global::lanvetor.rambo.gameData.MapData(global::haxe.lang.Runtime.getField(value, "map", 5442204, true));
			if (global::haxe.root.Reflect.hasField(value, "owner")){
				this._owner = new global::lanvetor.rambo.gameData.PlayerData(global::haxe.lang.Runtime.getField(value, "owner", 947296307, true));
			}
			
			this._self = new global::lanvetor.rambo.gameData.PlayerData(global::haxe.lang.Runtime.getField(value, "self", 1280347020, true));
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.PlayerData> selfChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.PlayerData> ownerChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MapData> mapChanged;
		
		protected global::lanvetor.rambo.gameData.MapData _map;
		
		protected global::lanvetor.rambo.gameData.PlayerData _owner;
		
		protected global::lanvetor.rambo.gameData.PlayerData _self;
		
		public global::lanvetor.rambo.gameData.PlayerData self{
			get{
				return this._get_self();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.PlayerData owner{
			get{
				return this._get_owner();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.MapData map{
			get{
				return this._get_map();
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MapData _get_map(){
			return this._map;
		}
		
		
		protected global::lanvetor.rambo.gameData.PlayerData _get_owner(){
			return this._owner;
		}
		
		
		protected global::lanvetor.rambo.gameData.PlayerData _get_self(){
			return this._self;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "map":
				{
					if (isLast){
						// Unlike owner, map and self are rebuilt from the value with no null
						// branch, so a null value goes straight to the constructor.
						this._map = new global::lanvetor.rambo.gameData.MapData(value);
						if (((global::System.Action<global::lanvetor.rambo.gameData.MapData>) (this.mapChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.MapData>) (this.mapChanged) )( this._map );
						}
						
					}
					else{
						this.map.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "owner":
				{
					if (isLast){
						// A null owner value clears the owner and raises ownerChanged with null.
						this._owner = ((value == null) ? ((global::lanvetor.rambo.gameData.PlayerData) (null) ) : new global::lanvetor.rambo.gameData.PlayerData(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.PlayerData>) (this.ownerChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.PlayerData>) (this.ownerChanged) )( this._owner );
						}
						
					}
					else{
						// Descending into owner needs an owner to be present. The child's result
						// is not passed back, so this case returns true.
						this.owner.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "self":
				{
					if (isLast){
						this._self = new global::lanvetor.rambo.gameData.PlayerData(value);
						if (((global::System.Action<global::lanvetor.rambo.gameData.PlayerData>) (this.selfChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.PlayerData>) (this.selfChanged) )( this._self );
						}
						
					}
					else{
						this.self.Dispatch(path, value);
					}
					
					break;
				}
				
				
				// Any other key is pushed back and false is returned, leaving the path as
				// received.
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
