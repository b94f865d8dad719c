/*
 * Holds three optional values read from a dynamic object: an int hero, a string
 * heroBoostConsumable and a nested AddHeroPartsClientResult heroPart. Dispatch keeps them current
 * from a stack of field names. A one-name path replaces that field and raises its Changed event,
 * and a longer path is forwarded into heroPart. An unknown name is put back and reported with
 * false.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
	public class OpenChestResult : global::elravan.clientapi.IDispatcher {
		public OpenChestResult(object value) {
			unchecked {
				// Each field is read only when the source has it, so a missing field stays null
				// instead of failing the read.
				if (global::haxe.root.Reflect.hasField(value, "hero")) {
									this._hero = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "hero", ((int) (1158363130) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumable")) {
									this._heroBoostConsumable = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "heroBoostConsumable", ((int) (1380487884) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "heroPart")) {
									this._heroPart = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(global::haxe.lang.Runtime.getField(value, "heroPart", ((int) (1472908557) ), true));
				}
			}
		}
		
		protected global::System.Nullable<int> _hero;
		protected string _heroBoostConsumable;
		protected global::lanvetor.rambo.gameData.AddHeroPartsClientResult _heroPart;
		public global::System.Nullable<int> hero {
			get {
				return this._get_hero();
			}
		}
		
		public string heroBoostConsumable {
			get {
				return this._get_heroBoostConsumable();
			}
		}
		
		public global::lanvetor.rambo.gameData.AddHeroPartsClientResult heroPart {
			get {
				return this._get_heroPart();
			}
		}
		
		
		/// <summary>
		/// Change events are raised only from Dispatch; building the object fires none of them.
		/// </summary>
		public event global::System.Action<global::System.Nullable<int>> heroChanged;
		
		public event global::System.Action<string> heroBoostConsumableChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.AddHeroPartsClientResult> heroPartChanged;
		
		protected global::System.Nullable<int> _get_hero() {
			return this._hero;
		}
		
		
		protected string _get_heroBoostConsumable() {
			return this._heroBoostConsumable;
		}
		
		
		protected global::lanvetor.rambo.gameData.AddHeroPartsClientResult _get_heroPart() {
			return this._heroPart;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// The top of the stack names a field of this object. Anything left below it addresses
			// something inside that field.
			string _hx_local_0 = path.Pop();
			bool _hx_local_1 = path.Count > 0;
			switch (_hx_local_0) {
				case "hero":{
					if ( ! (_hx_local_1) ) {
						// A null value clears the field to null rather than going through
						// Runtime.toInt.
						this._hero = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g = this._hero;
						// The handler is copied to a local before the null test, so the delegate
						// invoked is the one that was checked.
						global::System.Action<global::System.Nullable<int>> _this = this.heroChanged;
						if ( ( _this!= null ) ) {
							_this(_g);
						}
					}
					else {
						// An int has no inner parts, so a longer path is rejected.
						throw new global::System.Exception("Invalid change dispatch: hero");
					}
					break;
				}
				
				
				case "heroBoostConsumable":{
					if ( ! (_hx_local_1) ) {
						this._heroBoostConsumable = ( (value == null) ? ((string) (null) ) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
						string _g1 = this._heroBoostConsumable;
						global::System.Action<string> _this1 = this.heroBoostConsumableChanged;
						if ( ( _this1!= null ) ) {
							_this1(_g1);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: heroBoostConsumable");
					}
					break;
				}
				
				
				case "heroPart":{
					if ( ! (_hx_local_1) ) {
						this._heroPart = ( (value == null) ? ((global::lanvetor.rambo.gameData.AddHeroPartsClientResult) (null) ) : new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(value) );
						global::lanvetor.rambo.gameData.AddHeroPartsClientResult _g2 = this._heroPart;
						global::System.Action<global::lanvetor.rambo.gameData.AddHeroPartsClientResult> _this2 = this.heroPartChanged;
						if ( ( _this2!= null ) ) {
							_this2(_g2);
						}
					}
					else {
						// Passes the remaining path into the current heroPart without raising
						// heroPartChanged. This needs heroPart to be set already, since the call
						// goes through it.
						this.heroPart.Dispatch(path, value);
					}
					break;
				}
				
				
				default:{
					// The name is put back so the caller sees the stack as it was and can try
					// another target.
					path.Push(_hx_local_0);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
