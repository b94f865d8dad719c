/*
 * Tracks a battle record of four optional fields: a nullable report id, a cell id string, and
 * nested carrier and clan-member data objects. The constructor fills only the fields present on
 * the source object and leaves the rest null. Dispatch pops the top path key. If no keys are left,
 * it replaces the field, building a fresh nested object for carrier or clanMember, and raises that
 * field's event. If keys remain, it passes the rest of the path to the nested object, or throws
 * for the two plain fields.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData {
	
	
	public class BattleData : global::elravan.clientapi.IDispatcher {
		
		public BattleData(object value) {
			if (global::haxe.root.Reflect.hasField(value, "battleReportId")) {
				this._battleReportId = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "battleReportId", 868125447, true))) );
			}
			
			if (global::haxe.root.Reflect.hasField(value, "carrier")) {
				// The nested object is built from the raw carrier field, so its contents depend on
				// ClanCarrierBattleData's constructor.
				this._carrier = new global::lanvetor.rambo.gameData.ClanCarrierBattleData(global::haxe.lang.Runtime.getField(value, "carrier", 1287874040, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "cellId")) {
				this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "clanMember")) {
				this._clanMember = new global::lanvetor.rambo.gameData.ClanMemberBattleData(global::haxe.lang.Runtime.getField(value, "clanMember", 507855568, true));
			}
			
		}
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanMemberBattleData> clanMemberChanged;
		
		public event global::System.Action<string> cellIdChanged;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanCarrierBattleData> carrierChanged;
		
		public event global::System.Action<global::System.Nullable<int>> battleReportIdChanged;
		
		public global::lanvetor.rambo.gameData.ClanMemberBattleData clanMember {
			get {
				return this._get_clanMember();
			}
		}
		
		
		public string cellId {
			get {
				return this._get_cellId();
			}
		}
		
		
		public global::lanvetor.rambo.gameData.ClanCarrierBattleData carrier {
			get {
				return this._get_carrier();
			}
		}
		
		
		public global::System.Nullable<int> battleReportId {
			get {
				return this._get_battleReportId();
			}
		}
		
		
		protected global::System.Nullable<int> _battleReportId;
		
		protected global::System.Nullable<int> _get_battleReportId() {
			return this._battleReportId;
		}
		
		
		protected global::lanvetor.rambo.gameData.ClanCarrierBattleData _carrier;
		
		protected global::lanvetor.rambo.gameData.ClanCarrierBattleData _get_carrier() {
			return this._carrier;
		}
		
		
		protected string _cellId;
		
		protected string _get_cellId() {
			return this._cellId;
		}
		
		
		protected global::lanvetor.rambo.gameData.ClanMemberBattleData _clanMember;
		
		protected global::lanvetor.rambo.gameData.ClanMemberBattleData _get_clanMember() {
			return this._clanMember;
		}
		
		
		/// <summary>
		/// The path must hold at least one key, since Stack.Pop throws on an empty stack. Returns
		/// true only when the key names one of the four fields.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string @__hx___localDispatchKey = ((string) (path.Pop()) );
			bool __hx__childPathAvailable = ((path.Count) > 0);
			switch (@__hx___localDispatchKey) {
				case "battleReportId":
				{
					if (!__hx__childPathAvailable) {
						// A null value clears the id rather than going through Runtime.toInt.
						this._battleReportId = ( (value == null) ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						if (( this.battleReportIdChanged != default(global::System.Action<global::System.Nullable<int>>) )) {
							this.battleReportIdChanged(this._battleReportId);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: battleReportId");
					}
					
					break;
				}
				
				case "carrier":
				{
					if (!__hx__childPathAvailable) {
						// A whole replacement builds a new ClanCarrierBattleData, so a reference
						// taken earlier from carrier no longer receives later nested updates.
						// carrierChanged hands out the new instance.
						this._carrier = ( (value == null) ? null : new global::lanvetor.rambo.gameData.ClanCarrierBattleData(value) );
						if (( this.carrierChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ClanCarrierBattleData>) )) {
							this.carrierChanged(this._carrier);
						}
						
					}
					 else {
						// Example: with "carrier" on top and one key below it, the pop leaves
						// Count at 1, so the remaining key and value go to the existing carrier's
						// Dispatch. This path requires carrier to have been set earlier.
						this.carrier.Dispatch(path, value);
					}
					
					break;
				}
				
				case "cellId":
				{
					if (!__hx__childPathAvailable) {
						// A null value clears cellId; other values are converted with
						// Runtime.toString.
						this._cellId = ( (value == null) ? null : global::haxe.lang.Runtime.toString(value) );
						if (( this.cellIdChanged != default(global::System.Action<string>) )) {
							this.cellIdChanged(this._cellId);
						}
						
					}
					 else {
						// cellId is a leaf, so keys below it on the path throw.
						throw new global::System.Exception("Invalid change dispatch: cellId");
					}
					
					break;
				}
				
				case "clanMember":
				{
					if (!__hx__childPathAvailable) {
						// Replaced the same way as carrier: null clears it, and anything else
						// builds a new ClanMemberBattleData.
						this._clanMember = ( (value == null) ? null : new global::lanvetor.rambo.gameData.ClanMemberBattleData(value) );
						if (( this.clanMemberChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ClanMemberBattleData>) )) {
							this.clanMemberChanged(this._clanMember);
						}
						
					}
					 else {
						// Forwarded like carrier, so clanMember must already be set for a deeper
						// path.
						this.clanMember.Dispatch(path, value);
					}
					
					break;
				}
				
				default:
				{
					// An unknown key is pushed back so the caller gets path unchanged with false.
					path.Push(@__hx___localDispatchKey);
					return false;
				}
				
			}
			
			return true;
		}
		
		
	}
}
