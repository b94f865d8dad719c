/*
 * Holds a resource as a type string and an integer amount, both read unconditionally from the raw
 * object. Dispatch pops one name and, for a one-name path, overwrites the matching field and fires
 * its Changed event. A deeper path throws, because neither field has children. An unmatched name
 * goes back on the stack and the method returns false.
 */
namespace lanvetor.rambo.gameData {
	public class CollectContractRewardResult_optionalResource : elravan.clientapi.IDispatcher {
		public    CollectContractRewardResult_optionalResource(object value) {
			// The double from getField_f is truncated by the int cast; for example, 7.6 is stored
			// as 7.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		
		public   event global::System.Action<string> typeChanged;
		
		public   event global::System.Action<int> amountChanged;
		
		public    string type {
			get {
				return this._get_type();
			}
		}
		
		
		public    int amount {
			get {
				return this._get_amount();
			}
		}
		
		
		protected   int _get_amount() {
			return this._amount;
		}
		
		
		protected   string _get_type() {
			return this._type;
		}
		
		
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string current = path.Pop();
			bool nested = path.Count > 0;
			switch (current) {
				case "amount":
				{
					if (! nested) {
						// Runtime.toInt converts the incoming value here, instead of the cast used
						// at construction.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (this.amountChanged != null) {
							this.amountChanged(this._amount);
						}
						
					}
					else {
						// Neither field has children, so extra path names are rejected.
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					break;
				}
				
				
				case "type":
				{
					if (! nested) {
						// Stores the converted string and then notifies typeChanged handlers.
						this._type = global::haxe.lang.Runtime.toString(value);
						if (this.typeChanged != null) {
							this.typeChanged(this._type);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: type");
					}
					
					break;
				}
				
				
				default:
				{
					// The name is pushed back so the caller's stack is unchanged on a false
					// return.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   int _amount;
		
		protected   string _type;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
