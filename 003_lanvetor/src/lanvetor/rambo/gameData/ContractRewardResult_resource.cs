/*
 * Holds one resource reward as a text type and an int amount, both read without a key check when
 * built from a server object. Dispatch accepts only single-key paths naming type or amount; it
 * writes that field and raises its Changed event. A longer path under either key throws, and any
 * other key is pushed back with false returned.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// A resource won by a contract.
	/// </summary>
	public class ContractRewardResult_resource : global::elravan.clientapi.IDispatcher {
		public ContractRewardResult_resource(object value) {
			// Both fields are read without hasField, unlike the optional fields of the other
			// views.
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			this._amount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "amount", 1426264536, true));
		}
		
		
		protected string _type;
		
		public event global::System.Action<string> typeChanged;
		
		public string type {
			get {
				return this._type;
			}
		}
		
		
		protected int _amount;
		
		public event global::System.Action<int> amountChanged;
		
		public int amount {
			get {
				return this._amount;
			}
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool final = path.Count == 0;
			switch (key) {
				case "type": {
					if (final) {
						// No default is substituted here; whatever toString gives for the value,
						// null included, is stored.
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
				
				case "amount": {
					if (final) {
						// A null amount resets the field to 0 before amountChanged fires.
						this._amount = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.amountChanged != null) {
							this.amountChanged(this._amount);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					return true;
				}
				
				default: {
					// Pushing the key back leaves the path as received for the caller.
					path.Push(key);
					return false;
				}
			}
		}
		
	}
}
