/*
 * Groups two optional chest records, regular and unique, each built from a field of the same name
 * in a dynamic object when that field exists. Both follow one update rule in Dispatch. A path
 * ending at the field replaces the child with a new object, or with null for a null value, then
 * raises the field's event. A longer path is passed down to the existing child, which pops the
 * next key itself.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class FreeChestData : global::elravan.clientapi.IDispatcher{
		public FreeChestData(object value){
			if (global::haxe.root.Reflect.hasField(value, "regular")){
				this._regular = new global::lanvetor.rambo.gameData.FreeChestData_regular(global::haxe.lang.Runtime.getField(value, "regular", 42488412, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "unique")){
				this._unique = new global::lanvetor.rambo.gameData.FreeChestData_unique(global::haxe.lang.Runtime.getField(value, "unique", 1670550289, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_unique> uniqueChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_regular> regularChanged;
		
		protected global::lanvetor.rambo.gameData.FreeChestData_regular _regular;
		
		protected global::lanvetor.rambo.gameData.FreeChestData_unique _unique;
		
		public global::lanvetor.rambo.gameData.FreeChestData_unique unique{
			get{
				return this._get_unique();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.FreeChestData_regular regular{
			get{
				return this._get_regular();
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.FreeChestData_regular _get_regular(){
			return this._regular;
		}
		
		
		protected global::lanvetor.rambo.gameData.FreeChestData_unique _get_unique(){
			return this._unique;
		}
		
		
		/// <summary>
		/// Example: a stack with "unique" on top and "claimed" under it, with an array as the
		/// value, pops "unique" and sees one key left. It forwards to unique.Dispatch, which
		/// rebuilds its claimed array, and uniqueChanged is not raised here.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "regular":
				{
					if (isLast){
						this._regular = ((value == null) ? ((global::lanvetor.rambo.gameData.FreeChestData_regular) (null) ) : new global::lanvetor.rambo.gameData.FreeChestData_regular(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_regular>) (this.regularChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_regular>) (this.regularChanged) )( this._regular );
						}
						
					}
					else{
						// Forwarding requires regular to exist, and the child's own return value
						// is not checked.
						this.regular.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "unique":
				{
					if (isLast){
						this._unique = ((value == null) ? ((global::lanvetor.rambo.gameData.FreeChestData_unique) (null) ) : new global::lanvetor.rambo.gameData.FreeChestData_unique(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_unique>) (this.uniqueChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.FreeChestData_unique>) (this.uniqueChanged) )( this._unique );
						}
						
					}
					else{
						this.unique.Dispatch(path, value);
					}
					
					break;
				}
				
				
				// The key is pushed back before returning false, so the stack is restored.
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
