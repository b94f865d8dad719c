/*
 * Keeps an advice record made of an integer id and an optional string. It is built from a loosely
 * typed object and then updated key by key through Dispatch, which stores the new value before
 * raising that field's change event.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData {
	
	
	public class AdviceData : global::elravan.clientapi.IDispatcher {
		
		public AdviceData(object value) {
			// data is copied only when present and stays null otherwise. id below is read without
			// any presence check.
			if (global::haxe.root.Reflect.hasField(value, "data")) {
				this._data = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			}
			
			this._id = ((int) (global::haxe.lang.Runtime.getField_f(value, "id", 23515, true)) );
		}
		
		
		public event global::System.Action<int> idChanged;
		
		public event global::System.Action<string> dataChanged;
		
		public int id {
			get {
				return this._get_id();
			}
		}
		
		
		public string data {
			get {
				return this._get_data();
			}
		}
		
		
		protected string _data;
		
		protected string _get_data() {
			return this._data;
		}
		
		
		protected int _id;
		
		protected int _get_id() {
			return this._id;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string @__hx___localDispatchKey = ((string) (path.Pop()) );
			bool __hx__childPathAvailable = ((path.Count) > 0);
			switch (@__hx___localDispatchKey) {
				case "data":
				{
					if (!__hx__childPathAvailable) {
						// A null value clears data. Other values are turned into strings with
						// Runtime.toString.
						this._data = ( (value == null) ? null : global::haxe.lang.Runtime.toString(value) );
						if (( this.dataChanged != default(global::System.Action<string>) )) {
							this.dataChanged(this._data);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: data");
					}
					
					break;
				}
				
				case "id":
				{
					if (!__hx__childPathAvailable) {
						// The id goes through Runtime.toInt with no null branch, because the field
						// is a plain int.
						this._id = global::haxe.lang.Runtime.toInt(value);
						if (( this.idChanged != default(global::System.Action<int>) )) {
							this.idChanged(this._id);
						}
						
					}
					 else {
						// id and data are leaves, so any key left below them on the path throws.
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					
					break;
				}
				
				default:
				{
					// An unknown key goes back on the stack before false is returned, so path is
					// left as it was.
					path.Push(@__hx___localDispatchKey);
					return false;
				}
				
			}
			
			return true;
		}
		
		
	}
}
