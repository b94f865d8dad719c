/*
 * Mirrors an airport's state: a count of completed contracts, a time value for the next contract
 * addition, a dictionary of contract slots keyed by integer, and an optional dictionary of integer
 * amounts keyed by string. The constructor and Dispatch both build the dictionaries as
 * DispatchingDictionary. Each is given a key conversion function and a value conversion function,
 * taken from small function classes that each keep one lazily created static instance in
 * __hx_current. Dispatch pops the top path key. If nothing is left below it, the field is replaced
 * and its event raised; if more keys remain, the rest of the path goes to that dictionary's own
 * Dispatch.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
namespace lanvetor.rambo.gameData {
	
	
	public class AirportData : global::elravan.clientapi.IDispatcher {
		
		public AirportData(object value) {
			// completedContractsCount, contractSlots and nextContractsAddTime are read without a
			// presence check. Only overheadResources is optional.
			this._completedContractsCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "completedContractsCount", 1504075481, true)) );
			// Each function object is created on first use and then reused by every later
			// AirportData, so all instances share the same delegate targets.
			if (( global::lanvetor.rambo.gameData.AirportData_new_692__Fun_2.__hx_current == null )) {
				global::lanvetor.rambo.gameData.AirportData_new_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.AirportData_new_692__Fun_2();
			}
			
			if (( global::lanvetor.rambo.gameData.AirportData_new_692__Fun_1.__hx_current == null )) {
				global::lanvetor.rambo.gameData.AirportData_new_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.AirportData_new_692__Fun_1();
			}
			
			// The key function is typed string to int, and the value function builds a
			// ContractSlotData from each raw entry. The raw contractSlots field is passed in for
			// the dictionary to load.
			this._contractSlots = new global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>(new global::System.Func<string, int>(global::lanvetor.rambo.gameData.AirportData_new_692__Fun_2.__hx_current.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.ContractSlotData>(global::lanvetor.rambo.gameData.AirportData_new_692__Fun_1.__hx_current.Delegate), global::haxe.lang.Runtime.getField(value, "contractSlots", 546050115, true));
			// Stored as a double, unlike the integer count above.
			this._nextContractsAddTime = global::haxe.lang.Runtime.getField_f(value, "nextContractsAddTime", 84701888, true);
			// Without this field, _overheadResources stays null, so readers of overheadResources
			// must allow for null.
			if (global::haxe.root.Reflect.hasField(value, "overheadResources")) {
				if (( global::lanvetor.rambo.gameData.AirportData_new_692__Fun_0.__hx_current == null )) {
					global::lanvetor.rambo.gameData.AirportData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.AirportData_new_692__Fun_0();
				}
				
				if (( global::lanvetor.rambo.gameData.AirportData_new_692__Fun.__hx_current == null )) {
					global::lanvetor.rambo.gameData.AirportData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.AirportData_new_692__Fun();
				}
				
				// Keys pass through unchanged as strings, and each raw value is converted to an
				// int by the value function.
				this._overheadResources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(global::lanvetor.rambo.gameData.AirportData_new_692__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(global::lanvetor.rambo.gameData.AirportData_new_692__Fun.__hx_current.Delegate), global::haxe.lang.Runtime.getField(value, "overheadResources", 603624657, true));
			}
			
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> overheadResourcesChanged;
		
		public event global::System.Action<double> nextContractsAddTimeChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>> contractSlotsChanged;
		
		public event global::System.Action<int> completedContractsCountChanged;
		
		/// <summary>
		/// Null when the source lacked overheadResources or a later dispatch cleared it.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> overheadResources {
			get {
				return this._get_overheadResources();
			}
		}
		
		
		public double nextContractsAddTime {
			get {
				return this._get_nextContractsAddTime();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> contractSlots {
			get {
				return this._get_contractSlots();
			}
		}
		
		
		public int completedContractsCount {
			get {
				return this._get_completedContractsCount();
			}
		}
		
		
		protected int _completedContractsCount;
		
		protected int _get_completedContractsCount() {
			return this._completedContractsCount;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _contractSlots;
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData> _get_contractSlots() {
			return this._contractSlots;
		}
		
		
		protected double _nextContractsAddTime;
		
		protected double _get_nextContractsAddTime() {
			return this._nextContractsAddTime;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _overheadResources;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_overheadResources() {
			return this._overheadResources;
		}
		
		
		/// <summary>
		/// Returns true when the popped key names one of the four fields. Otherwise it returns
		/// false with path restored.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string @__hx___localDispatchKey = ((string) (path.Pop()) );
			bool __hx__childPathAvailable = ((path.Count) > 0);
			switch (@__hx___localDispatchKey) {
				case "completedContractsCount":
				{
					if (!__hx__childPathAvailable) {
						// completedContractsCount and nextContractsAddTime are leaves, so extra
						// keys below them on the path throw.
						this._completedContractsCount = global::haxe.lang.Runtime.toInt(value);
						if (( this.completedContractsCountChanged != default(global::System.Action<int>) )) {
							this.completedContractsCountChanged(this._completedContractsCount);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: completedContractsCount");
					}
					
					break;
				}
				
				case "contractSlots":
				{
					if (!__hx__childPathAvailable) {
						// A whole replacement builds a new dictionary from value using the
						// Dispatch-side function objects. Their value function builds
						// ContractSlotData exactly as the constructor's does.
						if (( global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_2.__hx_current == null )) {
							global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_2();
						}
						
						if (( global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_1.__hx_current == null )) {
							global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_1();
						}
						
						// The old dictionary instance is dropped, not updated, so code that kept
						// an earlier contractSlots reference holds a detached object. The event
						// passes the new instance so subscribers can switch to it.
						this._contractSlots = new global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>(new global::System.Func<string, int>(global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_2.__hx_current.Delegate), new global::System.Func<object, global::lanvetor.rambo.gameData.ContractSlotData>(global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_1.__hx_current.Delegate), value);
						if (( this.contractSlotsChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ContractSlotData, global::lanvetor.rambo.gameData.ContractSlotData>>) )) {
							this.contractSlotsChanged(this._contractSlots);
						}
						
					}
					 else {
						// Example: with "contractSlots" on top and "4" below, the pop leaves Count
						// at 1. The stack now holding only "4" is passed, together with value, to
						// the slot dictionary's Dispatch. This method returns true whatever that
						// call returns.
						this.contractSlots.Dispatch(path, value);
					}
					
					break;
				}
				
				case "nextContractsAddTime":
				{
					if (!__hx__childPathAvailable) {
						this._nextContractsAddTime = global::haxe.lang.Runtime.toDouble(value);
						if (( this.nextContractsAddTimeChanged != default(global::System.Action<double>) )) {
							this.nextContractsAddTimeChanged(this._nextContractsAddTime);
						}
						
					}
					 else {
						throw new global::System.Exception("Invalid change dispatch: nextContractsAddTime");
					}
					
					break;
				}
				
				case "overheadResources":
				{
					if (!__hx__childPathAvailable) {
						// Unlike contractSlots, a null value here clears the dictionary, matching
						// the constructor's optional handling. The event is still raised, with
						// null.
						if (( value == null )) {
							this._overheadResources = null;
						}
						 else {
							if (( global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_0.__hx_current == null )) {
								global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_0();
							}
							
							if (( global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun.__hx_current == null )) {
								global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun();
							}
							
							this._overheadResources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>(global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_0.__hx_current.Delegate), new global::System.Func<object, int>(global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun.__hx_current.Delegate), value);
						}
						
						if (( this.overheadResourcesChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>) )) {
							this.overheadResourcesChanged(this._overheadResources);
						}
						
					}
					 else {
						// Deeper paths are forwarded the same way as for contractSlots, to the
						// current dictionary instance.
						this.overheadResources.Dispatch(path, value);
					}
					
					break;
				}
				
				default:
				{
					// An unknown key is pushed back so the caller sees path unchanged alongside
					// false.
					path.Push(@__hx___localDispatchKey);
					return false;
				}
				
			}
			
			return true;
		}
		
		
	}
	
	
	/// <summary>
	/// Value function that builds one ContractSlotData per raw slot entry. The dictionary receives
	/// Delegate directly as a Func; __hx_invoke1_o is the route for calls made through the Haxe
	/// Function type.
	/// </summary>
	public class AirportData_new_692__Fun_1 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.AirportData_new_692__Fun_1 __hx_current;
		
		public AirportData_new_692__Fun_1() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// When the dynamic argument is Runtime.undefined, the value arrived as the float
			// argument, so that number is boxed and used instead.
			object v = ((object) (((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) )) ) );
			return ((object) (this.Delegate(((object) (v) ))) );
		}
		
		
		public global::lanvetor.rambo.gameData.ContractSlotData Delegate(object v) {
			return new global::lanvetor.rambo.gameData.ContractSlotData(v);
		}
		
	}
	
	
	/// <summary>
	/// Key function for overheadResources that returns the key string unchanged.
	/// </summary>
	public class AirportData_new_692__Fun_0 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.AirportData_new_692__Fun_0 __hx_current;
		
		public AirportData_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// As with the value function, an undefined dynamic argument means the float argument
			// carries the key. Either way, the key is turned into a string before Delegate is
			// called.
			string k1 = ((string) (((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )))) ) );
			return ((object) (this.Delegate(((string) (k1) ))) );
		}
		
		
		public string Delegate(string k1) {
			return k1;
		}
		
	}
	
	
	/// <summary>
	/// Same conversion as AirportData_new_692__Fun_1, with its own static instance, used when
	/// Dispatch replaces contractSlots.
	/// </summary>
	public class AirportData_Dispatch_692__Fun_1 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_1 __hx_current;
		
		public AirportData_Dispatch_692__Fun_1() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			object v = ((object) (((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) )) ) );
			return ((object) (this.Delegate(((object) (v) ))) );
		}
		
		
		public global::lanvetor.rambo.gameData.ContractSlotData Delegate(object v) {
			return new global::lanvetor.rambo.gameData.ContractSlotData(v);
		}
		
	}
	
	
	/// <summary>
	/// Same as AirportData_new_692__Fun_0, with its own static instance, used when Dispatch
	/// replaces overheadResources.
	/// </summary>
	public class AirportData_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		
		public static global::lanvetor.rambo.gameData.AirportData_Dispatch_692__Fun_0 __hx_current;
		
		public AirportData_Dispatch_692__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k1 = ((string) (((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )))) ) );
			return ((object) (this.Delegate(((string) (k1) ))) );
		}
		
		
		public string Delegate(string k1) {
			return k1;
		}
		
	}
}
