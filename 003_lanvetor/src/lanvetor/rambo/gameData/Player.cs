/*
 * Holds nine nullable scalar fields and a resources dictionary, built from a dynamic object and
 * kept current by path-addressed changes through Dispatch. The constructor copies each scalar only
 * when the source has it, so absent values read as null. It reads resources unconditionally and
 * wraps it in a DispatchingDictionary with string keys and int values. Dispatch pops the first
 * field name. On a leaf it replaces the field and raises the matching Changed event. On a deeper
 * path it throws for scalars and forwards into resources. An unknown name is pushed back and false
 * is returned.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData {
	public class Player : global::elravan.clientapi.IDispatcher {
		public Player(object value) {
			unchecked {
				// Each scalar is guarded by Reflect.hasField, so a partial source object leaves
				// the missing fields null instead of failing.
				if (global::haxe.root.Reflect.hasField(value, "clanDonateExp")) {
									this._clanDonateExp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "clanDonateExp", ((int) (868347832) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "energy")) {
									this._energy = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "energy", ((int) (2067310792) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "exp")) {
									this._exp = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", ((int) (5049501) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "isAdmin")) {
									// The Runtime.toBool result is wrapped in Nullable<bool>, so
									// null can still mean the flag was never supplied.
									this._isAdmin = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isAdmin", ((int) (953176133) ), true))) );
				}
				if (global::haxe.root.Reflect.hasField(value, "isNameDefined")) {
									this._isNameDefined = ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNameDefined", ((int) (351792372) ), true))) );
				}
				if (global::haxe.root.Reflect.hasField(value, "name")) {
									this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", ((int) (1224700491) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "npcRating")) {
									this._npcRating = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "npcRating", ((int) (783851742) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "rating")) {
									this._rating = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rating", ((int) (998913053) ), true));
				}
				if (global::haxe.root.Reflect.hasField(value, "region")) {
									this._region = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "region", ((int) (9224436) ), true));
				}
				// _gthis is simply this under another name; assigning through it sets this
				// object's own _resources.
				global::lanvetor.rambo.gameData.Player _gthis = this;
				// The key converter comes from Player_new_692__Fun_0, which returns each key
				// unchanged. Its instance is cached in the static __hx_current on first use and
				// reused by Players built afterwards.
				Player_new_692__Fun_0 k__hx_run_source_arg_0;
				if (Player_new_692__Fun_0.__hx_current != null) {
					k__hx_run_source_arg_0 = Player_new_692__Fun_0.__hx_current;
				}
				else {
					k__hx_run_source_arg_0 = new Player_new_692__Fun_0();
					global::lanvetor.rambo.gameData.Player_new_692__Fun_0.__hx_current = k__hx_run_source_arg_0;
				}
				// The value converter, bound as Func<object, int>, comes from Player_new_692__Fun
				// and is cached in the same way.
				Player_new_692__Fun v__hx_run_source_arg_0;
				if (Player_new_692__Fun.__hx_current != null) {
					v__hx_run_source_arg_0 = Player_new_692__Fun.__hx_current;
				}
				else {
					v__hx_run_source_arg_0 = new Player_new_692__Fun();
					global::lanvetor.rambo.gameData.Player_new_692__Fun.__hx_current = v__hx_run_source_arg_0;
				}
				// resources is read without the Reflect.hasField guard used for the scalars. The
				// dictionary receives both converters and the raw field value.
				_gthis._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new Func<string, string>(k__hx_run_source_arg_0.Delegate), new Func<object, int>(v__hx_run_source_arg_0.Delegate), global::haxe.lang.Runtime.getField(value, "resources", ((int) (967890917) ), true));
			}
		}
		
		/// <summary>
		/// Nullable backing fields: null means the source never supplied the value or a later
		/// change cleared it.
		/// </summary>
		protected global::System.Nullable<int> _clanDonateExp;
		protected global::System.Nullable<int> _energy;
		protected global::System.Nullable<int> _exp;
		protected global::System.Nullable<bool> _isAdmin;
		protected global::System.Nullable<bool> _isNameDefined;
		protected string _name;
		protected global::System.Nullable<int> _npcRating;
		protected global::System.Nullable<int> _rating;
		protected string _region;
		/// <summary>
		/// Replaced as a whole on a leaf resources change. Changes deeper in the path go to this
		/// same instance instead.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resources;
		/// <summary>
		/// Each public property reads through a protected _get_ method that returns its backing
		/// field.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resources {
			get {
				return this._get_resources();
			}
		}
		
		public string region {
			get {
				return this._get_region();
			}
		}
		
		public global::System.Nullable<int> rating {
			get {
				return this._get_rating();
			}
		}
		
		public global::System.Nullable<int> npcRating {
			get {
				return this._get_npcRating();
			}
		}
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		public global::System.Nullable<bool> isNameDefined {
			get {
				return this._get_isNameDefined();
			}
		}
		
		public global::System.Nullable<bool> isAdmin {
			get {
				return this._get_isAdmin();
			}
		}
		
		public global::System.Nullable<int> exp {
			get {
				return this._get_exp();
			}
		}
		
		public global::System.Nullable<int> energy {
			get {
				return this._get_energy();
			}
		}
		
		public global::System.Nullable<int> clanDonateExp {
			get {
				return this._get_clanDonateExp();
			}
		}
		
		
		/// <summary>
		/// Events fire only from Dispatch, each after its field has been updated, so handlers read
		/// the new value. Construction raises none.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		public event global::System.Action<string> regionChanged;
		
		public event global::System.Action<global::System.Nullable<int>> ratingChanged;
		
		public event global::System.Action<global::System.Nullable<int>> npcRatingChanged;
		
		public event global::System.Action<string> nameChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> isNameDefinedChanged;
		
		public event global::System.Action<global::System.Nullable<bool>> isAdminChanged;
		
		public event global::System.Action<global::System.Nullable<int>> expChanged;
		
		public event global::System.Action<global::System.Nullable<int>> energyChanged;
		
		public event global::System.Action<global::System.Nullable<int>> clanDonateExpChanged;
		
		protected global::System.Nullable<int> _get_clanDonateExp() {
			return this._clanDonateExp;
		}
		
		
		protected global::System.Nullable<int> _get_energy() {
			return this._energy;
		}
		
		
		protected global::System.Nullable<int> _get_exp() {
			return this._exp;
		}
		
		
		protected global::System.Nullable<bool> _get_isAdmin() {
			return this._isAdmin;
		}
		
		
		protected global::System.Nullable<bool> _get_isNameDefined() {
			return this._isNameDefined;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected global::System.Nullable<int> _get_npcRating() {
			return this._npcRating;
		}
		
		
		protected global::System.Nullable<int> _get_rating() {
			return this._rating;
		}
		
		
		protected string _get_region() {
			return this._region;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resources() {
			return this._resources;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// The top of the stack names a field of Player. The rest of the stack, if any,
			// addresses something inside that field.
			string _hx_local_0 = path.Pop();
			// True when at least one more name remains; this decides between replacing the field
			// and descending into it.
			bool _hx_local_1 = path.Count > 0;
			switch (_hx_local_0) {
				case "clanDonateExp":{
					if ( ! (_hx_local_1) ) {
						// A null value clears the field; any other value goes through
						// Runtime.toInt.
						this._clanDonateExp = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g = this._clanDonateExp;
						// The handler is copied to a local before the null test, so the delegate
						// invoked is the one that was checked.
						global::System.Action<global::System.Nullable<int>> _this = this.clanDonateExpChanged;
						if ( ( _this!= null ) ) {
							_this(_g);
						}
					}
					else {
						// Scalars have no inner fields, so a path reaching deeper throws rather
						// than being ignored.
						throw new global::System.Exception("Invalid change dispatch: clanDonateExp");
					}
					break;
				}
				
				
				case "energy":{
					if ( ! (_hx_local_1) ) {
						this._energy = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g1 = this._energy;
						global::System.Action<global::System.Nullable<int>> _this1 = this.energyChanged;
						if ( ( _this1!= null ) ) {
							_this1(_g1);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: energy");
					}
					break;
				}
				
				
				case "exp":{
					if ( ! (_hx_local_1) ) {
						// All scalar fields share this shape. Adding a field means adding a
						// guarded read in the constructor, a backing field, a property, an event
						// and a case here.
						this._exp = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g2 = this._exp;
						global::System.Action<global::System.Nullable<int>> _this2 = this.expChanged;
						if ( ( _this2!= null ) ) {
							_this2(_g2);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: exp");
					}
					break;
				}
				
				
				case "isAdmin":{
					if ( ! (_hx_local_1) ) {
						// Null stays null; other values go through Runtime.toBool, so
						// isAdminChanged handlers see true, false or null.
						this._isAdmin = ( (value == null) ? ((global::System.Nullable<bool>) (null) ) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ) );
						global::System.Nullable<bool> _g3 = this._isAdmin;
						global::System.Action<global::System.Nullable<bool>> _this3 = this.isAdminChanged;
						if ( ( _this3!= null ) ) {
							_this3(_g3);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isAdmin");
					}
					break;
				}
				
				
				case "isNameDefined":{
					if ( ! (_hx_local_1) ) {
						this._isNameDefined = ( (value == null) ? ((global::System.Nullable<bool>) (null) ) : ((global::System.Nullable<bool>) (global::haxe.lang.Runtime.toBool(value)) ) );
						global::System.Nullable<bool> _g4 = this._isNameDefined;
						global::System.Action<global::System.Nullable<bool>> _this4 = this.isNameDefinedChanged;
						if ( ( _this4!= null ) ) {
							_this4(_g4);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isNameDefined");
					}
					break;
				}
				
				
				case "name":{
					if ( ! (_hx_local_1) ) {
						// For strings, a null value is kept as null rather than passed to
						// Runtime.toString.
						this._name = ( (value == null) ? ((string) (null) ) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
						string _g5 = this._name;
						global::System.Action<string> _this5 = this.nameChanged;
						if ( ( _this5!= null ) ) {
							_this5(_g5);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: name");
					}
					break;
				}
				
				
				case "npcRating":{
					if ( ! (_hx_local_1) ) {
						this._npcRating = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g6 = this._npcRating;
						global::System.Action<global::System.Nullable<int>> _this6 = this.npcRatingChanged;
						if ( ( _this6!= null ) ) {
							_this6(_g6);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: npcRating");
					}
					break;
				}
				
				
				case "rating":{
					if ( ! (_hx_local_1) ) {
						// rating and npcRating are separate fields with separate events; a change
						// to one never raises the other's event.
						this._rating = ( (value == null) ? ((global::System.Nullable<int>) (null) ) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ) );
						global::System.Nullable<int> _g7 = this._rating;
						global::System.Action<global::System.Nullable<int>> _this7 = this.ratingChanged;
						if ( ( _this7!= null ) ) {
							_this7(_g7);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: rating");
					}
					break;
				}
				
				
				case "region":{
					if ( ! (_hx_local_1) ) {
						this._region = ( (value == null) ? ((string) (null) ) : ((string) (global::haxe.lang.Runtime.toString(value)) ) );
						string _g8 = this._region;
						global::System.Action<string> _this8 = this.regionChanged;
						if ( ( _this8!= null ) ) {
							_this8(_g8);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: region");
					}
					break;
				}
				
				
				case "resources":{
					if ( ! (_hx_local_1) ) {
						// A leaf change to resources builds a fresh DispatchingDictionary from the
						// new value. References to the previous dictionary then no longer follow
						// Player.
						global::lanvetor.rambo.gameData.Player _gthis = this;
						// This path takes its converters from Player_Dispatch_692__Fun_0, which
						// returns keys unchanged, and from Player_Dispatch_692__Fun. Both are
						// cached in their static __hx_current fields on first use.
						Player_Dispatch_692__Fun_0 k__hx_run_dispatch_arg_0;
						if (Player_Dispatch_692__Fun_0.__hx_current != null) {
							k__hx_run_dispatch_arg_0 = Player_Dispatch_692__Fun_0.__hx_current;
						}
						else {
							k__hx_run_dispatch_arg_0 = new Player_Dispatch_692__Fun_0();
							global::lanvetor.rambo.gameData.Player_Dispatch_692__Fun_0.__hx_current = k__hx_run_dispatch_arg_0;
						}
						Player_Dispatch_692__Fun v__hx_run_dispatch_arg_0;
						if (Player_Dispatch_692__Fun.__hx_current != null) {
							v__hx_run_dispatch_arg_0 = Player_Dispatch_692__Fun.__hx_current;
						}
						else {
							v__hx_run_dispatch_arg_0 = new Player_Dispatch_692__Fun();
							global::lanvetor.rambo.gameData.Player_Dispatch_692__Fun.__hx_current = v__hx_run_dispatch_arg_0;
						}
						// The raw value goes to the dictionary constructor together with both
						// converters.
						_gthis._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new Func<string, string>(k__hx_run_dispatch_arg_0.Delegate), new Func<object, int>(v__hx_run_dispatch_arg_0.Delegate), value);
						// The event receives the new dictionary instance, read back from the field
						// after the assignment.
						global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _g9 = this._resources;
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> _this9 = this.resourcesChanged;
						if ( ( _this9!= null ) ) {
							_this9(_g9);
						}
					}
					else {
						// A deeper path is passed on, with its remaining names, to the current
						// resources dictionary. resourcesChanged is not raised for such inner
						// changes.
						this.resources.Dispatch(path, value);
					}
					break;
				}
				
				
				default:{
					// Pushing the name back restores the stack, so a caller that gets false can
					// offer the same path elsewhere.
					path.Push(_hx_local_0);
					return false;
				}
				
			}
			
			// True is returned after any handled case, including a forwarded one, whatever the
			// forwarded Dispatch returned.
			return true;
		}
		
	}
}
