/*
 * Holds a stored service result: its id, its type string and an untyped data payload. The
 * constructor fills it from a loose object, and Dispatch applies single-field changes by key path.
 * Each change is followed by the field's change event.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A stored service result: its id, type and data.
	/// </summary>
	public class ServiceData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// The id and type are always read, while data is read only when present and stays null
		/// otherwise.
		/// </summary>
		public ServiceData(object value) {
			this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			if (global::haxe.root.Reflect.hasField(value, "data")) {
				this._data = global::haxe.lang.Runtime.getField(value, "data", 1113806378, true);
			}
		}
		
		
		protected string _id;
		
		public event global::System.Action<string> idChanged;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
		protected string _type;
		
		public event global::System.Action<string> typeChanged;
		
		public string type {
			get {
				return this._type;
			}
		}
		
		
		/// <summary>
		/// The payload keeps whatever object it was given, with no conversion or copying here.
		/// </summary>
		protected object _data;
		
		public event global::System.Action<object> dataChanged;
		
		public object data {
			get {
				return this._data;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "id": {
					if (final) {
						this._id = global::haxe.lang.Runtime.toString(value);
						if (this.idChanged != null) {
							this.idChanged(this._id);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: id");
					}
					return true;
				}
				
				case "type": {
					if (final) {
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null) {
							this.typeChanged(this._type);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: type");
					}
					return true;
				}
				
				case "data": {
					if (final) {
						// Unlike id and type, data is stored exactly as given, and that includes
						// null.
						this._data = value;
						if (this.dataChanged != null) {
							this.dataChanged(this._data);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: data");
					}
					return true;
				}
				
				default: {
					// An unknown key is put back on the stack and false is returned, so the caller
					// can route the path elsewhere.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
