/*
 * Holds the reward attached to an inbox message: optional chests and resources maps and an
 * optional list of hero rewards, all read from a dynamic Haxe object. The two maps are
 * DispatchingDictionary instances built from a key converter, a value converter and the raw
 * object. The converters are shared function singletons fetched or created on first use. Dispatch
 * either replaces a whole field and raises its Changed event, or passes a deeper path into the
 * chests or resources dictionary. InboxMessage creates this object and forwards paths that begin
 * with reward to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.gameData;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	public class InboxReward : elravan.clientapi.IDispatcher {
		/// <summary>
		/// Every key is optional: chests, heroes and resources stay null unless Reflect.hasField
		/// finds them, so an empty object yields a reward with all three null.
		/// </summary>
		public InboxReward(object value) {
			unchecked 
			{
				if (global::haxe.root.Reflect.hasField(value, "chests")) {
					// Fetches the shared key converter, creating and caching it the first time any
					// reward is built.
					global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_2 chestKeys = global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_2.__hx_current;
					if (chestKeys == null) {
						chestKeys = new global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_2();
						global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_2.__hx_current = chestKeys;
					}
					
					// The value converter is wrapped below as Func<object, int>, so each raw chest
					// entry becomes an int. The dictionary's third type argument is int? rather
					// than int.
					global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_1 chestValues = global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_1.__hx_current;
					if (chestValues == null) {
						chestValues = new global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_1();
						global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_1.__hx_current = chestValues;
					}
					
					// The dictionary receives the raw chests object and applies the two converters
					// to it itself.
					this._chests = new elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(chestKeys.Delegate), new global::System.Func<object, int>(chestValues.Delegate), global::haxe.lang.Runtime.getField(value, "chests", 974865042, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "heroes")) {
					global::haxe.root.Array heroArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true)) );
					// The array is sized from the Haxe array length before filling, so an empty
					// heroes list gives a zero-length array rather than null.
					global::lanvetor.rambo.gameData.HeroReward[] heroList = new global::lanvetor.rambo.gameData.HeroReward[heroArray.length];
					// Fills from the last index down, but each slot i takes element i, so the
					// order matches the source array.
					for (int i = heroList.Length - 1; i >= 0; i--) {
						heroList[i] = new global::lanvetor.rambo.gameData.HeroReward(heroArray.__get(i));
					}
					
					this._heroes = heroList;
				}
				
				// Resources are built exactly like chests, with their own pair of cached
				// converters.
				if (global::haxe.root.Reflect.hasField(value, "resources")) {
					global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_0 resourceKeys = global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_0.__hx_current;
					if (resourceKeys == null) {
						resourceKeys = new global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_0();
						global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_0.__hx_current = resourceKeys;
					}
					
					global::lanvetor.rambo.gameData.InboxReward_new_692__Fun resourceValues = global::lanvetor.rambo.gameData.InboxReward_new_692__Fun.__hx_current;
					if (resourceValues == null) {
						resourceValues = new global::lanvetor.rambo.gameData.InboxReward_new_692__Fun();
						global::lanvetor.rambo.gameData.InboxReward_new_692__Fun.__hx_current = resourceValues;
					}
					
					this._resources = new elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(resourceKeys.Delegate), new global::System.Func<object, int>(resourceValues.Delegate), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Raised only from Dispatch when the whole map or array is replaced. A change dispatched
		/// into a dictionary does not raise these events.
		/// </summary>
		public event global::System.Action<elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> chestsChanged;
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.HeroReward[]> heroesChanged;
		
		
		public event global::System.Action<elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		
		public elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> chests {
			get {
				return this._get_chests();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.HeroReward[] heroes {
			get {
				return this._get_heroes();
			}
		}
		
		
		public elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resources {
			get {
				return this._get_resources();
			}
		}
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _chests;
		
		
		protected global::lanvetor.rambo.gameData.HeroReward[] _heroes;
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resources;
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_chests() {
			return this._chests;
		}
		
		
		protected global::lanvetor.rambo.gameData.HeroReward[] _get_heroes() {
			return this._heroes;
		}
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resources() {
			return this._resources;
		}
		
		
		/// <summary>
		/// Same path protocol as InboxMessage.Dispatch: isLast is true when segments remain after
		/// the pop.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			{
				string fieldName = path.Pop();
				bool isLast = path.Count > 0;
				switch (fieldName) {
					case "chests":
					{
						if (!isLast) {
							// v stays null when value is null, so dispatching null clears chests,
							// and chestsChanged still fires with null.
							elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> v = null;
							if (value != null) {
								global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_2 chestKeys = global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_2.__hx_current;
								if (chestKeys == null) {
									chestKeys = new global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_2();
									global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_2.__hx_current = chestKeys;
								}
								
								global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_1 chestValues = global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_1.__hx_current;
								if (chestValues == null) {
									chestValues = new global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_1();
									global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_1.__hx_current = chestValues;
								}
								
								// Replacing chests builds a new dictionary object, so anything
								// holding the old one keeps a detached copy.
								v = new elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(chestKeys.Delegate), new global::System.Func<object, int>(chestValues.Delegate), value);
							}
							
							this._chests = v;
							if (this.chestsChanged != null) {
								this.chestsChanged(this._chests);
							}
							
							
						}
						 else {
							// A deeper path is handed to the current chests dictionary, which must
							// be non-null. Its result is ignored and true is returned.
							this.chests.Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "heroes":
					{
						if (!isLast) {
							// Null clears heroes. Otherwise each element becomes a new HeroReward,
							// with no reuse of the previous entries.
							global::lanvetor.rambo.gameData.HeroReward[] v1 = null;
							if (value != null) {
								global::haxe.root.Array heroArray = ((global::haxe.root.Array) (value) );
								global::lanvetor.rambo.gameData.HeroReward[] heroList = new global::lanvetor.rambo.gameData.HeroReward[heroArray.length];
								for (int i = heroList.Length - 1; i >= 0; i--) {
									heroList[i] = new global::lanvetor.rambo.gameData.HeroReward(heroArray.__get(i));
								}
								
								v1 = heroList;
							}
							
							this._heroes = v1;
							if (this.heroesChanged != null) {
								this.heroesChanged(this._heroes);
							}
							
							
						}
						 else {
							// Heroes are an array with no per-element dispatch, so any deeper path
							// throws.
							throw new global::System.Exception("Invalid change dispatch: heroes");
						}
						
						break;
					}
					
					
					case "resources":
					{
						if (!isLast) {
							elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> v2 = null;
							if (value != null) {
								global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_0 resourceKeys = global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_0.__hx_current;
								if (resourceKeys == null) {
									resourceKeys = new global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_0();
									global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_0.__hx_current = resourceKeys;
								}
								
								global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun resourceValues = global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun.__hx_current;
								if (resourceValues == null) {
									resourceValues = new global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun();
									global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun.__hx_current = resourceValues;
								}
								
								v2 = new elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(resourceKeys.Delegate), new global::System.Func<object, int>(resourceValues.Delegate), value);
							}
							
							this._resources = v2;
							if (this.resourcesChanged != null) {
								this.resourcesChanged(this._resources);
							}
							
							
						}
						 else {
							// Resources forward deeper paths just as chests do and also need the
							// dictionary to exist.
							this.resources.Dispatch(path, value);
						}
						
						break;
					}
					
					
					default:
					{
						// Restores the popped name so the caller sees path unchanged and can try
						// elsewhere.
						path.Push(fieldName);
						return false;
					}
					
				}
				
			}
			
			return true;
		}
		
	}
}
