/*
 * Holds invite state read from a dynamic object: claimed reward ids as ints, inviter names as
 * strings, and a users map kept as a DispatchingDictionary of string keys to int values. All three
 * keys are required. The users map is built from a cached key converter and value converter plus
 * the raw object. Dispatch replaces whole fields and raises their Changed events, and passes
 * deeper paths under users into that dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.gameData;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	public class InvitesData : elravan.clientapi.IDispatcher {
		public InvitesData(object value) {
			unchecked 
			{
				// Each claimed reward entry is converted with Runtime.toInt. An empty source array
				// gives a zero-length int array.
				global::haxe.root.Array rewardArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "claimedRewards", 1689637001, true)) );
				int[] rewardList = new int[rewardArray.length];
				for (int i = rewardList.Length - 1; i >= 0; i--) {
					rewardList[i] = global::haxe.lang.Runtime.toInt(rewardArray.__get(i));
				}
				
				this._claimedRewards = rewardList;
				global::haxe.root.Array inviterArray = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "inviters", 1142102474, true)) );
				string[] inviterList = new string[inviterArray.length];
				// Uses j rather than i but the same back-to-front fill, so inviters keep their
				// source order.
				for (int j = inviterList.Length - 1; j >= 0; j--) {
					inviterList[j] = global::haxe.lang.Runtime.toString(inviterArray.__get(j));
				}
				
				this._inviters = inviterList;
				// Shared converters are created once and cached in their static __hx_current
				// fields, so every InvitesData reuses the same pair.
				global::lanvetor.rambo.gameData.InvitesData_new_692__Fun_0 userKeys = global::lanvetor.rambo.gameData.InvitesData_new_692__Fun_0.__hx_current;
				if (userKeys == null) {
					userKeys = new global::lanvetor.rambo.gameData.InvitesData_new_692__Fun_0();
					global::lanvetor.rambo.gameData.InvitesData_new_692__Fun_0.__hx_current = userKeys;
				}
				
				global::lanvetor.rambo.gameData.InvitesData_new_692__Fun userValues = global::lanvetor.rambo.gameData.InvitesData_new_692__Fun.__hx_current;
				if (userValues == null) {
					userValues = new global::lanvetor.rambo.gameData.InvitesData_new_692__Fun();
					global::lanvetor.rambo.gameData.InvitesData_new_692__Fun.__hx_current = userValues;
				}
				
				// Unlike InboxReward's maps, the value type here is a plain int, not int?.
				this._users = new elravan.clientapi.DispatchingDictionary<string, int, int>(new global::System.Func<string, string>(userKeys.Delegate), new global::System.Func<object, int>(userValues.Delegate), global::haxe.lang.Runtime.getField(value, "users", 707948488, true));
			}
			
		}
		
		
		public event global::System.Action<int[]> claimedRewardsChanged;
		
		
		public event global::System.Action<string[]> invitersChanged;
		
		
		/// <summary>
		/// Fires only when users is replaced as a whole. Changes passed into the dictionary through
		/// Dispatch do not raise it.
		/// </summary>
		public event global::System.Action<elravan.clientapi.DispatchingDictionary<string, int, int>> usersChanged;
		
		
		public int[] claimedRewards {
			get {
				return this._get_claimedRewards();
			}
		}
		
		
		public string[] inviters {
			get {
				return this._get_inviters();
			}
		}
		
		
		public elravan.clientapi.DispatchingDictionary<string, int, int> users {
			get {
				return this._get_users();
			}
		}
		
		
		protected int[] _claimedRewards;
		
		
		protected string[] _inviters;
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, int> _users;
		
		
		protected int[] _get_claimedRewards() {
			return this._claimedRewards;
		}
		
		
		protected string[] _get_inviters() {
			return this._inviters;
		}
		
		
		protected elravan.clientapi.DispatchingDictionary<string, int, int> _get_users() {
			return this._users;
		}
		
		
		/// <summary>
		/// Follows the shared path protocol. isLast is true when segments remain, which happens
		/// only for users, where the remainder goes to the dictionary.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			{
				string fieldName = path.Pop();
				bool isLast = path.Count > 0;
				switch (fieldName) {
					case "claimedRewards":
					{
						if (!isLast) {
							// claimedRewards and inviters have no null branch, so value must be an
							// array when either is replaced.
							global::haxe.root.Array rewardArray = ((global::haxe.root.Array) (value) );
							int[] v = new int[rewardArray.length];
							for (int i = v.Length - 1; i >= 0; i--) {
								v[i] = global::haxe.lang.Runtime.toInt(rewardArray.__get(i));
							}
							
							this._claimedRewards = v;
							if (this.claimedRewardsChanged != null) {
								this.claimedRewardsChanged(this._claimedRewards);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: claimedRewards");
						}
						
						break;
					}
					
					
					case "inviters":
					{
						if (!isLast) {
							global::haxe.root.Array inviterArray = ((global::haxe.root.Array) (value) );
							string[] v1 = new string[inviterArray.length];
							for (int i = v1.Length - 1; i >= 0; i--) {
								v1[i] = global::haxe.lang.Runtime.toString(inviterArray.__get(i));
							}
							
							this._inviters = v1;
							if (this.invitersChanged != null) {
								this.invitersChanged(this._inviters);
							}
							
							
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: inviters");
						}
						
						break;
					}
					
					
					case "users":
					{
						if (!isLast) {
							// The Dispatch-side converters are separate cached singletons from the
							// constructor's, but they are stored and reused the same way.
							global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun_0 userKeys = global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun_0.__hx_current;
							if (userKeys == null) {
								userKeys = new global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun_0();
								global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun_0.__hx_current = userKeys;
							}
							
							global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun userValues = global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun.__hx_current;
							if (userValues == null) {
								userValues = new global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun();
								global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun.__hx_current = userValues;
							}
							
							// The raw value is passed to the new dictionary with no null check
							// before the event fires, and the old dictionary object is dropped.
							this._users = new elravan.clientapi.DispatchingDictionary<string, int, int>(new global::System.Func<string, string>(userKeys.Delegate), new global::System.Func<object, int>(userValues.Delegate), value);
							if (this.usersChanged != null) {
								this.usersChanged(this._users);
							}
							
							
						}
						 else {
							// Passes the rest of the path to the existing users dictionary, whose
							// result is not returned from here.
							this.users.Dispatch(path, value);
						}
						
						break;
					}
					
					
					default:
					{
						// Pushing the name back leaves path exactly as received, which is how
						// false tells the caller nothing was consumed.
						path.Push(fieldName);
						return false;
					}
					
				}
				
			}
			
			return true;
		}
		
	}
}
