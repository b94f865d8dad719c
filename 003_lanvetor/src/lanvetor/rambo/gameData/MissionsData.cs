/*
 * Keeps a client-side copy of mission state: two keyed collections (current and processed
 * missions), an enabled flag, an optional next mission id and two next-mission times. The
 * constructor fills every field from one raw object without raising any event. Later updates
 * arrive through Dispatch as a stack of field names plus a new value. A single-segment path
 * replaces the field and raises its matching event; a longer path into either collection is handed
 * to that collection's own Dispatch. The eight small function classes below supply the key mappers
 * and value factories the two collections are built with.
 */
namespace lanvetor.rambo.gameData {
	public class MissionsData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Builds the initial snapshot from a raw object; no change events fire here, so
		/// subscribers only hear about later Dispatch updates.
		/// </summary>
		public MissionsData(object @value) {
			unchecked {
				// The collection is built with a key mapper that returns each key unchanged and a
				// factory that wraps each raw entry in a MissionState; the mapper and factory
				// instances are created once and cached in static fields.
				this._currentMissions = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>(((global::System.Func<string, string>) (MissionsData_new_692__Fun_2.__hx_current ?? (MissionsData_new_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_2())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.MissionState>) (MissionsData_new_692__Fun_1.__hx_current ?? (MissionsData_new_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_1())).Delegate), global::haxe.lang.Runtime.getField(@value, "currentMissions", 888486912, true));
				this._missionsEnabled = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "missionsEnabled", 52124826, true));
				// nextMission is the only optional field: when the raw object lacks it,
				// _nextMission stays null, while the other fields are read without a presence
				// check.
				if (global::haxe.root.Reflect.hasField(@value, "nextMission")) {
					this._nextMission = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "nextMission", 164509593, true));
				}
				// Both times are read with getField_f as doubles and stored as they come, with no
				// unit conversion.
				this._nextRegularMissionTime = global::haxe.lang.Runtime.getField_f(@value, "nextRegularMissionTime", 1856084816, true);
				this._nextTemporaryMissionTime = global::haxe.lang.Runtime.getField_f(@value, "nextTemporaryMissionTime", 52826363, true);
				// Same construction as currentMissions, but the factory wraps each entry in a
				// ProcessedMissionState.
				this._processedMissions = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>(((global::System.Func<string, string>) (MissionsData_new_692__Fun_0.__hx_current ?? (MissionsData_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_0())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.ProcessedMissionState>) (MissionsData_new_692__Fun.__hx_current ?? (MissionsData_new_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(@value, "processedMissions", 1344090453, true));
			}
		}
		
		
		/// <summary>
		/// Replaced as a whole object when a one-segment path targets it, so a reference obtained
		/// earlier from currentMissions no longer reflects later full replacements.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> _currentMissions;
		
		protected bool _missionsEnabled;
		
		/// <summary>
		/// Null when the initial data had no nextMission or when a later update sent null.
		/// </summary>
		protected string _nextMission;
		
		protected double _nextRegularMissionTime;
		
		protected double _nextTemporaryMissionTime;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> _processedMissions;
		
		/// <summary>
		/// Raised only on whole-collection replacement; updates forwarded into the collection's own
		/// Dispatch do not raise this event.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>> processedMissionsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> processedMissions {
			get {
				return this._get_processedMissions();
			}
		}
		
		
		public event global::System.Action<double> nextTemporaryMissionTimeChanged;
		
		public double nextTemporaryMissionTime {
			get {
				return this._get_nextTemporaryMissionTime();
			}
		}
		
		
		public event global::System.Action<double> nextRegularMissionTimeChanged;
		
		public double nextRegularMissionTime {
			get {
				return this._get_nextRegularMissionTime();
			}
		}
		
		
		public event global::System.Action<string> nextMissionChanged;
		
		public string nextMission {
			get {
				return this._get_nextMission();
			}
		}
		
		
		public event global::System.Action<bool> missionsEnabledChanged;
		
		public bool missionsEnabled {
			get {
				return this._get_missionsEnabled();
			}
		}
		
		
		/// <summary>
		/// Raised only when the whole collection is replaced, not when a nested path is forwarded
		/// into it.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>> currentMissionsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> currentMissions {
			get {
				return this._get_currentMissions();
			}
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState> _get_currentMissions() {
			unchecked {
				return this._currentMissions;
			}
		}
		
		
		protected bool _get_missionsEnabled() {
			unchecked {
				return this._missionsEnabled;
			}
		}
		
		
		protected string _get_nextMission() {
			unchecked {
				return this._nextMission;
			}
		}
		
		
		protected double _get_nextRegularMissionTime() {
			unchecked {
				return this._nextRegularMissionTime;
			}
		}
		
		
		protected double _get_nextTemporaryMissionTime() {
			unchecked {
				return this._nextTemporaryMissionTime;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState> _get_processedMissions() {
			unchecked {
				return this._processedMissions;
			}
		}
		
		
		/// <summary>
		/// Applies one change. The top of the stack names the field and is popped; any segments
		/// left below it address something inside that field. Returns true when this object handled
		/// the name and false otherwise, leaving the stack as it was so the caller can try
		/// elsewhere. Example: a stack holding "currentMissions" on top of "m1" pops the first,
		/// sees one segment left, and forwards the stack holding just "m1" to the collection.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> @path, object @value) {
			unchecked {
				string _g;
				// Stack.Pop throws InvalidOperationException on an empty stack, so callers must
				// pass at least one segment.
				_g = @path.Pop();
				// True means the path goes deeper than this field, which only the two collections
				// accept.
				bool _g1 = (@path.Count > 0);
				switch (_g) {
					case "currentMissions": 
					{
						if (!_g1) {
							// A new collection is built from the value, replacing the old one
							// rather than merging into it.
							this._currentMissions = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>(((global::System.Func<string, string>) (MissionsData_Dispatch_692__Fun_2.__hx_current ?? (MissionsData_Dispatch_692__Fun_2.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_2())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.MissionState>) (MissionsData_Dispatch_692__Fun_1.__hx_current ?? (MissionsData_Dispatch_692__Fun_1.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_1())).Delegate), @value);
							{
								// Handlers run after the field is assigned, so reading
								// currentMissions inside a handler already gives the new
								// collection.
								global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>> _g3 = this.currentMissionsChanged;
								if ((_g3 is null)) {
									
								} else {
									global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.MissionState, global::lanvetor.rambo.gameData.MissionState>> _hx_local_0 = this.currentMissionsChanged;
									_hx_local_0(this._currentMissions);
								}
								
							}
							
						} else {
							// The collection's Dispatch result is ignored here, and this method
							// still returns true for the forwarded path.
							this.currentMissions.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					case "missionsEnabled": 
					{
						if (!_g1) {
							this._missionsEnabled = global::haxe.lang.Runtime.toBool(@value);
							{
								global::System.Action<bool> _g4 = this.missionsEnabledChanged;
								if ((_g4 is null)) {
									
								} else {
									global::System.Action<bool> _hx_local_1 = this.missionsEnabledChanged;
									_hx_local_1(this._missionsEnabled);
								}
								
							}
							
						} else {
							// Scalar fields have nothing to descend into, so any deeper path is
							// rejected with an exception instead of returning false.
							throw new global::System.Exception("Invalid change dispatch: missionsEnabled");
						}
						
						break;
					}
					
					
					case "nextMission": 
					{
						if (!_g1) {
							// A null value is kept as null instead of being passed to toString,
							// which lets an update clear the next mission.
							this._nextMission = ((@value == null) ? null : global::haxe.lang.Runtime.toString(@value));
							{
								global::System.Action<string> _g5 = this.nextMissionChanged;
								if ((_g5 is null)) {
									
								} else {
									global::System.Action<string> _hx_local_2 = this.nextMissionChanged;
									_hx_local_2(this._nextMission);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: nextMission");
						}
						
						break;
					}
					
					
					case "nextRegularMissionTime": 
					{
						if (!_g1) {
							this._nextRegularMissionTime = global::haxe.lang.Runtime.toDouble(@value);
							{
								global::System.Action<double> _g6 = this.nextRegularMissionTimeChanged;
								if ((_g6 is null)) {
									
								} else {
									global::System.Action<double> _hx_local_3 = this.nextRegularMissionTimeChanged;
									_hx_local_3(this._nextRegularMissionTime);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: nextRegularMissionTime");
						}
						
						break;
					}
					
					
					case "nextTemporaryMissionTime": 
					{
						if (!_g1) {
							this._nextTemporaryMissionTime = global::haxe.lang.Runtime.toDouble(@value);
							{
								global::System.Action<double> _g7 = this.nextTemporaryMissionTimeChanged;
								if ((_g7 is null)) {
									
								} else {
									global::System.Action<double> _hx_local_4 = this.nextTemporaryMissionTimeChanged;
									_hx_local_4(this._nextTemporaryMissionTime);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: nextTemporaryMissionTime");
						}
						
						break;
					}
					
					
					case "processedMissions": 
					{
						if (!_g1) {
							// Replaces the processed collection as a whole, mirroring the
							// currentMissions branch above with ProcessedMissionState entries.
							this._processedMissions = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>(((global::System.Func<string, string>) (MissionsData_Dispatch_692__Fun_0.__hx_current ?? (MissionsData_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_0())).Delegate), ((global::System.Func<object, global::lanvetor.rambo.gameData.ProcessedMissionState>) (MissionsData_Dispatch_692__Fun.__hx_current ?? (MissionsData_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun())).Delegate), @value);
							{
								global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>> _g8 = this.processedMissionsChanged;
								if ((_g8 is null)) {
									
								} else {
									global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ProcessedMissionState, global::lanvetor.rambo.gameData.ProcessedMissionState>> _hx_local_5 = this.processedMissionsChanged;
									_hx_local_5(this._processedMissions);
								}
								
							}
							
						} else {
							// Deeper paths go to the existing processed collection;
							// processedMissionsChanged is not raised for them.
							this.processedMissions.Dispatch(@path, @value);
						}
						
						break;
					}
					
					
					default: 
					{
						// Pushing the popped name back restores the stack exactly, so a caller
						// that gets false can pass the same path on.
						@path.Push(_g);
						return false;
					}
					
				}
				
				// Reached only after a known field name has been handled, including forwarded
				// collection updates.
				return true;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key mapper for a currentMissions collection built in Dispatch; it returns the key unchanged.
	/// </summary>
	public class MissionsData_Dispatch_692__Fun_2 : global::haxe.lang.Function {
		public MissionsData_Dispatch_692__Fun_2() : base(1, 0) {
		}
		
		/// <summary>
		/// Created on first use by the ?? expression in Dispatch, then reused for every later
		/// replacement.
		/// </summary>
		public static global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_2 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// When the object argument is Runtime.undefined the key was given as a number, so
				// the double argument is turned into the key string instead.
				string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1)) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) ));
				return this.Delegate(k);
			}
		}
		
		
		public string Delegate(string k) {
			unchecked {
				return k;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	public class MissionsData_Dispatch_692__Fun_1 : global::haxe.lang.Function {
		public MissionsData_Dispatch_692__Fun_1() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_1 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// The raw entry is taken from the object argument, or the boxed double when that
				// argument is Runtime.undefined.
				object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
				return this.Delegate(v);
			}
		}
		
		
		public global::lanvetor.rambo.gameData.MissionState Delegate(object v) {
			unchecked {
				// Each raw entry becomes its own MissionState built from that entry.
				return new global::lanvetor.rambo.gameData.MissionState(v);
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	public class MissionsData_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		public MissionsData_Dispatch_692__Fun_0() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun_0 __hx_current;
		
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
	/// <summary>
	/// Value factory for a processedMissions collection built in Dispatch, turning each raw entry
	/// into a ProcessedMissionState.
	/// </summary>
	public class MissionsData_Dispatch_692__Fun : global::haxe.lang.Function {
		public MissionsData_Dispatch_692__Fun() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_Dispatch_692__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
				return this.Delegate(v1);
			}
		}
		
		
		public global::lanvetor.rambo.gameData.ProcessedMissionState Delegate(object v1) {
			unchecked {
				return new global::lanvetor.rambo.gameData.ProcessedMissionState(v1);
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key mapper used by the constructor; its behaviour matches MissionsData_Dispatch_692__Fun_2
	/// but it keeps a separate cached instance.
	/// </summary>
	public class MissionsData_new_692__Fun_2 : global::haxe.lang.Function {
		public MissionsData_new_692__Fun_2() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_2 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((string) (global::haxe.lang.Runtime.toString(__fn_float1)) ) : ((string) (global::haxe.lang.Runtime.toString(__fn_dyn1)) ));
				return this.Delegate(k);
			}
		}
		
		
		public string Delegate(string k) {
			unchecked {
				return k;
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Constructor-side MissionState factory, the same as the Dispatch one but with its own cached
	/// instance.
	/// </summary>
	public class MissionsData_new_692__Fun_1 : global::haxe.lang.Function {
		public MissionsData_new_692__Fun_1() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_1 __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
				return this.Delegate(v);
			}
		}
		
		
		public global::lanvetor.rambo.gameData.MissionState Delegate(object v) {
			unchecked {
				return new global::lanvetor.rambo.gameData.MissionState(v);
			}
		}
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Constructor-side key mapper for processedMissions, returning each key unchanged.
	/// </summary>
	public class MissionsData_new_692__Fun_0 : global::haxe.lang.Function {
		public MissionsData_new_692__Fun_0() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_new_692__Fun_0 __hx_current;
		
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
	/// <summary>
	/// Constructor-side factory that wraps each raw entry in a ProcessedMissionState.
	/// </summary>
	public class MissionsData_new_692__Fun : global::haxe.lang.Function {
		public MissionsData_new_692__Fun() : base(1, 0) {
		}
		
		public static global::lanvetor.rambo.gameData.MissionsData_new_692__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v1 = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
				return this.Delegate(v1);
			}
		}
		
		
		public global::lanvetor.rambo.gameData.ProcessedMissionState Delegate(object v1) {
			unchecked {
				return new global::lanvetor.rambo.gameData.ProcessedMissionState(v1);
			}
		}
		
	}
}
