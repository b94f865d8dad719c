/*
 * Holds a string chest and an array of OpenChestResult built from a dynamic object. Dispatch
 * replaces either one when it receives a change for it. Both fields are read without a presence
 * check. Neither accepts a path reaching inside it, so one entry of result can change only by
 * sending the whole array again.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
	public class OpenChestResultInfo : global::elravan.clientapi.IDispatcher {
		public OpenChestResultInfo(object value) {
			unchecked {
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", ((int) (1169598145) ), true));
				global::haxe.root.Array _g1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "result", ((int) (142895325) ), true)) );
				int _this_length = _g1.length;
				global::lanvetor.rambo.gameData.OpenChestResult[] _this_arr = new global::lanvetor.rambo.gameData.OpenChestResult[_this_length];
				// Fills from the last index down. For a length of 2, the test sees 2 and writes
				// index 1, then sees 1 and writes index 0, and it stops on 0.
				while (( _this_length-- > 0 )) {
					_this_arr[_this_length] = new global::lanvetor.rambo.gameData.OpenChestResult(_g1.__get(_this_length));
				}
				this._result = _this_arr;
			}
		}
		
		protected string _chest;
		protected global::lanvetor.rambo.gameData.OpenChestResult[] _result;
		public global::lanvetor.rambo.gameData.OpenChestResult[] result {
			get {
				return this._get_result();
			}
		}
		
		public string chest {
			get {
				return this._get_chest();
			}
		}
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> resultChanged;
		
		public event global::System.Action<string> chestChanged;
		
		protected string _get_chest() {
			return this._chest;
		}
		
		
		protected global::lanvetor.rambo.gameData.OpenChestResult[] _get_result() {
			return this._result;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string _hx_local_0 = path.Pop();
			// True when the popped name is not the last one, meaning the change aims inside the
			// field.
			bool _hx_local_1 = path.Count > 0;
			switch (_hx_local_0) {
				case "chest":{
					if ( ! (_hx_local_1) ) {
						this._chest = global::haxe.lang.Runtime.toString(value);
						string _g = this._chest;
						global::System.Action<string> _this = this.chestChanged;
						if ( ( _this!= null ) ) {
							_this(_g);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: chest");
					}
					break;
				}
				
				
				case "result":{
					if ( ! (_hx_local_1) ) {
						// A new array replaces the old one. References taken earlier still point
						// at the previous array, so holders must listen to resultChanged.
						global::haxe.root.Array _g1 = ((global::haxe.root.Array) (value) );
						int _this_length = _g1.length;
						global::lanvetor.rambo.gameData.OpenChestResult[] _this_arr = new global::lanvetor.rambo.gameData.OpenChestResult[_this_length];
						while (( _this_length-- > 0 )) {
							_this_arr[_this_length] = new global::lanvetor.rambo.gameData.OpenChestResult(_g1.__get(_this_length));
						}
						this._result = _this_arr;
						global::lanvetor.rambo.gameData.OpenChestResult[] _g2 = this._result;
						global::System.Action<global::lanvetor.rambo.gameData.OpenChestResult[]> _this1 = this.resultChanged;
						if ( ( _this1!= null ) ) {
							_this1(_g2);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: result");
					}
					break;
				}
				
				
				default:{
					// Unknown names are pushed back and false is returned, leaving the path
					// unchanged for the caller.
					path.Push(_hx_local_0);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
