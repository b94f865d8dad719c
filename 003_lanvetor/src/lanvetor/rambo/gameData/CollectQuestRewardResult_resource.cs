/*
 * Holds a quest reward resource: a type string and an integer amount taken from the raw object.
 * Dispatch pops one name and, on a one-name path, overwrites that field and raises its Changed
 * event. Any deeper path throws, because neither field has children. An unrecognised name is
 * pushed back and the method returns false.
 */
namespace lanvetor.rambo.gameData {
	public class CollectQuestRewardResult_resource : elravan.clientapi.IDispatcher {
		public    CollectQuestRewardResult_resource(object value) {
			// The double read by getField_f is truncated by the cast; for example, 4.99 is stored
			// as 4.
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
						// Incoming amounts go through Runtime.toInt, not the constructor's cast.
						this._amount = global::haxe.lang.Runtime.toInt(value);
						if (this.amountChanged != null) {
							this.amountChanged(this._amount);
						}
						
					}
					else {
						// amount takes no nested path, so a deeper path throws here.
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					break;
				}
				
				
				case "type":
				{
					if (! nested) {
						// Overwrites type and then hands the new string to typeChanged handlers.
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
					// Pushing the name back keeps the stack intact for the caller.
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
