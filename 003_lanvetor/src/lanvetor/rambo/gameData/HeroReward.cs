/*
 * Holds a hero reward: a required defId and an optional HeroBoostData boost built from the nested
 * source object. Dispatch either replaces one of the two fields and raises its event, or forwards
 * a longer path under boost into the existing boost object.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class HeroReward : elravan.clientapi.IDispatcher {
		
		
		public HeroReward(object value) {
			unchecked {
				{
					if (haxe.root.Reflect.hasField(value, "boost")) {
						// The boost is built by HeroBoostData's own constructor from the raw
						// sub-object; it stays null when the source has no boost.
						this._boost = new lanvetor.rambo.defData.HeroBoostData(global::haxe.lang.Runtime.getField(value, "boost", 922232611, true));
					}
					
					this._defId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true)) ));
				}
				
			}
		}
		
		
		protected lanvetor.rambo.defData.HeroBoostData _boost;
		
		public event System.Action<lanvetor.rambo.defData.HeroBoostData> boostChanged;
		
		public lanvetor.rambo.defData.HeroBoostData boost {
			get {
				return this._get_boost();
			}
		}
		
		
		protected lanvetor.rambo.defData.HeroBoostData _get_boost() {
			return this._boost;
		}
		
		protected string _defId;
		
		public event System.Action<string> defIdChanged;
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		protected string _get_defId() {
			return this._defId;
		}
		
		
		/// <summary>
		/// Example: a stack with "boost" on top and one key below pops "boost", sees one key left,
		/// and hands the stack to boost.Dispatch. A stack holding only "defId" replaces defId and
		/// raises defIdChanged.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool final = path.Count == 0;
				switch (key){
					case "boost":
					{
						if (final) {
							// A whole-value change creates a new HeroBoostData and raises
							// boostChanged; a null value clears boost.
							this._boost = ((value == null) ? default(lanvetor.rambo.defData.HeroBoostData) : new lanvetor.rambo.defData.HeroBoostData(value));
							if (this.boostChanged != null) {
								this.boostChanged(this._boost);
							}
							
						}
						else {
							// A forwarded change updates the existing boost in place and does not
							// raise boostChanged; the nested boolean result is not used.
							this.boost.Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "defId":
					{
						if (final) {
							this._defId = haxe.lang.Runtime.toString(value);
							if (this.defIdChanged != null) {
								this.defIdChanged(this._defId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: defId");
						}
						
						break;
					}
					
					
					default:
					{
						// Restores the popped key so an unhandled path reaches the caller
						// unchanged.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
		private static global::System.Collections.Generic.Dictionary<string, int> __hx_string_cache;
		
	}
}
