/*
 * Models a contract reward made of three optional parts: hero boost consumables, a hero part and a
 * resource. Each part has its own type and is built only when the raw object has the field.
 * Dispatch follows the same scheme as the other reward results here. The top path name selects a
 * part, and a one-name path rebuilds that part (null clears it) and raises its Changed event. A
 * longer path is handed to the existing part's Dispatch. Unmatched names are pushed back and
 * reported with false.
 */
namespace lanvetor.rambo.gameData {
	public class ContractRewardResult : elravan.clientapi.IDispatcher {
		public    ContractRewardResult(object value) {
			// Each part is optional, so a missing field leaves it null, and a nested dispatch to
			// that part later fails on the null reference.
			if (haxe.root.Reflect.hasField(value, "heroBoostConsumables")) {
				this._heroBoostConsumables = new global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables(global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.ContractRewardResult_heroPart(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "resource")) {
				this._resource = new global::lanvetor.rambo.gameData.ContractRewardResult_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		
		public   event global::System.Action<lanvetor.rambo.gameData.ContractRewardResult_resource> resourceChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.ContractRewardResult_heroPart> heroPartChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables> heroBoostConsumablesChanged;
		
		public    lanvetor.rambo.gameData.ContractRewardResult_resource resource {
			get {
				return this._get_resource();
			}
		}
		
		
		public    lanvetor.rambo.gameData.ContractRewardResult_heroPart heroPart {
			get {
				return this._get_heroPart();
			}
		}
		
		
		public    lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables heroBoostConsumables {
			get {
				return this._get_heroBoostConsumables();
			}
		}
		
		
		protected   lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables _get_heroBoostConsumables() {
			return this._heroBoostConsumables;
		}
		
		
		protected   lanvetor.rambo.gameData.ContractRewardResult_heroPart _get_heroPart() {
			return this._heroPart;
		}
		
		
		protected   lanvetor.rambo.gameData.ContractRewardResult_resource _get_resource() {
			return this._resource;
		}
		
		
		/// <summary>
		/// Returns true once the top name matched, whether or not a forwarded child handled the
		/// rest of the path.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string current = path.Pop();
			bool nested = path.Count > 0;
			switch (current) {
				case "heroBoostConsumables":
				{
					if (! nested) {
						// The null check keeps a cleared part at null rather than building it from
						// null; a null value stores null and handlers receive null.
						this._heroBoostConsumables = ((lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables) (((object) (value) == null) ? ((object) (((lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables) (null)))) : ((object) (new global::lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables(((object) (value) ))) )) );
						if (this.heroBoostConsumablesChanged != null) {
							this.heroBoostConsumablesChanged(this._heroBoostConsumables);
						}
						
					}
					else {
						// Requires heroBoostConsumables to be non-null; the child's result is not
						// checked.
						this.heroBoostConsumables.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "heroPart":
				{
					if (! nested) {
						// Same null handling as above; a non-null value builds a fresh
						// ContractRewardResult_heroPart that replaces the old one.
						this._heroPart = ((lanvetor.rambo.gameData.ContractRewardResult_heroPart) (((object) (value) == null) ? ((object) (((lanvetor.rambo.gameData.ContractRewardResult_heroPart) (null)))) : ((object) (new global::lanvetor.rambo.gameData.ContractRewardResult_heroPart(((object) (value) ))) )) );
						if (this.heroPartChanged != null) {
							this.heroPartChanged(this._heroPart);
						}
						
					}
					else {
						// Forwards to the current heroPart, which must already exist.
						this.heroPart.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "resource":
				{
					if (! nested) {
						// Rebuilds the resource, or clears it on null, before notifying
						// resourceChanged handlers.
						this._resource = ((lanvetor.rambo.gameData.ContractRewardResult_resource) (((object) (value) == null) ? ((object) (((lanvetor.rambo.gameData.ContractRewardResult_resource) (null)))) : ((object) (new global::lanvetor.rambo.gameData.ContractRewardResult_resource(((object) (value) ))) )) );
						if (this.resourceChanged != null) {
							this.resourceChanged(this._resource);
						}
						
					}
					else {
						// Forwards the remaining names to the current resource, which must be
						// non-null.
						this.resource.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Put the name back so the caller's stack is unchanged on a false return.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Null until the constructor finds the field or Dispatch assigns a non-null value.
		/// </summary>
		protected   lanvetor.rambo.gameData.ContractRewardResult_heroBoostConsumables _heroBoostConsumables;
		
		protected   lanvetor.rambo.gameData.ContractRewardResult_heroPart _heroPart;
		
		protected   lanvetor.rambo.gameData.ContractRewardResult_resource _resource;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
