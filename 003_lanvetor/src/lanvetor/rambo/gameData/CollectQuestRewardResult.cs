/*
 * Holds three optional reward parts: a chest string, a hero part and a resource. Each is read from
 * the raw object only when the field exists, so any of them may stay null. Dispatch takes the top
 * name off the path. A one-name path replaces that part, keeping null as null, and fires its
 * Changed event. A longer path goes to the hero part or resource child, while chest is a plain
 * string and throws.
 */
namespace lanvetor.rambo.gameData {
	public class CollectQuestRewardResult : elravan.clientapi.IDispatcher {
		public    CollectQuestRewardResult(object value) {
			if (haxe.root.Reflect.hasField(value, "chest")) {
				// chest is converted with Runtime.toString; when the field is missing it stays
				// null.
				this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "heroPart")) {
				this._heroPart = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "resource")) {
				this._resource = new global::lanvetor.rambo.gameData.CollectQuestRewardResult_resource(global::haxe.lang.Runtime.getField(value, "resource", 312499406, true));
			}
			
		}
		
		
		public   event global::System.Action<lanvetor.rambo.gameData.CollectQuestRewardResult_resource> resourceChanged;
		
		public   event global::System.Action<lanvetor.rambo.gameData.AddHeroPartsClientResult> heroPartChanged;
		
		public   event global::System.Action<string> chestChanged;
		
		public    lanvetor.rambo.gameData.CollectQuestRewardResult_resource resource {
			get {
				return this._get_resource();
			}
		}
		
		
		public    lanvetor.rambo.gameData.AddHeroPartsClientResult heroPart {
			get {
				return this._get_heroPart();
			}
		}
		
		
		public    string chest {
			get {
				return this._get_chest();
			}
		}
		
		
		protected   string _get_chest() {
			return this._chest;
		}
		
		
		protected   lanvetor.rambo.gameData.AddHeroPartsClientResult _get_heroPart() {
			return this._heroPart;
		}
		
		
		protected   lanvetor.rambo.gameData.CollectQuestRewardResult_resource _get_resource() {
			return this._resource;
		}
		
		
		/// <summary>
		/// Returns true once the top name matched, even when a forwarded child ignored the rest.
		/// Returns false with the name restored when nothing matched.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string current = path.Pop();
			bool nested = path.Count > 0;
			switch (current) {
				case "chest":
				{
					if (! nested) {
						// null is kept as null rather than passed to toString, so clearing the
						// chest raises chestChanged with null.
						this._chest = ((value == null) ? null : global::haxe.lang.Runtime.toString(value) );
						if (this.chestChanged != null) {
							this.chestChanged(this._chest);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: chest");
					}
					
					break;
				}
				
				
				case "heroPart":
				{
					if (! nested) {
						// A null value clears heroPart, and the handlers then receive null.
						this._heroPart = ((global::lanvetor.rambo.gameData.AddHeroPartsClientResult) (((object) (value) == null) ? ((object) (((global::lanvetor.rambo.gameData.AddHeroPartsClientResult) (null)))) : ((object) (new global::lanvetor.rambo.gameData.AddHeroPartsClientResult(((object) (value) ))) )) );
						if (this.heroPartChanged != null) {
							this.heroPartChanged(this._heroPart);
						}
						
					}
					else {
						// Requires heroPart to be non-null; the child's result is ignored.
						this.heroPart.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "resource":
				{
					if (! nested) {
						// A non-null value is rebuilt into a new
						// CollectQuestRewardResult_resource, which replaces the old child and its
						// handlers.
						this._resource = ((global::lanvetor.rambo.gameData.CollectQuestRewardResult_resource) (((object) (value) == null) ? ((object) (((global::lanvetor.rambo.gameData.CollectQuestRewardResult_resource) (null)))) : ((object) (new global::lanvetor.rambo.gameData.CollectQuestRewardResult_resource(((object) (value) ))) )) );
						if (this.resourceChanged != null) {
							this.resourceChanged(this._resource);
						}
						
					}
					else {
						// Requires resource to be set; a null resource makes this call throw
						// NullReferenceException.
						this.resource.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Undo the pop so the caller's stack is as it was.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   string _chest;
		
		protected   lanvetor.rambo.gameData.AddHeroPartsClientResult _heroPart;
		
		protected   lanvetor.rambo.gameData.CollectQuestRewardResult_resource _resource;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
