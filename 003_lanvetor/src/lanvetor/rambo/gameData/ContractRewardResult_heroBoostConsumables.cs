/*
 * Holds an integer amount and a string id read from a dynamic object, and applies change messages
 * to them by key path. The constructor reads both fields without a presence check, so the incoming
 * object must carry them. Later Dispatch calls overwrite one field at a time and raise the
 * matching event with the new value.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class ContractRewardResult_heroBoostConsumables : global::elravan.clientapi.IDispatcher{
		public ContractRewardResult_heroBoostConsumables(object value){
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
		}
		
		public event global::System.Action<string> idChanged;
		
		public event global::System.Action<int> amountChanged;
		
		protected int _amount;
		
		protected string _id;
		
		public string id{
			get{
				return this._get_id();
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
		
		
		protected string _get_id(){
			return this._id;
		}
		
		
		/// <summary>
		/// The top entry of the path is the key for this object. The path must hold at least one
		/// entry, since Pop on an empty stack throws. Both fields are leaves, so a key with more
		/// entries beneath it throws instead of descending.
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
				
				
				case "id":
				{
					if (isLast){
						this._id = global::haxe.lang.Runtime.toString(value);
						if (((global::System.Action<string>) (this.idChanged) != null)){
							((global::System.Action<string>) (this.idChanged) )( this._id );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				
				// Pushing the unknown key back leaves the stack as it arrived, so a caller that
				// gets false can offer the same path elsewhere.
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
