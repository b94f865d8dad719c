/*
 * Carries the outcome of a clan creation request as an optional error string and an optional
 * nested result object. Each is filled at construction only when the input has that field.
 * Dispatch routes by the top key of the path: error is a leaf and accepts only a whole
 * replacement. The result can be replaced whole or, with further keys, updated through its own
 * Dispatch, and every whole replacement raises the matching event.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;
using lanvetor.rambo.clanData;

namespace lanvetor.rambo.gameData{
	public class CreateClanServiceData : global::elravan.clientapi.IDispatcher{
		public CreateClanServiceData(object value){
			if (global::haxe.root.Reflect.hasField(value, "error")){
				this._error = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "error", 1932118984, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "result")){
				this._result = new global::lanvetor.rambo.gameData.CreateClanServiceData_result(global::haxe.lang.Runtime.getField(value, "result", 142895325, true));
			}
			
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.CreateClanServiceData_result> resultChanged;
		
		public event global::System.Action<string> errorChanged;
		
		protected string _error;
		
		protected global::lanvetor.rambo.gameData.CreateClanServiceData_result _result;
		
		public global::lanvetor.rambo.gameData.CreateClanServiceData_result result{
			get{
				return this._get_result();
			}
		}
		
		
		public string error{
			get{
				return this._get_error();
			}
		}
		
		
		protected string _get_error(){
			return this._error;
		}
		
		
		protected global::lanvetor.rambo.gameData.CreateClanServiceData_result _get_result(){
			return this._result;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "error":
				{
					if (isLast){
						// Null stays null rather than going through the string conversion, so
						// errorChanged may report null when the error is cleared.
						this._error = ((value == null) ? ((string) (null) ) : global::haxe.lang.Runtime.toString(value));
						if (((global::System.Action<string>) (this.errorChanged) != null)){
							((global::System.Action<string>) (this.errorChanged) )( this._error );
						}
						
					}
					else{
						// A path continuing below error cannot be applied to a string, so it is
						// rejected with an exception.
						throw new global::System.Exception("Invalid change dispatch: error");
					}
					
					break;
				}
				
				
				case "result":
				{
					if (isLast){
						this._result = ((value == null) ? ((global::lanvetor.rambo.gameData.CreateClanServiceData_result) (null) ) : new global::lanvetor.rambo.gameData.CreateClanServiceData_result(value));
						if (((global::System.Action<global::lanvetor.rambo.gameData.CreateClanServiceData_result>) (this.resultChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.CreateClanServiceData_result>) (this.resultChanged) )( this._result );
						}
						
					}
					else{
						// Deeper keys go to the current result, which must be non-null at this
						// point.
						this.result.Dispatch(path, value);
					}
					
					break;
				}
				
				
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
