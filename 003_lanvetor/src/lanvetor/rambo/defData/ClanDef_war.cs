/*
 * Builds clan war settings from a raw war object, such as the one ClanDef passes.
 * attackDisabledTime stays a double, and the four int settings are truncated from getField_f.
 * carrierWarPoints and warPointsMultiplier become arrays of CarrierWarPointsPerHealth and
 * WarPointsMultiplierDef built from each raw element. stages becomes a map from each field name of
 * the stages object to a ClanDef_war_stages_value, and winPoints is copied as ints. Properties
 * forward to protected getters that return the stored values.
 */
using haxe.root;
using haxe.lang;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	public class ClanDef_war : object{
		#region Block  

		protected double _attackDisabledTime;
		protected CarrierWarPointsPerHealth[] _carrierWarPoints;
		protected int _clanWarAttackTimeout;
		protected int _findEnemyDuration;
		protected int _invitationExpireDuration;
		protected int _minMembersCount;
		protected Dictionary<string,ClanDef_war_stages_value> _stages;
		protected WarPointsMultiplierDef[] _warPointsMultiplier;
		protected int[] _winPoints;
		public ClanDef_war(object value){
			// This value keeps its fraction, while clanWarAttackTimeout, findEnemyDuration,
			// invitationExpireDuration and minMembersCount below drop theirs through the int cast.
			this._attackDisabledTime = Runtime.getField_f(value, "attackDisabledTime", 860846993, true);
			unchecked {
				Array __temp_a93600 = ((Array) (Runtime.getField(value, "carrierWarPoints", 952463443, true)) );
				int __temp_len93601 = __temp_a93600.length;
				CarrierWarPointsPerHealth[] __temp_get93602 = new CarrierWarPointsPerHealth[__temp_len93601];
				// The fill runs from the last index down to 0, so carrierWarPoints[0] is built
				// from the first raw element. An empty source gives a zero-length array.
				while (( __temp_len93601-- ) > 0) {
					__temp_get93602[__temp_len93601] = new CarrierWarPointsPerHealth(((object) (__temp_a93600.__get(__temp_len93601)) ));
				}
				this._carrierWarPoints = __temp_get93602;
			}
			this._clanWarAttackTimeout = ((int) (Runtime.getField_f(value, "clanWarAttackTimeout", 810399079, true)) );
			this._findEnemyDuration = ((int) (Runtime.getField_f(value, "findEnemyDuration", 1454142915, true)) );
			this._invitationExpireDuration = ((int) (Runtime.getField_f(value, "invitationExpireDuration", 1704622668, true)) );
			this._minMembersCount = ((int) (Runtime.getField_f(value, "minMembersCount", 1836369384, true)) );
			unchecked {
				// Each field of the stages object becomes one entry keyed by its name: a field
				// named x yields stages["x"], built from that field's value. Add throws
				// ArgumentException if a name repeats.
				object value1 = Runtime.getField(value, "stages", 99744757, true);
				Dictionary<string,ClanDef_war_stages_value> __temp_get93603 = new Dictionary<string,ClanDef_war_stages_value>();
				int __temp_i15673 = 0;
				Array __temp_array15674 = ((Array) (Reflect.fields(value1)) );
				while (( __temp_i15673 < __temp_array15674.length )) {
					string __temp_key15675 = ((string) (Runtime.toString(__temp_array15674.__get(__temp_i15673))) );
					__temp_i15673++;
					// The raw stage object is passed whole, and ClanDef_war_stages_value reads
					// attacks and duration from it.
					__temp_get93603.Add(__temp_key15675, new ClanDef_war_stages_value(((object) (Reflect.field(value1, __temp_key15675)) )));
				}
				this._stages = __temp_get93603;
			}
			unchecked {
				Array __temp_a93604 = ((Array) (Runtime.getField(value, "warPointsMultiplier", 1911256268, true)) );
				int __temp_len93605 = __temp_a93604.length;
				WarPointsMultiplierDef[] __temp_get93606 = new WarPointsMultiplierDef[__temp_len93605];
				while (( __temp_len93605-- ) > 0) {
					__temp_get93606[__temp_len93605] = new WarPointsMultiplierDef(((object) (__temp_a93604.__get(__temp_len93605)) ));
				}
				this._warPointsMultiplier = __temp_get93606;
			}
			unchecked {
				// Elements are converted with Runtime.toInt, in the same order as the source.
				Array __temp_a93607 = ((Array) (Runtime.getField(value, "winPoints", 233057119, true)) );
				int __temp_len93608 = __temp_a93607.length;
				int[] __temp_get93609 = new int[__temp_len93608];
				while (( __temp_len93608-- ) > 0) {
					__temp_get93609[__temp_len93608] = ((int) (Runtime.toInt(__temp_a93607.__get(__temp_len93608))) );
				}
				this._winPoints = __temp_get93609;
			}
		}
		#endregion
		public int[] winPoints {
			get { 
				return this._get_winPoints();
			}
		}
		public WarPointsMultiplierDef[] warPointsMultiplier {
			get { 
				return this._get_warPointsMultiplier();
			}
		}
		/// <summary>
		/// This returns the live dictionary, not a copy, so changes through it alter this war
		/// definition.
		/// </summary>
		public Dictionary<string, ClanDef_war_stages_value> stages {
			get { 
				return this._get_stages();
			}
		}
		public int minMembersCount {
			get { 
				return this._get_minMembersCount();
			}
		}
		public int invitationExpireDuration {
			get { 
				return this._get_invitationExpireDuration();
			}
		}
		public int findEnemyDuration {
			get { 
				return this._get_findEnemyDuration();
			}
		}
		public int clanWarAttackTimeout {
			get { 
				return this._get_clanWarAttackTimeout();
			}
		}
		public CarrierWarPointsPerHealth[] carrierWarPoints {
			get { 
				return this._get_carrierWarPoints();
			}
		}
		public double attackDisabledTime {
			get { 
				return this._get_attackDisabledTime();
			}
		}
		protected double _get_attackDisabledTime(){
			return this._attackDisabledTime;
		}
		protected CarrierWarPointsPerHealth[] _get_carrierWarPoints(){
			return this._carrierWarPoints;
		}
		protected int _get_clanWarAttackTimeout(){
			return this._clanWarAttackTimeout;
		}
		protected int _get_findEnemyDuration(){
			return this._findEnemyDuration;
		}
		protected int _get_invitationExpireDuration(){
			return this._invitationExpireDuration;
		}
		protected int _get_minMembersCount(){
			return this._minMembersCount;
		}
		protected Dictionary<string,ClanDef_war_stages_value> _get_stages(){
			return this._stages;
		}
		protected WarPointsMultiplierDef[] _get_warPointsMultiplier(){
			return this._warPointsMultiplier;
		}
		protected int[] _get_winPoints(){
			return this._winPoints;
		}
		
	}
	
}
