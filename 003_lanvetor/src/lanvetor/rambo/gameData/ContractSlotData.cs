/*
 * Wraps a contract slot whose data and state parts are each optional nested objects built from a
 * dynamic value. The constructor builds a child only for fields present in the input and leaves
 * the other null. Dispatch either replaces a whole child and raises its event, or, when keys
 * remain on the path, hands the rest of the path to the existing child. In that second case the
 * child changes in place and this object's event is not raised.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class ContractSlotData : global::elravan.clientapi.IDispatcher{
		public ContractSlotData(object value){
			if (global::haxe.root.Reflect.hasField(value, "data")){
				this._data = new global::lanvetor.rambo.gameData.ContractData(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "state")){
				this._state = new global::lanvetor.rambo.gameData.ContractState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractState> stateChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ContractData> dataChanged;
		
		protected global::lanvetor.rambo.gameData.ContractData _data;
		
		protected global::lanvetor.rambo.gameData.ContractState _state;
		
		public global::lanvetor.rambo.gameData.ContractState state{
			get{
				return this._get_state();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.ContractData data{
			get{
				return this._get_data();
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.ContractData _get_data(){
			return this._data;
		}
		
		
		protected global::lanvetor.rambo.gameData.ContractState _get_state(){
			return this._state;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "data":
				{
					if (isLast){
						// A null value clears the slot's data and still raises dataChanged with
						// null.
						this._data = ((value == null) ? ((global::lanvetor.rambo.gameData.ContractData) (null) ) : new global::lanvetor.rambo.gameData.ContractData(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.ContractData>) (this.dataChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.ContractData>) (this.dataChanged) )( this._data );
						}
						
					}
					else{
						// Forwarding needs data to be set already. This method returns true
						// whatever the child's Dispatch reports.
						this.data.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "state":
				{
					if (isLast){
						this._state = ((value == null) ? ((global::lanvetor.rambo.gameData.ContractState) (null) ) : new global::lanvetor.rambo.gameData.ContractState(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.ContractState>) (this.stateChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.ContractState>) (this.stateChanged) )( this._state );
						}
						
					}
					else{
						this.state.Dispatch(path, value);
					}
					
					break;
				}
				
				
				// Unknown keys are restored on the stack, so the caller sees the path unchanged
				// alongside the false result.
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
