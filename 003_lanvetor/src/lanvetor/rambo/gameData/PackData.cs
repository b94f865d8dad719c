/*
 * Holds two strings, algorithm and packId, both read from a dynamic object at construction, and
 * updates them through Dispatch. A one-name path replaces the field and raises its Changed event.
 * A longer path throws, because a string has no inner fields. An unknown name is pushed back and
 * false is returned.
 */
using System;

namespace lanvetor.rambo.gameData {
	public class PackData : global::elravan.clientapi.IDispatcher {
		public PackData(object value) {
			unchecked {
				// Neither field is checked with Reflect.hasField first, unlike the optional fields
				// of OpenChestResult and Player.
				this._algorithm = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "algorithm", ((int) (351186031) ), true));
								this._packId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "packId", ((int) (1670922004) ), true));
			}
		}
		
		protected string _algorithm;
		protected string _packId;
		public string packId {
			get {
				return this._get_packId();
			}
		}
		
		public string algorithm {
			get {
				return this._get_algorithm();
			}
		}
		
		
		public event global::System.Action<string> packIdChanged;
		
		public event global::System.Action<string> algorithmChanged;
		
		protected string _get_algorithm() {
			return this._algorithm;
		}
		
		
		protected string _get_packId() {
			return this._packId;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string _hx_local_0 = path.Pop();
			bool _hx_local_1 = path.Count > 0;
			switch (_hx_local_0) {
				case "algorithm":{
					if ( ! (_hx_local_1) ) {
						// Unlike Player's string cases, no null check comes before
						// Runtime.toString here.
						this._algorithm = global::haxe.lang.Runtime.toString(value);
						string _g = this._algorithm;
						// Copying the handler to a local first means the delegate invoked is the
						// same one that passed the null check.
						global::System.Action<string> _this = this.algorithmChanged;
						if ( ( _this!= null ) ) {
							_this(_g);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: algorithm");
					}
					break;
				}
				
				
				case "packId":{
					if ( ! (_hx_local_1) ) {
						this._packId = global::haxe.lang.Runtime.toString(value);
						string _g1 = this._packId;
						global::System.Action<string> _this1 = this.packIdChanged;
						if ( ( _this1!= null ) ) {
							_this1(_g1);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: packId");
					}
					break;
				}
				
				
				default:{
					path.Push(_hx_local_0);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
