/*
 * Holds the clan returned by a clan creation together with the spendReal flag, both read from the
 * payload with no presence check. Dispatch routes a change by its top key. A full clan value
 * builds a new ClanData and raises clanChanged, and a longer path goes to the existing clan's own
 * Dispatch. spendReal accepts only a final segment.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;
using lanvetor.rambo.clanData;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Created clan plus the spendReal flag; both fields are required when constructed.
	/// </summary>
	public class CreateClanServiceData_result : global::elravan.clientapi.IDispatcher{
		public CreateClanServiceData_result(object value){
			this._clan = new global::lanvetor.rambo.clanData.ClanData(global::haxe.lang.Runtime.getField(value, "clan", 1103259606, true));
			// toBool converts the raw spendReal field, so the stored flag is a plain bool with no
			// absent state.
			this._spendReal = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "spendReal", 1984962012, true));
		}
		
		public event global::System.Action<bool> spendRealChanged;
		
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanData> clanChanged;
		
		protected global::lanvetor.rambo.clanData.ClanData _clan;
		
		protected bool _spendReal;
		
		public bool spendReal{
			get{
				return this._get_spendReal();
			}
		}
		
		
		public global::lanvetor.rambo.clanData.ClanData clan{
			get{
				return this._get_clan();
			}
		}
		
		
		protected global::lanvetor.rambo.clanData.ClanData _get_clan(){
			return this._clan;
		}
		
		
		protected bool _get_spendReal(){
			return this._spendReal;
		}
		
		
		/// <summary>
		/// Returns true once a known key is handled; a nested clan path returns true whatever
		/// ClanData.Dispatch returns.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "clan":
				{
					if (isLast){
						// Unlike the optional fields elsewhere there is no null check, so a null
						// value goes straight into the ClanData constructor.
						this._clan = new global::lanvetor.rambo.clanData.ClanData(value);
						if (((global::System.Action<global::lanvetor.rambo.clanData.ClanData>) (this.clanChanged) != null)){
							((global::System.Action<global::lanvetor.rambo.clanData.ClanData>) (this.clanChanged) )( this._clan );
						}
						
					}
					else{
						// Forwards the rest of the path to the current clan object.
						this.clan.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "spendReal":
				{
					if (isLast){
						// The new flag is stored before spendRealChanged fires, so handlers that
						// read spendReal see the updated value.
						this._spendReal = global::haxe.lang.Runtime.toBool(value);
						if (((global::System.Action<bool>) (this.spendRealChanged) != null)){
							((global::System.Action<bool>) (this.spendRealChanged) )( this._spendReal );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: spendReal");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					// Returning false after restoring the key lets the caller tell an unhandled
					// key apart from one this object applied.
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
