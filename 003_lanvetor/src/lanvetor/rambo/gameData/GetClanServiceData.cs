/*
 * Holds the answer to a clan lookup: the clan id as text, the clan's data and a purpose object,
 * all read from the payload without presence checks. Dispatch pops the top key, and clanId takes
 * only a final segment. data and purpose are rebuilt whole and announced through their changed
 * events when the key is the final segment. For longer paths they are handed on to the existing
 * child's own Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;
using lanvetor.rambo.clanData;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Result of a clan lookup: clanId, clan data and purpose are all required in the payload.
	/// </summary>
	public class GetClanServiceData : global::elravan.clientapi.IDispatcher{
		public GetClanServiceData(object value){
			this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			// Nested objects are built by their own constructors from the sub-payloads, so later
			// changes below them reach those objects through Dispatch forwarding.
			this._data = new global::lanvetor.rambo.clanData.ClanData(global::haxe.lang.Runtime.getField(value, "data", 1113806378, true));
			this._purpose = new global::lanvetor.rambo.gameData.GetClanServiceData_purpose(global::haxe.lang.Runtime.getField(value, "purpose", 1731187102, true));
		}
		
		public event global::System.Action<global::lanvetor.rambo.gameData.GetClanServiceData_purpose> purposeChanged;
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanData> dataChanged;
		
		public event global::System.Action<string> clanIdChanged;
		
		protected string _clanId;
		
		protected global::lanvetor.rambo.clanData.ClanData _data;
		
		protected global::lanvetor.rambo.gameData.GetClanServiceData_purpose _purpose;
		
		public global::lanvetor.rambo.gameData.GetClanServiceData_purpose purpose{
			get{
				return this._get_purpose();
			}
		}
		
		
		public global::lanvetor.rambo.clanData.ClanData data{
			get{
				return this._get_data();
			}
		}
		
		
		public string clanId{
			get{
				return this._get_clanId();
			}
		}
		
		
		protected string _get_clanId(){
			return this._clanId;
		}
		
		
		protected global::lanvetor.rambo.clanData.ClanData _get_data(){
			return this._data;
		}
		
		
		protected global::lanvetor.rambo.gameData.GetClanServiceData_purpose _get_purpose(){
			return this._purpose;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			// isLast decides between replacing a field and forwarding. For a stack with "data" on
			// top of one more segment, Count is 1 after the pop, so data.Dispatch receives a stack
			// holding only that remaining segment.
			bool isLast = path.Count == 0;
			switch (key){
				case "clanId":
				{
					if (isLast){
						// clanId has no null branch; the value goes through toString whatever it
						// is.
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (((global::System.Action<string>) (this.clanIdChanged) != null)){
							((global::System.Action<string>) (this.clanIdChanged) )( this._clanId );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
					
					break;
				}
				
				
				case "data":
				{
					if (isLast){
						// data is rebuilt without a null check, so a null value goes straight to
						// the ClanData constructor.
						this._data = new global::lanvetor.rambo.clanData.ClanData(value);
						if (((global::System.Action<global::lanvetor.rambo.clanData.ClanData>) (this.dataChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.clanData.ClanData>) (this.dataChanged) )( this._data );
						}
						
					}
					else{
						// The child's return value is not used, so this object reports true for
						// any path that starts with data.
						this.data.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "purpose":
				{
					if (isLast){
						// purpose is replaced as a whole; like data, a nested path to it is
						// forwarded to its own dispatcher.
						this._purpose = new global::lanvetor.rambo.gameData.GetClanServiceData_purpose(value);
						if (((global::System.Action<global::lanvetor.rambo.gameData.GetClanServiceData_purpose>) (this.purposeChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.gameData.GetClanServiceData_purpose>) (this.purposeChanged) )( this._purpose );
						}
						
					}
					else{
						// Forwarding reaches the current purpose object, so a nested change keeps
						// the handlers attached to it, unlike a whole replacement.
						this.purpose.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
