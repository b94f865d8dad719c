/*
 * Mirrors a reward entry made of an integer amount and a string defId, both read from a dynamic
 * object at construction without a presence check. Dispatch takes a stack of keys whose top names
 * the field to change. It writes the converted value and raises that field's event, so listeners
 * receive the value just stored.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class ContractRewardResult_heroPart : global::elravan.clientapi.IDispatcher{
		public ContractRewardResult_heroPart(object value){
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
		}
		
		public event global::System.Action<string> defIdChanged;
		
		public event global::System.Action<int> amountChanged;
		
		protected int _amount;
		
		protected string _defId;
		
		public string defId{
			get{
				return this._get_defId();
			}
		}
		
		
		public int amount{
			get{
				return this._get_amount();
			}
		}
		
		
		protected int _get_amount(){
			return this._amount;
		}
		
		
		protected string _get_defId(){
			return this._defId;
		}
		
		
		/// <summary>
		/// For example, a stack holding only "amount" with value 3 sets amount to 3 and raises
		/// amountChanged with 3. A stack with "defId" above another key throws, since neither field
		/// has children.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "amount":
				{
					if (isLast){
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (((global::System.Action<int>) (this.amountChanged) != null)){
							((global::System.Action<int>) (this.amountChanged) )( this._amount );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					break;
				}
				
				
				case "defId":
				{
					if (isLast){
						this._defId = global::haxe.lang.Runtime.toString(value);
						if (((global::System.Action<string>) (this.defIdChanged) != null)){
							((global::System.Action<string>) (this.defIdChanged) )( this._defId );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					
					break;
				}
				
				
				// An unrecognised key is pushed back and false is returned, leaving the path
				// untouched for the caller.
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
