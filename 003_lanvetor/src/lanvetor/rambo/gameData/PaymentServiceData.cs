/*
 * Holds a single productId string, read from a dynamic object and replaced through Dispatch. With
 * only one field, Dispatch compares the popped name with string.Equals instead of a switch. It
 * keeps the same contract as PackData: a one-name path sets the field and notifies, a longer path
 * throws, and other names are pushed back with false returned.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
	public class PaymentServiceData : global::elravan.clientapi.IDispatcher {
		public PaymentServiceData(object value) {
			unchecked {
				this._productId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "productId", ((int) (1698535658) ), true));
			}
		}
		
		protected string _productId;
		public string productId {
			get {
				return this._get_productId();
			}
		}
		
		
		public event global::System.Action<string> productIdChanged;
		
		protected string _get_productId() {
			return this._productId;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string _hx_local_0 = path.Pop();
			bool _hx_local_1 = path.Count > 0;
			{
				bool _hx_local_3 = string.Equals(_hx_local_0, "productId");
				if (_hx_local_3) {
					if ( ! (_hx_local_1) ) {
						this._productId = global::haxe.lang.Runtime.toString(value);
						string _g = this._productId;
						global::System.Action<string> _this = this.productIdChanged;
						if ( ( _this!= null ) ) {
							_this(_g);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: productId");
					}
				}
				else {
					// Restoring the name keeps the stack intact for whatever the caller tries
					// next.
					path.Push(_hx_local_0);
					return false;
				}
			}
			
			return true;
		}
		
	}
}
