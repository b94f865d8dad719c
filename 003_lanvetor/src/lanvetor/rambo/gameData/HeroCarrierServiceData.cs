/*
 * Holds a hero id, an item id and a place time read from a loosely typed object, and applies later
 * single-field changes through Dispatch, which raises the matching Changed event. All three fields
 * are required and non-nullable, so no change can clear them.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class HeroCarrierServiceData : elravan.clientapi.IDispatcher {
		
		
		public HeroCarrierServiceData(object value) {
			unchecked {
				{
					// All three reads skip hasField, so the source must carry every field; heroId
					// and itemId arrive as doubles and are truncated by the cast, e.g. 7.0 becomes
					// 7.
					this._heroId = ((int) (global::haxe.lang.Runtime.getField_f(value, "heroId", 138734197, true)) );
					this._itemId = ((int) (global::haxe.lang.Runtime.getField_f(value, "itemId", 151629774, true)) );
					// placeTime keeps the double from getField_f with no conversion.
					this._placeTime = global::haxe.lang.Runtime.getField_f(value, "placeTime", 556489844, true);
				}
				
			}
		}
		
		
		protected int _heroId;
		
		public event System.Action<int> heroIdChanged;
		
		public int heroId {
			get {
				return this._get_heroId();
			}
		}
		
		
		protected int _get_heroId() {
			return this._heroId;
		}
		
		protected int _itemId;
		
		public event System.Action<int> itemIdChanged;
		
		public int itemId {
			get {
				return this._get_itemId();
			}
		}
		
		
		protected int _get_itemId() {
			return this._itemId;
		}
		
		protected double _placeTime;
		
		public event System.Action<double> placeTimeChanged;
		
		public double placeTime {
			get {
				return this._get_placeTime();
			}
		}
		
		
		protected double _get_placeTime() {
			return this._placeTime;
		}
		
		
		/// <summary>
		/// Accepts only single-key paths naming one of the three fields. A longer path throws, and
		/// an unknown key is pushed back while false is returned.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool final = path.Count == 0;
				switch (key){
					case "heroId":
					{
						if (final) {
							// No null branch: every value goes through Runtime.toInt before being
							// stored and sent to heroIdChanged.
							this._heroId = global::haxe.lang.Runtime.toInt(value);
							if (this.heroIdChanged != null) {
								this.heroIdChanged(this._heroId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: heroId");
						}
						
						break;
					}
					
					
					case "itemId":
					{
						if (final) {
							this._itemId = global::haxe.lang.Runtime.toInt(value);
							if (this.itemIdChanged != null) {
								this.itemIdChanged(this._itemId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: itemId");
						}
						
						break;
					}
					
					
					case "placeTime":
					{
						if (final) {
							this._placeTime = global::haxe.lang.Runtime.toDouble(value);
							if (this.placeTimeChanged != null) {
								this.placeTimeChanged(this._placeTime);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: placeTime");
						}
						
						break;
					}
					
					
					default:
					{
						// The key goes back on the stack so the caller can try the same path
						// elsewhere.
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
