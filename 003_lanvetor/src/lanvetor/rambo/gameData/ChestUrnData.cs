/*
 * Holds a contents map with string keys and int values plus an int urnIndex, read from a dynamic
 * object and updated afterwards by Dispatch. Dispatch pops one field name each time. urnIndex is
 * replaced only when it is the last name, while contents is either rebuilt from a new value or
 * passed the rest of the path. Each replacement raises the matching Changed event.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class ChestUrnData : global::elravan.clientapi.IDispatcher {
		
		public ChestUrnData(object value) {
			unchecked {
				// Both delegate objects are made on first use and stored in their static
				// __hx_current fields, so every later instance shares them.
				this._contents = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ChestUrnData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "contents", 790889754, true));
				this._urnIndex = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "urnIndex", 1965082081, true));
			}
		}
		
		
		public event global::System.Action<int> urnIndexChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> contentsChanged;
		
		public int urnIndex {
			get {
				return this._get_urnIndex();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> contents {
			get {
				return this._get_contents();
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _contents;
		
		protected int _urnIndex;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_contents() {
			return this._contents;
		}
		
		
		protected int _get_urnIndex() {
			return this._urnIndex;
		}
		
		
		/// <summary>
		/// Example: a stack with only "urnIndex" and value 2 sets _urnIndex to 2, fires
		/// urnIndexChanged(2) and returns true. An empty stack makes Pop throw.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool hasSubPath = ((int) (path.Count) ) > 0;
				switch (((string) (key) )) {
					case "contents":{
						if ((!hasSubPath)) {
							this._contents = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ChestUrnData_Dispatch_692__Fun())).Delegate), value);
							if ((this.contentsChanged != null)) {
								this.contentsChanged(this._contents);
							}
						}
						 else {
							// Nested updates are left to the map; contentsChanged does not fire
							// and the map's return value is dropped.
							this.contents.Dispatch(path, value);
						}
						break;
					}
					
					
					case "urnIndex":{
						if ((!hasSubPath)) {
							this._urnIndex = global::haxe.lang.Runtime.toInt(value);
							if ((this.urnIndexChanged != null)) {
								this.urnIndexChanged(this._urnIndex);
							}
						}
						 else {
							// urnIndex has no sub-fields, so any extra name on the path is an
							// error.
							throw new global::System.Exception("Invalid change dispatch: urnIndex");
						}
						break;
					}
					
					
					default:{
						// Pushing the key back keeps the stack intact for whoever tries next, and
						// false means the change was not handled.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
	}
}
