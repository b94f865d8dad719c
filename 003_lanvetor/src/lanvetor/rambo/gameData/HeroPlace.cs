/*
 * Extends MapItem with a hero id and an optional owner id. The constructor lets MapItem read its
 * fields first and then reads these two. Dispatch gives MapItem the first try at each change, and
 * handles heroId or ownerId only when the base declines.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class HeroPlace : MapItem, elravan.clientapi.IDispatcher {
		
		
		public HeroPlace(object value) : base(value){
			unchecked {
				{
					// heroId is required and truncated to int by the cast; ownerId below is read
					// only when present and otherwise stays null.
					this._heroId = ((int) (global::haxe.lang.Runtime.getField_f(value, "heroId", 138734197, true)) );
					if (haxe.root.Reflect.hasField(value, "ownerId")) {
						this._ownerId = haxe.lang.Runtime.toString(((object) (global::haxe.lang.Runtime.getField(value, "ownerId", 896764654, true)) ));
					}
					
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
		
		protected string _ownerId;
		
		public event System.Action<string> ownerIdChanged;
		
		public string ownerId {
			get {
				return this._get_ownerId();
			}
		}
		
		
		protected string _get_ownerId() {
			return this._ownerId;
		}
		
		
		/// <summary>
		/// Chained dispatch: MapItem's keys take priority, and only the keys MapItem does not
		/// handle reach the switch below.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				// The Pop below expects the stack as it was before the base call; the default
				// branches in this document leave it that way when they return false.
				if (base.Dispatch(path, value)) {
					return true;
				}
				
				string key = path.Pop();
				bool final = path.Count == 0;
				switch (key){
					case "heroId":
					{
						if (final) {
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
					
					
					case "ownerId":
					{
						if (final) {
							// A null value clears ownerId; any other value is converted with
							// Runtime.toString.
							this._ownerId = ((value == null) ? default(string) : haxe.lang.Runtime.toString(value));
							if (this.ownerIdChanged != null) {
								this.ownerIdChanged(this._ownerId);
							}
							
						}
						else {
							throw new global::System.Exception("Invalid change dispatch: ownerId");
						}
						
						break;
					}
					
					
					default:
					{
						// Pushes the key back so the caller sees the path untouched alongside the
						// false result.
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
