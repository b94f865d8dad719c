/*
 * Holds two optional yes/no flags read from a loosely typed object and keeps them current as
 * change messages arrive. The constructor copies a flag only when the source object has that
 * field, so an absent field stays null rather than false. Later updates come through Dispatch: the
 * top of the path stack names the field, and the converted value is stored before the matching
 * event is raised.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData {
	
	
	public class AddHeroPartsClientResult_result : global::elravan.clientapi.IDispatcher {
		
		public AddHeroPartsClientResult_result(object value) {
			if (global::haxe.root.Reflect.hasField(value, "addedHero")) {
				// A present field goes through Runtime.toBool and is wrapped, so only an absent
				// field leaves the property null.
				this._addedHero = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addedHero", 697407706, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "addedParts")) {
				this._addedParts = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "addedParts", 1315173440, true))) );
			}
			
		}
		
		
		public event global::System.Action<global::System.Nullable<bool>> addedPartsChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> addedHeroChanged;
		
		public global::System.Nullable<bool> addedParts {
			get {
				return this._get_addedParts();
			}
		}
		
		
		public global::System.Nullable<bool> addedHero {
			get {
				return this._get_addedHero();
			}
		}
		
		
		protected global::System.Nullable<bool> _addedHero;
		
		protected global::System.Nullable<bool> _get_addedHero() {
			return this._addedHero;
		}
		
		
		protected global::System.Nullable<bool> _addedParts;
		
		protected global::System.Nullable<bool> _get_addedParts() {
			return this._addedParts;
		}
		
		
		/// <summary>
		/// Pops one key from path, and Stack.Pop throws on an empty stack, so the caller must push
		/// at least one key. Returns true when this object owns the key and false otherwise.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string @__hx___localDispatchKey = ((string) (path.Pop()) );
			bool __hx__childPathAvailable = ((path.Count) > 0);
			switch (@__hx___localDispatchKey) {
				case "addedHero":
				{
					// Both flags are leaves: if keys remain below this one, the path cannot go
					// deeper and an exception is thrown instead of the update being ignored.
					if (!__hx__childPathAvailable) {
						// A null value clears the flag to null instead of being converted, so
						// subscribers can see an unset state.
						this._addedHero = ( (value == null) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ) );
						// The event is raised after the field is written and without comparing old
						// and new values. A handler reading addedHero sees the new value, and
						// sending the same value twice raises the event twice.
						if (( this.addedHeroChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
							this.addedHeroChanged(this._addedHero);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: addedHero");
					}
					
					break;
				}
				
				case "addedParts":
				{
					if (!__hx__childPathAvailable) {
						this._addedParts = ( (value == null) ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ) );
						if (( this.addedPartsChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
							this.addedPartsChanged(this._addedParts);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: addedParts");
					}
					
					break;
				}
				
				default:
				{
					// Example: a path holding only "other" is popped and matches no case. "other"
					// is pushed back, so the caller gets the stack unchanged along with false and
					// can try another receiver.
					path.Push(@__hx___localDispatchKey);
					return false;
				}
				
			}
			
			return true;
		}
		
		
	}
}
