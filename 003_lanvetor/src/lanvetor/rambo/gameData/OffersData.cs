/*
 * Holds offer data as five optional fields. Each is built from a loosely typed object in the
 * constructor and later replaced or changed through Dispatch using a key path. The dictionary
 * fields are DispatchingDictionary instances built from a key converter, a value converter and the
 * raw value. Each converter is a small Function subclass whose single instance is kept in a static
 * __hx_current field and created on first use. Dispatch either replaces a whole field and raises
 * its Changed event, or forwards the rest of the path to the field's own Dispatch without raising
 * any event here. The Function classes after OffersData turn raw keys into strings and raw inner
 * values into string arrays.
 */
namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Container for offer state. Every field is optional. A field missing at construction stays
	/// null, so the getters and nested dispatch can meet null.
	/// </summary>
	public class OffersData : global::elravan.clientapi.IDispatcher {
		public OffersData(object @value) {
			unchecked {
				// Each hasField check is independent, so any subset of the five fields may be
				// present. The converter objects are fetched with a ?? assignment, so the first
				// construction creates them and every later OffersData reuses the same instances.
				if (global::haxe.root.Reflect.hasField(@value, "algoShown")) {
					// algoShown has two levels: an outer key maps to an inner dictionary that maps
					// keys to arrays of strings.
					this._algoShown = new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>(((global::System.Func<string, string>) (OffersData_new_692__Fun_6.__hx_current ?? (OffersData_new_692__Fun_6.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun_6())).Delegate), ((global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>) (OffersData_new_692__Fun_3.__hx_current ?? (OffersData_new_692__Fun_3.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun_3())).Delegate), global::haxe.lang.Runtime.getField(@value, "algoShown", 987085822, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "global")) {
					// global is created through ChildClassFactory by type name rather than by a
					// direct constructor call, so the concrete object comes from that factory. The
					// result is cast back to OfferData.
					this._global = ((global::lanvetor.rambo.gameData.OfferData) (ChildClassFactory.create<object>("lanvetor.rambo.gameData.OfferData", global::haxe.lang.Runtime.getField(@value, "global", 665989475, true))) );
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "lastPacksBought")) {
					// lastPacksBought maps string keys to PackData values, each produced by the
					// value converter from one raw entry.
					this._lastPacksBought = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>(((global::System.Func<string, string>) (OffersData_new_692__Fun_2.__hx_current ?? (OffersData_new_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun_2())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.PackData>) (OffersData_new_692__Fun_1.__hx_current ?? (OffersData_new_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun_1())).Delegate), global::haxe.lang.Runtime.getField(@value, "lastPacksBought", 604327567, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "lastShown")) {
					// lastShown maps string keys to string values, with both sides passed through
					// their own converter.
					this._lastShown = new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (OffersData_new_692__Fun_0.__hx_current ?? (OffersData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun_0())).Delegate), ((global::System.Func<object, string>) (OffersData_new_692__Fun.__hx_current ?? (OffersData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.OffersData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(@value, "lastShown", 1221899931, true));
				}
				
				if (global::haxe.root.Reflect.hasField(@value, "local")) {
					// local is built directly as a LocalOfferData, not through the factory used
					// for global.
					this._local = new global::lanvetor.rambo.gameData.LocalOfferData(global::haxe.lang.Runtime.getField(@value, "local", 2029046123, true));
				}
				
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>> _algoShown;
		
		/// <summary>
		/// Holds what ChildClassFactory returns for the OfferData type name; the cast to OfferData
		/// throws if the factory returns an object of another type.
		/// </summary>
		protected global::lanvetor.rambo.gameData.OfferData _global;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData> _lastPacksBought;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _lastShown;
		
		protected global::lanvetor.rambo.gameData.LocalOfferData _local;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.LocalOfferData> localChanged;
		
		/// <summary>
		/// Every public getter reads through its protected _get_ method, which returns the backing
		/// field as is, so a field that was never set reads as null.
		/// </summary>
		public global::lanvetor.rambo.gameData.LocalOfferData local {
			get {
				return this._get_local();
			}
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> lastShownChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, string, string> lastShown {
			get {
				return this._get_lastShown();
			}
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>> lastPacksBoughtChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData> lastPacksBought {
			get {
				return this._get_lastPacksBought();
			}
		}
		
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OfferData> globalChanged;
		
		public global::lanvetor.rambo.gameData.OfferData @global {
			get {
				return this._get_global();
			}
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>> algoShownChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>> algoShown {
			get {
				return this._get_algoShown();
			}
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>> _get_algoShown() {
			unchecked {
				return this._algoShown;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.OfferData _get_global() {
			unchecked {
				return this._global;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData> _get_lastPacksBought() {
			unchecked {
				return this._lastPacksBought;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _get_lastShown() {
			unchecked {
				return this._lastShown;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.LocalOfferData _get_local() {
			unchecked {
				return this._local;
			}
		}
		
		
		/// <summary>
		/// Same path protocol as MissionsData.Dispatch, with one difference: every field here
		/// accepts null. Assigning null clears the field, and the event still fires with null.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> @path, object @value) {
			unchecked {
				string _g;
				_g = @path.Pop();
				// True when segments remain after the field name, meaning the change belongs
				// inside the field rather than replacing it.
				bool _g1 = (@path.Count > 0);
				switch (_g) {
					case "algoShown": 
					{
						if (!_g1) {
							// A null value stores null instead of building an empty dictionary. A
							// later change whose path goes inside this field will then fail at the
							// forwarding call below until the field is set again.
							this._algoShown = ((((value) is null)) ? (((global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>) (default(global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>))) ) : (((global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>) (new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>(((global::System.Func<string, string>) (OffersData_Dispatch_692__Fun_6.__hx_current ?? (OffersData_Dispatch_692__Fun_6.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_6())).Delegate), ((global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>) (OffersData_Dispatch_692__Fun_3.__hx_current ?? (OffersData_Dispatch_692__Fun_3.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_3())).Delegate), @value)))) );
							{
								// The handler is called only after the new value has been stored,
								// so a listener that reads algoShown from inside the handler gets
								// the same object it was passed.
								global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>> _g5 = this.algoShownChanged;
								if ((_g5 is null)) {
									
								} else {
									global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>, global::elravan.clientapi.DispatchingDictionary<string, string[], string[]>>> _hx_local_0 = this.algoShownChanged;
									_hx_local_0(this._algoShown);
								}
								
							}
							
						} else {
							// Forwarding needs a current value. If this field was absent or was
							// cleared, the call fails here.
							this.algoShown.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					case "global": 
					{
						if (!_g1) {
							// Same null rule. A non-null value goes through the factory, just as
							// in the constructor.
							this._global = ((((value) is null)) ? (((global::lanvetor.rambo.gameData.OfferData) (default(global::lanvetor.rambo.gameData.OfferData))) ) : (((global::lanvetor.rambo.gameData.OfferData) (ChildClassFactory.create<object>("lanvetor.rambo.gameData.OfferData", @value))) ));
							{
								global::System.Action<global::lanvetor.rambo.gameData.OfferData> _g31 = this.globalChanged;
								if ((_g31 is null)) {
									
								} else {
									global::System.Action<global::lanvetor.rambo.gameData.OfferData> _hx_local_1 = this.globalChanged;
									_hx_local_1(this._global);
								}
								
							}
							
						} else {
							// Nested changes to global go to OfferData.Dispatch. That method
							// throws if the path runs deeper than one of its scalar fields.
							this.@global.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					case "lastPacksBought": 
					{
						if (!_g1) {
							// Each replacement builds a new dictionary from value, so the previous
							// dictionary is detached from this object and later nested changes
							// reach only the new one.
							this._lastPacksBought = ((((value) is null)) ? (((global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>) (default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>))) ) : (((global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>) (new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>(((global::System.Func<string, string>) (OffersData_Dispatch_692__Fun_2.__hx_current ?? (OffersData_Dispatch_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_2())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.PackData>) (OffersData_Dispatch_692__Fun_1.__hx_current ?? (OffersData_Dispatch_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_1())).Delegate), @value)))) );
							{
								global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>> _g32 = this.lastPacksBoughtChanged;
								if ((_g32 is null)) {
									
								} else {
									global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.PackData, global::lanvetor.rambo.gameData.PackData>> _hx_local_2 = this.lastPacksBoughtChanged;
									_hx_local_2(this._lastPacksBought);
								}
								
							}
							
						} else {
							// Forwarded without raising lastPacksBoughtChanged. Only a replacement
							// of the whole field notifies this object's listeners.
							this.lastPacksBought.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					case "lastShown": 
					{
						if (!_g1) {
							// lastShown follows the same rule: null clears it, and anything else
							// becomes a fresh string-to-string dictionary built through the
							// Dispatch converters.
							this._lastShown = ((((value) is null)) ? (((global::elravan.clientapi.DispatchingDictionary<string, string, string>) (default(global::elravan.clientapi.DispatchingDictionary<string, string, string>))) ) : (((global::elravan.clientapi.DispatchingDictionary<string, string, string>) (new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (OffersData_Dispatch_692__Fun_0.__hx_current ?? (OffersData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_0())).Delegate), ((global::System.Func<object, string>) (OffersData_Dispatch_692__Fun.__hx_current ?? (OffersData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun())).Delegate), @value)))) );
							{
								global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> _g33 = this.lastShownChanged;
								if ((_g33 is null)) {
									
								} else {
									global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> _hx_local_3 = this.lastShownChanged;
									_hx_local_3(this._lastShown);
								}
								
							}
							
						} else {
							this.lastShown.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					case "local": 
					{
						if (!_g1) {
							this._local = ((((value) is null)) ? (((global::lanvetor.rambo.gameData.LocalOfferData) (default(global::lanvetor.rambo.gameData.LocalOfferData))) ) : (((global::lanvetor.rambo.gameData.LocalOfferData) (new global::lanvetor.rambo.gameData.LocalOfferData(value))) ));
							{
								global::System.Action<global::lanvetor.rambo.gameData.LocalOfferData> _g34 = this.localChanged;
								if ((_g34 is null)) {
									
								} else {
									global::System.Action<global::lanvetor.rambo.gameData.LocalOfferData> _hx_local_4 = this.localChanged;
									_hx_local_4(this._local);
								}
								
							}
							
						} else {
							// Forwards the remaining path to LocalOfferData.Dispatch. If that call
							// leaves the path unhandled, the result is not reported, because this
							// branch still ends in the return true below.
							this.local.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					default: 
					{
						// The popped segment is pushed back so the path is unchanged when false is
						// returned.
						@path.Push(_g);
						return false;
					}
					
				}
				
				// Every handled field name ends here, including forwarded changes, whose nested
				// Dispatch result is never consulted.
				return true;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Identity key converter used when algoShown is rebuilt in Dispatch. Numeric keys are turned
	/// into strings.
	/// </summary>
	public class OffersData_Dispatch_692__Fun_6 : global::haxe.lang.Function {
		public OffersData_Dispatch_692__Fun_6() : base(1, 0) {
		}
		
		/// <summary>
		/// Shared cache of this converter. The ?? expression in OffersData.Dispatch assigns it on
		/// first use, and every OffersData instance reuses it afterward.
		/// </summary>
		public static global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_6 __hx_current;
		
		/// <summary>
		/// When the dynamic slot holds the undefined marker, the key arrived in the float slot and
		/// is converted from that number; otherwise the dynamic value is converted. Either way the
		/// string then goes through Delegate.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1)) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) ));
				return this.Delegate(k);
			}
		}
		
		
		/// <summary>
		/// Returns the key unchanged, because any conversion to string already happened in
		/// __hx_invoke1_o.
		/// </summary>
		public string Delegate(string k) {
			unchecked {
				return k;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key converter whose Delegate returns the key it is given, the same identity mapping as
	/// OffersData_Dispatch_692__Fun_6.
	/// </summary>
	public class OffersData_Dispatch_692__Fun_5 : global::haxe.lang.Function {
		public OffersData_Dispatch_692__Fun_5() : base(1, 0) {
		}
		
		/// <summary>
		/// Starts null and holds a single shared instance once something assigns it.
		/// </summary>
		public static global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_5 __hx_current;
		
		/// <summary>
		/// Same slot selection as the other key converters. The value in the float slot is used
		/// only when the dynamic slot is undefined.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1)) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) ));
				return this.Delegate(k1);
			}
		}
		
		
		public string Delegate(string k1) {
			unchecked {
				return k1;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	public class OffersData_Dispatch_692__Fun_4 : global::haxe.lang.Function {
		public OffersData_Dispatch_692__Fun_4() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.OffersData_Dispatch_692__Fun_4 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// When the dynamic slot is undefined, the float argument is boxed and passed on,
				// so Delegate always receives an object.
				object v1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
				return this.Delegate(v1);
			}
		}
		
		
		/// <summary>
		/// Converts one inner value to string[]. The value must be an array, and elements are
		/// copied from the last index down to 0, so an empty array gives an empty result.
		/// </summary>
		public string[] Delegate(object v1) {
			unchecked {
				// A value that is not a haxe Array makes this cast throw.
				global::haxe.root.Array _g = ((global::haxe.root.Array) (v1) );
				int _g1 = _g.length;
				string[] _g2 = new string[_g1];
				// Post-decrement drives the loop. For length 3 the test sees 3, 2 and 1, the body
				// runs with indices 2, 1 and 0, and the loop stops when the test sees 0. Length 0
				// skips the body.
				while (((_g1--) > 0)) {
					// Each element goes through toString, so non-string elements are stored as the
					// string that toString returns for them.
					_g2[_g1] = global::haxe.lang.Runtime.toString(_g.__get(_g1));
				}
				
				return _g2;
			}
		}
		
	}
}
