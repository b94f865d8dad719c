/*
 * Models a reward result with a required base resource plus three optional parts: a consumables
 * array, a hero part and an optional resource, each built from the raw object. The constructor
 * always reads baseResource and reads the others only when the field is present. Dispatch consumes
 * one name from the path stack. On a one-name path it replaces that field with a freshly built
 * object and raises the field's Changed event. On a longer path it forwards the rest to the
 * current child's own Dispatch. consumables is the exception, because its elements cannot be
 * updated one at a time.
 */
namespace lanvetor.rambo.gameData {
	public class CollectContractRewardResult : elravan.clientapi.IDispatcher {
		public    CollectContractRewardResult(object value) {
			// baseResource is read without a hasField check, so the raw object is expected to
			// carry it.
			this._baseResource = new lanvetor.rambo.gameData.CollectContractRewardResult_baseResource(global::haxe.lang.Runtime.getField(value, "baseResource", 110295551, true));
			if (haxe.root.Reflect.hasField(value, "consumables")) {
				global::haxe.root.Array eL1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true)) );
				int len_eL1 = eL1.length;
				global::lanvetor.rambo.gameData.OpenChestResult[] ret_eL1 = new global::lanvetor.rambo.gameData.OpenChestResult[len_eL1];
				// Fills the array from the last index down. The post-decrement tests the old count
				// and then indexes with the new one, so a length of 3 writes indexes 2, 1 and 0,
				// and a length of 0 skips the loop.
				while ((( len_eL1 )-- > 0 )){
					ret_eL1[len_eL1] = new global::lanvetor.rambo.gameData.OpenChestResult(eL1.__get(len_eL1));
				}
				
				this._consumables = ((global::lanvetor.rambo.gameData.OpenChestResult[]) (ret_eL1) );
			}
			
			if (haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "optionalResource")) {
				this._optionalResource = new global::lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource(global::haxe.lang.Runtime.getField(value, "optionalResource", 107571342, true));
			}
			
		}
		
		
		public   event global::System.Action<lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource> optionalResourceChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.AddHeroPartsClientResult> heroPartChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.OpenChestResult[]> consumablesChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.CollectContractRewardResult_baseResource> baseResourceChanged;
		
		public    lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource optionalResource {
			get {
				return this._get_optionalResource();
			}
		}
		
		
		public    lanvetor.rambo.gameData.AddHeroPartsClientResult heroPart {
			get {
				return this._get_heroPart();
			}
		}
		
		
		public    lanvetor.rambo.gameData.OpenChestResult[] consumables {
			get {
				return this._get_consumables();
			}
		}
		
		
		public    lanvetor.rambo.gameData.CollectContractRewardResult_baseResource baseResource {
			get {
				return this._get_baseResource();
			}
		}
		
		
		protected   lanvetor.rambo.gameData.CollectContractRewardResult_baseResource _get_baseResource() {
			return this._baseResource;
		}
		
		
		protected   lanvetor.rambo.gameData.OpenChestResult[] _get_consumables() {
			return this._consumables;
		}
		
		
		protected   lanvetor.rambo.gameData.AddHeroPartsClientResult _get_heroPart() {
			return this._heroPart;
		}
		
		
		protected   lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource _get_optionalResource() {
			return this._optionalResource;
		}
		
		
		/// <summary>
		/// Returns true if the top name matched, and false with the name pushed back otherwise. A
		/// leaf update replaces the whole child object, so handlers attached to the old child get
		/// no further events.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string current = path.Pop();
			bool nested = path.Count > 0;
			switch (current) {
				case "baseResource":
				{
					if (! nested) {
						// Unlike heroPart and optionalResource, no null check comes before this
						// rebuild, so value goes straight to the constructor.
						this._baseResource = new global::lanvetor.rambo.gameData.CollectContractRewardResult_baseResource(value);
						if (this.baseResourceChanged != null) {
							this.baseResourceChanged(this._baseResource);
						}
						
					}
					else {
						// The remaining path goes to the current child. Its return value is
						// ignored, so this call reports true even if the child matched nothing.
						this.baseResource.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "consumables":
				{
					if (! nested) {
						// A null value sets consumables to null; otherwise the raw array is
						// converted element by element, back to front, as in the constructor.
						global::lanvetor.rambo.gameData.OpenChestResult[] _consumables1 = null;
						if (value != null) {
							global::haxe.root.Array items = ((global::haxe.root.Array) (value) );
							int len_items = items.length;
							global::lanvetor.rambo.gameData.OpenChestResult[] ret_items = new global::lanvetor.rambo.gameData.OpenChestResult[len_items];
							while ((( len_items )-- > 0 )){
								ret_items[len_items] = new global::lanvetor.rambo.gameData.OpenChestResult(items.__get(len_items));
							}
							
							_consumables1 = ret_items;
						}
						
						this._consumables = _consumables1;
						if (this.consumablesChanged != null) {
							this.consumablesChanged(this._consumables);
						}
						
					}
					else {
						// Array elements cannot be addressed by a deeper path, so any nested
						// change throws.
						throw new global::System.Exception("Invalid change dispatch: consumables");
					}
					
					break;
				}
				
				
				case "heroPart":
				{
					if (! nested) {
						// A null value clears heroPart; anything else becomes a new
						// AddHeroPartsClientResult built from the raw value.
						this._heroPart = ((global::lanvetor.rambo.gameData.AddHeroPartsClientResult) (((object) (value) == null) ? ((object) (((global::lanvetor.rambo.gameData.AddHeroPartsClientResult) (null)))) : ((object) (new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(((object) (value) ))) )) );
						if (this.heroPartChanged != null) {
							this.heroPartChanged(this._heroPart);
						}
						
					}
					else {
						// Requires heroPart to be set; if it was never read or was cleared, this
						// member access throws NullReferenceException.
						this.heroPart.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "optionalResource":
				{
					if (! nested) {
						this._optionalResource = ((global::lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource) (((object) (value) == null) ? ((object) (((global::lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource) (null)))) : ((object) (new global::lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource(((object) (value) ))) )) );
						if (this.optionalResourceChanged != null) {
							this.optionalResourceChanged(this._optionalResource);
						}
						
					}
					else {
						// Requires optionalResource to be non-null; as with heroPart, a result of
						// false from the child is not passed on.
						this.optionalResource.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Push the name back so the caller sees the stack it passed in.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   lanvetor.rambo.gameData.CollectContractRewardResult_baseResource _baseResource;
		
		protected   lanvetor.rambo.gameData.OpenChestResult[] _consumables;
		
		protected   lanvetor.rambo.gameData.AddHeroPartsClientResult _heroPart;
		
		protected   lanvetor.rambo.gameData.CollectContractRewardResult_optionalResource _optionalResource;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
