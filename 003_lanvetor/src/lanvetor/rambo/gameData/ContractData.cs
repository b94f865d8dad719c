/*
 * Holds a contract's type string, icon string and level info, all three read unconditionally from
 * the raw object at construction. Dispatch updates them from a path stack and fires the field's
 * Changed event after each leaf replacement. Only levelInfo accepts deeper paths, which it passes
 * to the current ContractLevelInfo. The two strings are leaves and throw on a nested path.
 */
namespace lanvetor.rambo.gameData {
	public class ContractData : elravan.clientapi.IDispatcher {
		public    ContractData(object value) {
			// None of these reads checks hasField first, so all three fields are expected in the
			// raw object.
			this._contractType = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "contractType", 1420160748, true))) );
			this._icon = ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "icon", 1169352569, true))) );
			this._levelInfo = ((lanvetor.rambo.gameData.ContractLevelInfo) (new global::lanvetor.rambo.gameData.ContractLevelInfo(global::haxe.lang.Runtime.getField(value, "levelInfo", 2072677394, true))) );
		}
		
		
		public   event global::System.Action<lanvetor.rambo.gameData.ContractLevelInfo> levelInfoChanged;
		
		public   event global::System.Action<string> iconChanged;
		
		public   event global::System.Action<string> contractTypeChanged;
		
		public    lanvetor.rambo.gameData.ContractLevelInfo levelInfo {
			get {
				return this._get_levelInfo();
			}
		}
		
		
		public    string icon {
			get {
				return this._get_icon();
			}
		}
		
		
		public    string contractType {
			get {
				return this._get_contractType();
			}
		}
		
		
		protected   string _get_contractType() {
			return this._contractType;
		}
		
		
		protected   string _get_icon() {
			return this._icon;
		}
		
		
		protected   lanvetor.rambo.gameData.ContractLevelInfo _get_levelInfo() {
			return this._levelInfo;
		}
		
		
		/// <summary>
		/// Returns true whenever the top name matched. An unknown name is pushed back and false is
		/// returned.
		/// </summary>
		public virtual   bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string current = path.Pop();
			bool nested = path.Count > 0;
			switch (current) {
				case "contractType":
				{
					if (! nested) {
						// value goes to Runtime.toString with no null check first.
						this._contractType = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.contractTypeChanged != null) {
							this.contractTypeChanged(this._contractType);
						}
						
					}
					else {
						// contractType is a leaf, so a longer path is rejected.
						throw new global::System.Exception("Invalid change dispatch: contractType");
					}
					
					break;
				}
				
				
				case "icon":
				{
					if (! nested) {
						// Replaces the icon string and then notifies iconChanged handlers.
						this._icon = ((string) (global::haxe.lang.Runtime.toString(value)) );
						if (this.iconChanged != null) {
							this.iconChanged(this._icon);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: icon");
					}
					
					break;
				}
				
				
				case "levelInfo":
				{
					if (! nested) {
						// No null check comes before the constructor, so levelInfo is rebuilt from
						// whatever value arrives; the new object replaces the old one and its
						// handlers.
						this._levelInfo = new global::lanvetor.rambo.gameData.ContractLevelInfo(value);
						if (this.levelInfoChanged != null) {
							this.levelInfoChanged(this._levelInfo);
						}
						
					}
					else {
						// The rest of the path goes to the current level info. Its result is
						// ignored, so this call still returns true.
						this.levelInfo.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Restore the name so an outer dispatcher sees the original stack.
					path.Push(current);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected   string _contractType;
		
		protected   string _icon;
		
		protected   lanvetor.rambo.gameData.ContractLevelInfo _levelInfo;
		
		private static global::System.Collections.Generic.Dictionary<string, int> fields;
	}
}
