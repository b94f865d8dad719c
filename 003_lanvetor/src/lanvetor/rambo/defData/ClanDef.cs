/*
 * Turns one loosely typed configuration object into a typed view of clan settings. The constructor
 * reads each source field by name through the haxe Runtime helpers. Scalar numbers come from
 * getField_f as doubles and are truncated where the field is an int. Arrays are copied element by
 * element into typed C# arrays. Nested objects either become Dictionary<string,int> maps or are
 * passed to the ClanDef_descriptions_element, ClanDef_powerPlaces_element and ClanDef_war
 * constructors. Nothing in this class writes a field after construction, and every public property
 * reads through a matching protected _get_ method.
 */
using haxe.root;
using haxe.lang;
using System.Collections.Generic;
namespace lanvetor.rambo.defData{
	/// <summary>
	/// No field here is guarded by Reflect.hasField, so every one is read unconditionally, unlike
	/// hint2 and sprite in ClanDef_descriptions_element.
	/// </summary>
	public class ClanDef : object{
		#region Block  

		protected int[] _backColors;
		protected string[] _backs;
		/// <summary>
		/// Keys are the field names of the nested source object, and values are whole numbers.
		/// </summary>
		protected Dictionary<string,int> _carrierCreationCost;
		protected int[] _carrierRating;
		protected double _clanDonateCooldown;
		protected int[] _clanDonateLimitResetCost;
		protected int _clanRejoinCooldown;
		protected Dictionary<string,int> _creationCost;
		protected ClanDef_descriptions_element[] _descriptions;
		protected double _donateLogsMaxPeriod;
		protected int[] _factorySpeedUpCounts;
		protected double _factoryTickTimeout;
		protected int[] _frontColors;
		protected string[] _fronts;
		protected int _maxIncomingRequests;
		protected int _maxLevelRestriction;
		protected int _maxMembers;
		protected int _maxRatingRestriction;
		protected Dictionary<string,int> _maxRoles;
		protected ClanDef_powerPlaces_element[] _powerPlaces;
		/// <summary>
		/// Unlike the other arrays, elements are kept as doubles, so fractional coefficients
		/// survive.
		/// </summary>
		protected double[] _resourceCoef;
		protected double _speedupLogsMaxPeriod;
		protected ClanDef_war _war;
		/// <summary>
		/// Fields are filled in alphabetical order of their source names. No step reads a field set
		/// by an earlier one, so the steps can be reordered freely. If any step throws, the
		/// constructor aborts and no ClanDef is produced.
		/// </summary>
		public ClanDef(object value){
			unchecked {
				// The raw field is cast to the haxe Array so that its length and __get can be
				// used. A null field makes the length read throw NullReferenceException.
				Array __temp_a93567 = ((Array) (Runtime.getField(value, "backColors", 84978487, true)) );
				int __temp_len93568 = __temp_a93567.length;
				int[] __temp_get93569 = new int[__temp_len93568];
				// The post-decrement tests the old length and then indexes with the new one, so
				// the array is filled from the last slot down to 0 and keeps the source order. For
				// length 3 it writes indices 2, 1 and 0, then stops when the test sees 0. An empty
				// source skips the loop and leaves a zero-length array, not null.
				while (( __temp_len93568-- ) > 0) {
					__temp_get93569[__temp_len93568] = ((int) (Runtime.toInt(__temp_a93567.__get(__temp_len93568))) );
				}
				this._backColors = __temp_get93569;
			}
			unchecked {
				// This uses the same reverse fill as backColors, but converts each element with
				// Runtime.toString.
				Array __temp_a93570 = ((Array) (Runtime.getField(value, "backs", 766380140, true)) );
				int __temp_len93571 = __temp_a93570.length;
				string[] __temp_get93572 = new string[__temp_len93571];
				while (( __temp_len93571-- ) > 0) {
					__temp_get93572[__temp_len93571] = ((string) (Runtime.toString(__temp_a93570.__get(__temp_len93571))) );
				}
				this._backs = __temp_get93572;
			}
			unchecked {
				// A nested object becomes a map by listing its field names with Reflect.fields and
				// reading each value back by name.
				object value1 = Runtime.getField(value, "carrierCreationCost", 699937828, true);
				Dictionary<string,int> __temp_get93573 = new Dictionary<string,int>();
				int __temp_i15664 = 0;
				Array __temp_array15665 = ((Array) (Reflect.fields(value1)) );
				while (( __temp_i15664 < __temp_array15665.length )) {
					string __temp_key15666 = ((string) (Runtime.toString(__temp_array15665.__get(__temp_i15664))) );
					__temp_i15664++;
					// Dictionary.Add throws ArgumentException on a repeated key, so each name may
					// appear only once. Values pass through Runtime.toInt.
					__temp_get93573.Add(__temp_key15666, ((int) (Runtime.toInt(Reflect.field(value1, __temp_key15666))) ));
				}
				this._carrierCreationCost = __temp_get93573;
			}
			unchecked {
				Array __temp_a93574 = ((Array) (Runtime.getField(value, "carrierRating", 1908856885, true)) );
				int __temp_len93575 = __temp_a93574.length;
				int[] __temp_get93576 = new int[__temp_len93575];
				while (( __temp_len93575-- ) > 0) {
					__temp_get93576[__temp_len93575] = ((int) (Runtime.toInt(__temp_a93574.__get(__temp_len93575))) );
				}
				this._carrierRating = __temp_get93576;
			}
			// The double from getField_f is stored as is, with no truncation.
			this._clanDonateCooldown = Runtime.getField_f(value, "clanDonateCooldown", 272189104, true);
			unchecked {
				Array __temp_a93577 = ((Array) (Runtime.getField(value, "clanDonateLimitResetCost", 1753273798, true)) );
				int __temp_len93578 = __temp_a93577.length;
				int[] __temp_get93579 = new int[__temp_len93578];
				while (( __temp_len93578-- ) > 0) {
					__temp_get93579[__temp_len93578] = ((int) (Runtime.toInt(__temp_a93577.__get(__temp_len93578))) );
				}
				this._clanDonateLimitResetCost = __temp_get93579;
			}
			// The cast to int drops any fractional part toward zero: 3.7 becomes 3 and -3.7
			// becomes -3.
			this._clanRejoinCooldown = ((int) (Runtime.getField_f(value, "clanRejoinCooldown", 681877598, true)) );
			unchecked {
				// This is built the same way as carrierCreationCost, with one int entry per field
				// of the nested object.
				object value2 = Runtime.getField(value, "creationCost", 2019913228, true);
				Dictionary<string,int> __temp_get93580 = new Dictionary<string,int>();
				int __temp_i15667 = 0;
				Array __temp_array15668 = ((Array) (Reflect.fields(value2)) );
				while (( __temp_i15667 < __temp_array15668.length )) {
					string __temp_key15669 = ((string) (Runtime.toString(__temp_array15668.__get(__temp_i15667))) );
					__temp_i15667++;
					__temp_get93580.Add(__temp_key15669, ((int) (Runtime.toInt(Reflect.field(value2, __temp_key15669))) ));
				}
				this._creationCost = __temp_get93580;
			}
			unchecked {
				// Each raw element is passed whole to the ClanDef_descriptions_element
				// constructor, which does its own field reads. The same reverse fill keeps the
				// source order.
				Array __temp_a93581 = ((Array) (Runtime.getField(value, "descriptions", 1514853367, true)) );
				int __temp_len93582 = __temp_a93581.length;
				ClanDef_descriptions_element[] __temp_get93583 = new ClanDef_descriptions_element[__temp_len93582];
				while (( __temp_len93582-- ) > 0) {
					__temp_get93583[__temp_len93582] = new ClanDef_descriptions_element(((object) (__temp_a93581.__get(__temp_len93582)) ));
				}
				this._descriptions = __temp_get93583;
			}
			this._donateLogsMaxPeriod = Runtime.getField_f(value, "donateLogsMaxPeriod", 2137698919, true);
			unchecked {
				Array __temp_a93584 = ((Array) (Runtime.getField(value, "factorySpeedUpCounts", 265466108, true)) );
				int __temp_len93585 = __temp_a93584.length;
				int[] __temp_get93586 = new int[__temp_len93585];
				while (( __temp_len93585-- ) > 0) {
					__temp_get93586[__temp_len93585] = ((int) (Runtime.toInt(__temp_a93584.__get(__temp_len93585))) );
				}
				this._factorySpeedUpCounts = __temp_get93586;
			}
			this._factoryTickTimeout = Runtime.getField_f(value, "factoryTickTimeout", 1366413338, true);
			unchecked {
				Array __temp_a93587 = ((Array) (Runtime.getField(value, "frontColors", 1459009337, true)) );
				int __temp_len93588 = __temp_a93587.length;
				int[] __temp_get93589 = new int[__temp_len93588];
				while (( __temp_len93588-- ) > 0) {
					__temp_get93589[__temp_len93588] = ((int) (Runtime.toInt(__temp_a93587.__get(__temp_len93588))) );
				}
				this._frontColors = __temp_get93589;
			}
			unchecked {
				Array __temp_a93590 = ((Array) (Runtime.getField(value, "fronts", 902265770, true)) );
				int __temp_len93591 = __temp_a93590.length;
				string[] __temp_get93592 = new string[__temp_len93591];
				while (( __temp_len93591-- ) > 0) {
					__temp_get93592[__temp_len93591] = ((string) (Runtime.toString(__temp_a93590.__get(__temp_len93591))) );
				}
				this._fronts = __temp_get93592;
			}
			// These four int limits use the same truncating cast as clanRejoinCooldown.
			this._maxIncomingRequests = ((int) (Runtime.getField_f(value, "maxIncomingRequests", 996034574, true)) );
			this._maxLevelRestriction = ((int) (Runtime.getField_f(value, "maxLevelRestriction", 125929388, true)) );
			this._maxMembers = ((int) (Runtime.getField_f(value, "maxMembers", 76850837, true)) );
			this._maxRatingRestriction = ((int) (Runtime.getField_f(value, "maxRatingRestriction", 1953741739, true)) );
			unchecked {
				// This is built like carrierCreationCost: one int per field name of the nested
				// maxRoles object.
				object value3 = Runtime.getField(value, "maxRoles", 394030841, true);
				Dictionary<string,int> __temp_get93593 = new Dictionary<string,int>();
				int __temp_i15670 = 0;
				Array __temp_array15671 = ((Array) (Reflect.fields(value3)) );
				while (( __temp_i15670 < __temp_array15671.length )) {
					string __temp_key15672 = ((string) (Runtime.toString(__temp_array15671.__get(__temp_i15670))) );
					__temp_i15670++;
					__temp_get93593.Add(__temp_key15672, ((int) (Runtime.toInt(Reflect.field(value3, __temp_key15672))) ));
				}
				this._maxRoles = __temp_get93593;
			}
			unchecked {
				// Each raw element goes to the ClanDef_powerPlaces_element constructor, with the
				// source order kept.
				Array __temp_a93594 = ((Array) (Runtime.getField(value, "powerPlaces", 1367559089, true)) );
				int __temp_len93595 = __temp_a93594.length;
				ClanDef_powerPlaces_element[] __temp_get93596 = new ClanDef_powerPlaces_element[__temp_len93595];
				while (( __temp_len93595-- ) > 0) {
					__temp_get93596[__temp_len93595] = new ClanDef_powerPlaces_element(((object) (__temp_a93594.__get(__temp_len93595)) ));
				}
				this._powerPlaces = __temp_get93596;
			}
			unchecked {
				Array __temp_a93597 = ((Array) (Runtime.getField(value, "resourceCoef", 153598459, true)) );
				int __temp_len93598 = __temp_a93597.length;
				double[] __temp_get93599 = new double[__temp_len93598];
				while (( __temp_len93598-- ) > 0) {
					__temp_get93599[__temp_len93598] = ((double) (Runtime.toDouble(__temp_a93597.__get(__temp_len93598))) );
				}
				this._resourceCoef = __temp_get93599;
			}
			this._speedupLogsMaxPeriod = Runtime.getField_f(value, "speedupLogsMaxPeriod", 818057812, true);
			// The war sub-object is not turned into a map here. The whole raw value goes to
			// ClanDef_war, which builds its own arrays and stage map.
			this._war = new ClanDef_war(((object) (Runtime.getField(value, "war", 5939496, true)) ));
		}
		#endregion
		/// <summary>
		/// Each public property only forwards to its protected _get_ method. Those getters are not
		/// virtual, so a subclass cannot change what these properties return.
		/// </summary>
		public ClanDef_war war {
			get { 
				return this._get_war();
			}
		}
		public double speedupLogsMaxPeriod {
			get { 
				return this._get_speedupLogsMaxPeriod();
			}
		}
		/// <summary>
		/// This returns the stored array itself, not a copy, so writing into it changes this
		/// definition for every other reader.
		/// </summary>
		public double[] resourceCoef {
			get { 
				return this._get_resourceCoef();
			}
		}
		public ClanDef_powerPlaces_element[] powerPlaces {
			get { 
				return this._get_powerPlaces();
			}
		}
		/// <summary>
		/// This returns the live dictionary, so entries added or removed through it are seen by all
		/// holders of this ClanDef.
		/// </summary>
		public Dictionary<string, int> maxRoles {
			get { 
				return this._get_maxRoles();
			}
		}
		public int maxRatingRestriction {
			get { 
				return this._get_maxRatingRestriction();
			}
		}
		public int maxMembers {
			get { 
				return this._get_maxMembers();
			}
		}
		public int maxLevelRestriction {
			get { 
				return this._get_maxLevelRestriction();
			}
		}
		public int maxIncomingRequests {
			get { 
				return this._get_maxIncomingRequests();
			}
		}
		public string[] fronts {
			get { 
				return this._get_fronts();
			}
		}
		public int[] frontColors {
			get { 
				return this._get_frontColors();
			}
		}
		public double factoryTickTimeout {
			get { 
				return this._get_factoryTickTimeout();
			}
		}
		public int[] factorySpeedUpCounts {
			get { 
				return this._get_factorySpeedUpCounts();
			}
		}
		public double donateLogsMaxPeriod {
			get { 
				return this._get_donateLogsMaxPeriod();
			}
		}
		public ClanDef_descriptions_element[] descriptions {
			get { 
				return this._get_descriptions();
			}
		}
		public Dictionary<string, int> creationCost {
			get { 
				return this._get_creationCost();
			}
		}
		public int clanRejoinCooldown {
			get { 
				return this._get_clanRejoinCooldown();
			}
		}
		public int[] clanDonateLimitResetCost {
			get { 
				return this._get_clanDonateLimitResetCost();
			}
		}
		public double clanDonateCooldown {
			get { 
				return this._get_clanDonateCooldown();
			}
		}
		public int[] carrierRating {
			get { 
				return this._get_carrierRating();
			}
		}
		public Dictionary<string, int> carrierCreationCost {
			get { 
				return this._get_carrierCreationCost();
			}
		}
		public string[] backs {
			get { 
				return this._get_backs();
			}
		}
		public int[] backColors {
			get { 
				return this._get_backColors();
			}
		}
		/// <summary>
		/// Each getter returns the field exactly as the constructor left it.
		/// </summary>
		protected int[] _get_backColors(){
			return this._backColors;
		}
		protected string[] _get_backs(){
			return this._backs;
		}
		protected Dictionary<string,int> _get_carrierCreationCost(){
			return this._carrierCreationCost;
		}
		protected int[] _get_carrierRating(){
			return this._carrierRating;
		}
		protected double _get_clanDonateCooldown(){
			return this._clanDonateCooldown;
		}
		protected int[] _get_clanDonateLimitResetCost(){
			return this._clanDonateLimitResetCost;
		}
		protected int _get_clanRejoinCooldown(){
			return this._clanRejoinCooldown;
		}
		protected Dictionary<string,int> _get_creationCost(){
			return this._creationCost;
		}
		protected ClanDef_descriptions_element[] _get_descriptions(){
			return this._descriptions;
		}
		protected double _get_donateLogsMaxPeriod(){
			return this._donateLogsMaxPeriod;
		}
		protected int[] _get_factorySpeedUpCounts(){
			return this._factorySpeedUpCounts;
		}
		protected double _get_factoryTickTimeout(){
			return this._factoryTickTimeout;
		}
		protected int[] _get_frontColors(){
			return this._frontColors;
		}
		protected string[] _get_fronts(){
			return this._fronts;
		}
		protected int _get_maxIncomingRequests(){
			return this._maxIncomingRequests;
		}
		protected int _get_maxLevelRestriction(){
			return this._maxLevelRestriction;
		}
		protected int _get_maxMembers(){
			return this._maxMembers;
		}
		protected int _get_maxRatingRestriction(){
			return this._maxRatingRestriction;
		}
		protected Dictionary<string,int> _get_maxRoles(){
			return this._maxRoles;
		}
		protected ClanDef_powerPlaces_element[] _get_powerPlaces(){
			return this._powerPlaces;
		}
		protected double[] _get_resourceCoef(){
			return this._resourceCoef;
		}
		protected double _get_speedupLogsMaxPeriod(){
			return this._speedupLogsMaxPeriod;
		}
		protected ClanDef_war _get_war(){
			return this._war;
		}
		
	}
	
}
