/*
 * Holds a reason string and a resources map with string keys and int values, read from a dynamic
 * object and then kept current through Dispatch. Dispatch pops one field name each time. reason is
 * only replaced as a whole, while resources is either rebuilt from a new value or given the
 * remaining path to change itself. Each replacement raises the matching Changed event with the new
 * value.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class ChangeResourcesServiceData : global::elravan.clientapi.IDispatcher {
		
		/// <summary>
		/// reason comes from toString of the reason field. resources is built from the resources
		/// field with two shared delegates, and the string delegate returns keys unchanged.
		/// </summary>
		public ChangeResourcesServiceData(object value) {
			unchecked {
				this._reason = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "reason", 2090667972, true));
				this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ChangeResourcesServiceData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourcesChanged;
		
		public event global::System.Action<string> reasonChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> resources {
			get {
				return this._get_resources();
			}
		}
		
		
		public string reason {
			get {
				return this._get_reason();
			}
		}
		
		
		protected string _reason;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _resources;
		
		protected string _get_reason() {
			return this._reason;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_resources() {
			return this._resources;
		}
		
		
		/// <summary>
		/// The path must hold at least one name, because Pop throws on an empty Stack. Example: a
		/// stack with only "reason" and value "x" stores "x", raises reasonChanged("x") and returns
		/// true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool hasSubPath = ((int) (path.Count) ) > 0;
				switch (((string) (key) )) {
					case "reason":{
						if ((!hasSubPath)) {
							this._reason = global::haxe.lang.Runtime.toString(value);
							if ((this.reasonChanged != null)) {
								this.reasonChanged(this._reason);
							}
						}
						 else {
							// reason is a leaf, so a longer path is treated as an error.
							throw new global::System.Exception("Invalid change dispatch: reason");
						}
						break;
					}
					
					
					case "resources":{
						if ((!hasSubPath)) {
							// Rebuilding creates a new dictionary object, so holders of the
							// earlier resources reference keep the old one.
							this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(new global::System.Func<string, string>((global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.ChangeResourcesServiceData_Dispatch_692__Fun())).Delegate), value);
							if ((this.resourcesChanged != null)) {
								this.resourcesChanged(this._resources);
							}
						}
						 else {
							// Deeper changes go to the map itself; resourcesChanged stays silent
							// and the map's bool result is ignored.
							this.resources.Dispatch(path, value);
						}
						break;
					}
					
					
					default:{
						// Unmatched names are pushed back and false is returned, leaving the stack
						// as the caller passed it.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
	}
}
