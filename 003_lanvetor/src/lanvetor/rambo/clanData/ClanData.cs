/*
 * Keeps a client-side copy of one clan's state. The copy is built from a dynamic Haxe object and
 * then kept current by change messages. The constructor runs the ClanDataBase initialiser and then
 * copies each known field out of the object, turning arrays into typed C# arrays and maps into
 * DispatchingDictionary instances. Dispatch takes a change as a stack of field names plus a new
 * value. It lets the base class try first, then either replaces a whole field and raises that
 * field's Changed event, or passes the rest of the path to the nested object or dictionary. The
 * two Function subclasses at the end wrap a pass-through string key mapper; Dispatch uses
 * ClanData_Dispatch_692__Fun_10 when it rebuilds perksTrees.
 */
using haxe.root;
using haxe.lang;
using System;

namespace lanvetor.rambo.clanData{
	/// <summary>
	/// Adds the clan-wide fields to ClanDataBase and implements IDispatcher, so an owner holding
	/// this object can route change paths into it.
	/// </summary>
	public class ClanData : global::lanvetor.rambo.clanData.ClanDataBase, global::elravan.clientapi.IDispatcher {
		private static global::System.Collections.Generic.Dictionary<string, int> dynamicFields;
		
		/// <summary>
		/// base(value) runs before any of these reads, so ClanDataBase state is set first. Each
		/// optional key is tested with Reflect.hasField, and a missing key leaves its field at the
		/// declared default (null, or a Nullable with no value) instead of failing.
		/// </summary>
		public ClanData(object value) : base(value) {
			unchecked {
				// When the key is present the value goes through Runtime.toInt. When it is absent
				// _ammoOverhead stays a Nullable with no value, so readers can tell "not sent"
				// apart from 0.
				if (global::haxe.root.Reflect.hasField(value, "ammoOverhead")) this._ammoOverhead = ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "ammoOverhead", 987264482, true)) ) ; 
			}
			unchecked {
				// No hasField check here. creationTime, matchmakingRating, resourceLimits,
				// resources and version are the five fields read without one.
				this._creationTime = global::haxe.lang.Runtime.getField_f(value, "creationTime", 60652492, true);
			}
			unchecked {
				// donateLogs is optional; when absent, _donateLogs stays null, not an empty array.
				if (global::haxe.root.Reflect.hasField(value, "donateLogs")) {
					unchecked {
						global::haxe.root.Array _this = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "donateLogs", 612475006, true)) );
						global::lanvetor.rambo.clanData.DonateLog[] mapped = new global::lanvetor.rambo.clanData.DonateLog[_this.length];
						// The loop fills indices from the end down to 0. A three-element source
						// writes slots 2, 1 and 0, so mapped keeps the source order. An empty
						// source leaves index at -1, the loop body never runs, and the result is a
						// zero-length array.
						int index = ( ( global::System.Int32 )( ( _this.length - 1 ) ) );
						while (( index >= 0 )) {
							mapped[index] = new global::lanvetor.rambo.clanData.DonateLog(_this.__get(index));
							index--;
						}
						
						this._donateLogs = mapped;
					}
				}
			}
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "findingEnemy")) this._findingEnemy = ((global::System.Nullable<double>) (double) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "findingEnemy", 438350655, true)) ) ; 
			}
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "lastFactoryTime")) this._lastFactoryTime = ((global::System.Nullable<double>) (double) global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastFactoryTime", 1427759937, true)) ) ; 
			}
			unchecked {
				// Nested objects are built by passing the raw sub-object to the type's
				// constructor, and only when the key exists.
				if (global::haxe.root.Reflect.hasField(value, "lastWarResultInfo")) this._lastWarResultInfo = new global::lanvetor.rambo.gameData.ClanWarResultServiceData(global::haxe.lang.Runtime.getField(value, "lastWarResultInfo", 173649661, true)); 
			}
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "matchmakingExcludes")) {
					unchecked {
						// Each element goes through Runtime.toString, giving a string[] in the
						// same order as the source array.
						global::haxe.root.Array _this1 = ((global::haxe.root.Array) global::haxe.lang.Runtime.getField(value, "matchmakingExcludes", 616739369, true) );
						string[] mapped = new string[_this1.length];
						int index = ( ( global::System.Int32 )( ( _this1.length - 1 ) ) );
						while (( index >= 0 )) {
							mapped[index] = global::haxe.lang.Runtime.toString(_this1.__get(index));
							index--;
						}
						
						this._matchmakingExcludes = mapped;
					}
				}
			}
			unchecked {
				// getField_f returns a double, and the int cast drops any fraction, so a stored
				// 1500.0 becomes 1500.
				this._matchmakingRating = ((int) (int) global::haxe.lang.Runtime.getField_f(value, "matchmakingRating", 1378456045, true) );
			}
			unchecked {
				// Optional nested object, built only when the key is present; otherwise
				// _perkGradeResearch stays null.
				if (global::haxe.root.Reflect.hasField(value, "perkGradeResearch")) this._perkGradeResearch = new global::lanvetor.rambo.clanData.PerkGradeResearch(global::haxe.lang.Runtime.getField(value, "perkGradeResearch", 2122359172, true)); 
			}
			unchecked {
				// Builds a two-level dictionary. The outer one takes a string key-mapping delegate
				// and a converter that turns each raw value into an inner
				// DispatchingDictionary<string, int, int?>, so later change paths can reach a
				// single entry two levels down. Each delegate holder is created once, kept in its
				// static __hx_current, and reused by every later ClanData.
				if (global::haxe.root.Reflect.hasField(value, "perksTrees")) this._perksTrees = new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>(new global::System.Func<string, string>((ClanData_new_692__Fun_10.__hx_current ?? (ClanData_new_692__Fun_10.__hx_current = new ClanData_new_692__Fun_10())).Delegate), new global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>((ClanData_new_692__Fun_7.__hx_current ?? (ClanData_new_692__Fun_7.__hx_current = new ClanData_new_692__Fun_7())).Delegate), global::haxe.lang.Runtime.getField(value, "perksTrees", 1478286160, true)); 
			}
			unchecked {
				// removed becomes a Nullable<bool>; an absent key leaves it with no value rather
				// than false.
				if (global::haxe.root.Reflect.hasField(value, "removed")) this._removed = ((global::System.Nullable<bool>) (bool) global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "removed", 1929387936, true)) ) ; 
			}
			unchecked {
				// Join requests are keyed by string, and each raw entry is turned into a
				// ClanJoinRequest by the converter delegate.
				if (global::haxe.root.Reflect.hasField(value, "requests")) this._requests = new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>(new global::System.Func<string, string>((ClanData_new_692__Fun_6.__hx_current ?? (ClanData_new_692__Fun_6.__hx_current = new ClanData_new_692__Fun_6())).Delegate), new global::System.Func<object, global::lanvetor.rambo.clanData.ClanJoinRequest>((ClanData_new_692__Fun_5.__hx_current ?? (ClanData_new_692__Fun_5.__hx_current = new ClanData_new_692__Fun_5())).Delegate), global::haxe.lang.Runtime.getField(value, "requests", 801015364, true)); 
			}
			unchecked {
				// Always constructed, with no hasField check, so whenever the constructor returns,
				// _resourceLimits (and _resources just below) refer to a dictionary object.
				this._resourceLimits = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_new_692__Fun_4.__hx_current ?? (ClanData_new_692__Fun_4.__hx_current = new ClanData_new_692__Fun_4())).Delegate), new global::System.Func<object, int>((ClanData_new_692__Fun_3.__hx_current ?? (ClanData_new_692__Fun_3.__hx_current = new ClanData_new_692__Fun_3())).Delegate), global::haxe.lang.Runtime.getField(value, "resourceLimits", 404853830, true));
			}
			unchecked {
				this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_new_692__Fun_2.__hx_current ?? (ClanData_new_692__Fun_2.__hx_current = new ClanData_new_692__Fun_2())).Delegate), new global::System.Func<object, int>((ClanData_new_692__Fun_1.__hx_current ?? (ClanData_new_692__Fun_1.__hx_current = new ClanData_new_692__Fun_1())).Delegate), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			}
			unchecked {
				// Optional; stays null when the source has no sentWarInvitation key.
				if (global::haxe.root.Reflect.hasField(value, "sentWarInvitation")) this._sentWarInvitation = new global::lanvetor.rambo.clanData.ClanWarInvitation(global::haxe.lang.Runtime.getField(value, "sentWarInvitation", 301299945, true)); 
			}
			unchecked {
				if (global::haxe.root.Reflect.hasField(value, "speedupLogs")) {
					unchecked {
						// Same back-to-front mapping as donateLogs, producing SpeedupLog objects
						// in source order.
						global::haxe.root.Array _this2 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "speedupLogs", 70873649, true)) );
						global::lanvetor.rambo.clanData.SpeedupLog[] mapped = new global::lanvetor.rambo.clanData.SpeedupLog[_this2.length];
						int index = ( ( global::System.Int32 )( ( _this2.length - 1 ) ) );
						while (( index >= 0 )) {
							mapped[index] = new global::lanvetor.rambo.clanData.SpeedupLog(_this2.__get(index));
							index--;
						}
						
						this._speedupLogs = mapped;
					}
				}
			}
			unchecked {
				// Optional dictionary of ints; left null when the key is missing, unlike resources
				// and resourceLimits.
				if (global::haxe.root.Reflect.hasField(value, "unusedReward")) this._unusedReward = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_new_692__Fun_0.__hx_current ?? (ClanData_new_692__Fun_0.__hx_current = new ClanData_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((ClanData_new_692__Fun.__hx_current ?? (ClanData_new_692__Fun.__hx_current = new ClanData_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "unusedReward", 528620837, true)); 
			}
			unchecked {
				// Read without a hasField check and truncated from double to int like
				// matchmakingRating.
				this._version = ((int) (int) global::haxe.lang.Runtime.getField_f(value, "version", 2096228120, true) );
			}
			unchecked {
				// Last optional field. Since every nested object is built from its own raw
				// sub-object, the order of these blocks matters only for side effects inside those
				// constructors.
				if (global::haxe.root.Reflect.hasField(value, "warInvitation")) this._warInvitation = new global::lanvetor.rambo.clanData.ClanWarInvitation(global::haxe.lang.Runtime.getField(value, "warInvitation", 634727777, true)); 
			}
		}
		
		
		#region ammoOverhead
		/// <summary>
		/// Raised only by Dispatch, after the backing field has been replaced, and it receives the
		/// newly stored value; the constructor never raises it. Each field region here has the same
		/// four parts: an event, a protected backing field, a read-only public property and a
		/// protected _get_ accessor.
		/// </summary>
		public event global::System.Action<global::System.Nullable<int>> ammoOverheadChanged;
		
		protected global::System.Nullable<int> _ammoOverhead = default(global::System.Nullable<int>);
		
		/// <summary>
		/// The property has no setter. In this class the backing field is written only by the
		/// constructor and by Dispatch, though subclasses can also reach it because it is
		/// protected.
		/// </summary>
		public global::System.Nullable<int> ammoOverhead { get {
				return this._get_ammoOverhead();
			}
			 }
		
		protected global::System.Nullable<int> _get_ammoOverhead() {
			unchecked {
				return this._ammoOverhead;
			}
		}
		
		#endregion
		#region creationTime
		public event global::System.Action<double> creationTimeChanged;
		
		/// <summary>
		/// Non-nullable, so a ClanData never reports an absent creation time; the field always
		/// holds some double.
		/// </summary>
		protected double _creationTime = default(double);
		
		public double creationTime { get {
				return this._get_creationTime();
			}
			 }
		
		protected double _get_creationTime() {
			unchecked {
				return this._creationTime;
			}
		}
		
		#endregion
		#region donateLogs
		public event global::System.Action<global::lanvetor.rambo.clanData.DonateLog[]> donateLogsChanged;
		
		/// <summary>
		/// The getter returns the stored array itself, so writing into its elements changes this
		/// object's state without raising donateLogsChanged.
		/// </summary>
		protected global::lanvetor.rambo.clanData.DonateLog[] _donateLogs = default(global::lanvetor.rambo.clanData.DonateLog[]);
		
		public global::lanvetor.rambo.clanData.DonateLog[] donateLogs { get {
				return this._get_donateLogs();
			}
			 }
		
		protected global::lanvetor.rambo.clanData.DonateLog[] _get_donateLogs() {
			unchecked {
				return this._donateLogs;
			}
		}
		
		#endregion
		#region findingEnemy
		public event global::System.Action<global::System.Nullable<double>> findingEnemyChanged;
		
		protected global::System.Nullable<double> _findingEnemy = default(global::System.Nullable<double>);
		
		public global::System.Nullable<double> findingEnemy { get {
				return this._get_findingEnemy();
			}
			 }
		
		protected global::System.Nullable<double> _get_findingEnemy() {
			unchecked {
				return this._findingEnemy;
			}
		}
		
		#endregion
		#region lastFactoryTime
		public event global::System.Action<global::System.Nullable<double>> lastFactoryTimeChanged;
		
		protected global::System.Nullable<double> _lastFactoryTime = default(global::System.Nullable<double>);
		
		public global::System.Nullable<double> lastFactoryTime { get {
				return this._get_lastFactoryTime();
			}
			 }
		
		protected global::System.Nullable<double> _get_lastFactoryTime() {
			unchecked {
				return this._lastFactoryTime;
			}
		}
		
		#endregion
		#region lastWarResultInfo
		public event global::System.Action<global::lanvetor.rambo.gameData.ClanWarResultServiceData> lastWarResultInfoChanged;
		
		protected global::lanvetor.rambo.gameData.ClanWarResultServiceData _lastWarResultInfo = default(global::lanvetor.rambo.gameData.ClanWarResultServiceData);
		
		public global::lanvetor.rambo.gameData.ClanWarResultServiceData lastWarResultInfo { get {
				return this._get_lastWarResultInfo();
			}
			 }
		
		protected global::lanvetor.rambo.gameData.ClanWarResultServiceData _get_lastWarResultInfo() {
			unchecked {
				return this._lastWarResultInfo;
			}
		}
		
		#endregion
		#region matchmakingExcludes
		public event global::System.Action<string[]> matchmakingExcludesChanged;
		
		protected string[] _matchmakingExcludes = default(string[]);
		
		public string[] matchmakingExcludes { get {
				return this._get_matchmakingExcludes();
			}
			 }
		
		protected string[] _get_matchmakingExcludes() {
			unchecked {
				return this._matchmakingExcludes;
			}
		}
		
		#endregion
		#region matchmakingRating
		public event global::System.Action<int> matchmakingRatingChanged;
		
		/// <summary>
		/// Non-nullable int. Both the constructor and Dispatch store it without a null branch.
		/// </summary>
		protected int _matchmakingRating = default(int);
		
		public int matchmakingRating { get {
				return this._get_matchmakingRating();
			}
			 }
		
		protected int _get_matchmakingRating() {
			unchecked {
				return this._matchmakingRating;
			}
		}
		
		#endregion
		#region perkGradeResearch
		public event global::System.Action<global::lanvetor.rambo.clanData.PerkGradeResearch> perkGradeResearchChanged;
		
		protected global::lanvetor.rambo.clanData.PerkGradeResearch _perkGradeResearch = default(global::lanvetor.rambo.clanData.PerkGradeResearch);
		
		public global::lanvetor.rambo.clanData.PerkGradeResearch perkGradeResearch { get {
				return this._get_perkGradeResearch();
			}
			 }
		
		protected global::lanvetor.rambo.clanData.PerkGradeResearch _get_perkGradeResearch() {
			unchecked {
				return this._perkGradeResearch;
			}
		}
		
		#endregion
		#region perksTrees
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>> perksTreesChanged;
		
		/// <summary>
		/// Outer keys are strings, and each value is itself a string-keyed dictionary of ints, so a
		/// change path may need two keys below perksTrees.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> _perksTrees = default(global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>);
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> perksTrees { get {
				return this._get_perksTrees();
			}
			 }
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> _get_perksTrees() {
			unchecked {
				return this._perksTrees;
			}
		}
		
		#endregion
		#region removed
		public event global::System.Action<global::System.Nullable<bool>> removedChanged;
		
		protected global::System.Nullable<bool> _removed = default(global::System.Nullable<bool>);
		
		public global::System.Nullable<bool> removed { get {
				return this._get_removed();
			}
			 }
		
		protected global::System.Nullable<bool> _get_removed() {
			unchecked {
				return this._removed;
			}
		}
		
		#endregion
		#region requests
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>> requestsChanged;
		
		/// <summary>
		/// Both value type arguments are ClanJoinRequest, unlike the int dictionaries, which pair
		/// int with int?.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> _requests = default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>);
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> requests { get {
				return this._get_requests();
			}
			 }
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> _get_requests() {
			unchecked {
				return this._requests;
			}
		}
		
		#endregion
		#region resources
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
		
		/// <summary>
		/// Replaced wholesale by Dispatch when a change ends at "resources", or edited inside when
		/// the path continues into a key.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resources = default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>);
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resources { get {
				return this._get_resources();
			}
			 }
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resources() {
			unchecked {
				return this._resources;
			}
		}
		
		#endregion
		#region resourceLimits
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourceLimitsChanged;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resourceLimits = default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>);
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resourceLimits { get {
				return this._get_resourceLimits();
			}
			 }
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resourceLimits() {
			unchecked {
				return this._resourceLimits;
			}
		}
		
		#endregion
		#region sentWarInvitation
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation> sentWarInvitationChanged;
		
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _sentWarInvitation = default(global::lanvetor.rambo.clanData.ClanWarInvitation);
		
		public global::lanvetor.rambo.clanData.ClanWarInvitation sentWarInvitation { get {
				return this._get_sentWarInvitation();
			}
			 }
		
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _get_sentWarInvitation() {
			unchecked {
				return this._sentWarInvitation;
			}
		}
		
		#endregion
		#region speedupLogs
		public event global::System.Action<global::lanvetor.rambo.clanData.SpeedupLog[]> speedupLogsChanged;
		
		protected global::lanvetor.rambo.clanData.SpeedupLog[] _speedupLogs = default(global::lanvetor.rambo.clanData.SpeedupLog[]);
		
		public global::lanvetor.rambo.clanData.SpeedupLog[] speedupLogs { get {
				return this._get_speedupLogs();
			}
			 }
		
		protected global::lanvetor.rambo.clanData.SpeedupLog[] _get_speedupLogs() {
			unchecked {
				return this._speedupLogs;
			}
		}
		
		#endregion
		#region unusedReward
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> unusedRewardChanged;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _unusedReward = default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>);
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> unusedReward { get {
				return this._get_unusedReward();
			}
			 }
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_unusedReward() {
			unchecked {
				return this._unusedReward;
			}
		}
		
		#endregion
		#region version
		public event global::System.Action<int> versionChanged;
		
		/// <summary>
		/// Read on construction and overwritten by Dispatch through Runtime.toInt, which raises
		/// versionChanged each time.
		/// </summary>
		protected int _version = default(int);
		
		public int version { get {
				return this._get_version();
			}
			 }
		
		protected int _get_version() {
			unchecked {
				return this._version;
			}
		}
		
		#endregion
		#region war invitation
		/// <summary>
		/// Written more compactly than the regions above but behaves the same. The getter's missing
		/// unchecked block makes no difference to a plain field read.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation> warInvitationChanged;
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _warInvitation = (default(global::lanvetor.rambo.clanData.ClanWarInvitation));
		public global::lanvetor.rambo.clanData.ClanWarInvitation warInvitation{ get { return _get_warInvitation();} }
		protected global::lanvetor.rambo.clanData.ClanWarInvitation _get_warInvitation() {return _warInvitation;}
		#endregion
		
		/// <summary>
		/// Applies one change, where the top of path is the next field name and value is the new
		/// data. It returns true when this class or its base handled the change. For an unknown
		/// name it returns false with that name pushed back onto path. Example: a stack with
		/// "resources" above "gold" pops "resources", sees one more segment, and hands the stack,
		/// now holding only "gold", to the resources dictionary.
		/// </summary>
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				// The base class gets the first chance. If it handles the change, none of the
				// cases below run, so a name handled there is never seen here.
				if (base.Dispatch(path, value)) {
					return true;
				}
				// Stack.Pop throws InvalidOperationException on an empty stack, so callers must
				// supply at least one segment.
				string field = ((string)(path.Pop()));
				// hasNext tells apart replacing this field outright (no segments left) from
				// editing something inside it.
				bool hasNext = (path.Count > 0);
				switch (field) {
					case "ammoOverhead":
					{
						// A scalar has no inner parts, so a deeper path is rejected with an
						// exception instead of being silently ignored.
						if (!hasNext) {
							// A null value clears the field to a Nullable with no value; anything
							// else goes through Runtime.toInt.
							this._ammoOverhead = ((global::System.Nullable<int>) (value == null ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (int) global::haxe.lang.Runtime.toInt(value)) ));
							if (( this.ammoOverheadChanged != default(global::System.Action<global::System.Nullable<int>>) )) {
								( this.ammoOverheadChanged )(this._ammoOverhead);
							}
						}
						 else {
							// The message names the field, which tells which scalar got an
							// over-long path.
							throw new global::System.Exception("Invalid change dispatch: ammoOverhead");
						}
						
						break;
					}
					
					
					case "creationTime":
					{
						if (!hasNext) {
							this._creationTime = global::haxe.lang.Runtime.toDouble(value);
							if (( this.creationTimeChanged != default(global::System.Action<double>) )) {
								( this.creationTimeChanged )(this._creationTime);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: creationTime");
						}
						
						break;
					}
					
					
					case "donateLogs":
					{
						if (!hasNext) {
							unchecked {
								global::lanvetor.rambo.clanData.DonateLog[] _donateLogs1 = default(global::lanvetor.rambo.clanData.DonateLog[]);
								// Null clears the list. Otherwise a fresh array is built, so the
								// previous array is discarded rather than changed in place, and a
								// listener that kept it still sees the old entries.
								if ((value == null)) {
									_donateLogs1 = null;
								}
								else {
									unchecked {
										// The whole new list arrives as one Haxe Array; individual
										// log entries cannot be targeted by a path, because a
										// deeper path throws below.
										global::haxe.root.Array _this = ((global::haxe.root.Array) (value) ) ;
										global::lanvetor.rambo.clanData.DonateLog[] mapped = new global::lanvetor.rambo.clanData.DonateLog[_this.length];
										int index = ( ( global::System.Int32 )( ( _this.length - 1 ) ) ) ;
										while (( index >= 0 )) {
											mapped[index] = new global::lanvetor.rambo.clanData.DonateLog(_this.__get(index));
											index--;
										}
										
										_donateLogs1 = mapped;
									}
								}
								this._donateLogs = _donateLogs1;
							}
							
							// Fires after the assignment and passes the newly stored array, which
							// may be null.
							if (( this.donateLogsChanged != default(global::System.Action<global::lanvetor.rambo.clanData.DonateLog[]>) )) {
								( this.donateLogsChanged )(this._donateLogs);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: donateLogs");
						}
						
						break;
					}
					
					
					case "findingEnemy":
					{
						if (!hasNext) {
							// Same null-to-empty rule as ammoOverhead, converted to double.
							this._findingEnemy = ((global::System.Nullable<double>) (value == null ? default(global::System.Nullable<double>) : ((global::System.Nullable<double>) (double) global::haxe.lang.Runtime.toDouble(value)) ));
							if (( this.findingEnemyChanged != default(global::System.Action<global::System.Nullable<double>>) )) {
								( this.findingEnemyChanged )(this._findingEnemy);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: findingEnemy");
						}
						
						break;
					}
					
					
					case "lastFactoryTime":
					{
						if (!hasNext) {
							// Identical handling to findingEnemy: null clears the field, and a
							// deeper path throws.
							this._lastFactoryTime = ((global::System.Nullable<double>) (value == null ? default(global::System.Nullable<double>) : ((global::System.Nullable<double>) (double) global::haxe.lang.Runtime.toDouble(value)) ));
							if (( this.lastFactoryTimeChanged != default(global::System.Action<global::System.Nullable<double>>) )) {
								( this.lastFactoryTimeChanged )(this._lastFactoryTime);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: lastFactoryTime");
						}
						
						break;
					}
					
					
					case "lastWarResultInfo":
					{
						// With no segments left, the whole war-result object is replaced or set to
						// null and the event fires. With more segments, the rest of the path goes
						// to the current object's own Dispatch, so that object must already exist.
						// That branch raises no event here, ignores the nested return value, and
						// the case still reports true.
						if (!hasNext) {
							this._lastWarResultInfo = ( (( value == null )) ? (( global::lanvetor.rambo.gameData.ClanWarResultServiceData )(null)) : new global::lanvetor.rambo.gameData.ClanWarResultServiceData(value) );
							if (( this.lastWarResultInfoChanged != default(global::System.Action<global::lanvetor.rambo.gameData.ClanWarResultServiceData>) )) {
								( this.lastWarResultInfoChanged )(this._lastWarResultInfo);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.lastWarResultInfo ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "matchmakingExcludes":
					{
						if (!hasNext) {
							unchecked {
								string[] _matchmakingExcludes1 = default(string[]);
								if ((value == null)) {
									_matchmakingExcludes1 = null;
								}
								else {
									unchecked {
										global::haxe.root.Array _this1 = ((global::haxe.root.Array) (value) ) ;
										string[] mapped = new string[_this1.length];
										int index = ( ( global::System.Int32 )( ( _this1.length - 1 ) ) ) ;
										while (( index >= 0 )) {
											mapped[index] = global::haxe.lang.Runtime.toString(_this1.__get(index));
											index--;
										}
										
										_matchmakingExcludes1 = mapped;
									}
								}
								this._matchmakingExcludes = _matchmakingExcludes1;
							}
							
							if (( this.matchmakingExcludesChanged != default(global::System.Action<string[]>) )) {
								( this.matchmakingExcludesChanged )(this._matchmakingExcludes);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: matchmakingExcludes");
						}
						
						break;
					}
					
					
					case "matchmakingRating":
					{
						if (!hasNext) {
							// Runtime.toInt already yields an int; the two casts leave the value
							// unchanged.
							this._matchmakingRating = ((int) (int) global::haxe.lang.Runtime.toInt(value) );
							if (( this.matchmakingRatingChanged != default(global::System.Action<int>) )) {
								( this.matchmakingRatingChanged )(this._matchmakingRating);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: matchmakingRating");
						}
						
						break;
					}
					
					
					case "perkGradeResearch":
					{
						// Same replace-or-forward pattern as lastWarResultInfo: replace when the
						// path ends, otherwise forward into the existing PerkGradeResearch.
						if (!hasNext) {
							this._perkGradeResearch = ( (( value == null )) ? (( global::lanvetor.rambo.clanData.PerkGradeResearch )(null)) : new global::lanvetor.rambo.clanData.PerkGradeResearch(value) );
							if (( this.perkGradeResearchChanged != default(global::System.Action<global::lanvetor.rambo.clanData.PerkGradeResearch>) )) {
								( this.perkGradeResearchChanged )(this._perkGradeResearch);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.perkGradeResearch ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "perksTrees":
					{
						// Whole replacement builds a new two-level dictionary from the raw value.
						// ClanData_Dispatch_692__Fun_10 passes each outer key through unchanged,
						// and the Fun_7 holder converts each inner map. A longer path, for example
						// a tree name followed by a perk name, is forwarded to the existing outer
						// dictionary.
						if (!hasNext) {
							this._perksTrees = ( (( value == null )) ? (( global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> )(null)) : new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>(new global::System.Func<string, string>((ClanData_Dispatch_692__Fun_10.__hx_current ?? (ClanData_Dispatch_692__Fun_10.__hx_current = new ClanData_Dispatch_692__Fun_10())).Delegate), new global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>((ClanData_Dispatch_692__Fun_7.__hx_current ?? (ClanData_Dispatch_692__Fun_7.__hx_current = new ClanData_Dispatch_692__Fun_7())).Delegate), value) );
							if (( this.perksTreesChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>>) )) {
								( this.perksTreesChanged )(this._perksTrees);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.perksTrees ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "removed":
					{
						if (!hasNext) {
							// A null value clears removed to a Nullable with no value, which is
							// not the same as false.
							this._removed = ((global::System.Nullable<bool>) (value == null ? default(global::System.Nullable<bool>) : ((global::System.Nullable<bool>) (bool) global::haxe.lang.Runtime.toBool(value)) ));
							if (( this.removedChanged != default(global::System.Action<global::System.Nullable<bool>>) )) {
								( this.removedChanged )(this._removed);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: removed");
						}
						
						break;
					}
					
					
					case "requests":
					{
						if (!hasNext) {
							// Replaces or clears the whole request map, or forwards a keyed path
							// such as a single request id into the existing dictionary.
							this._requests = ( (( value == null )) ? (( global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest> )(null)) : new global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>(new global::System.Func<string, string>((ClanData_Dispatch_692__Fun_6.__hx_current ?? (ClanData_Dispatch_692__Fun_6.__hx_current = new ClanData_Dispatch_692__Fun_6())).Delegate), new global::System.Func<object, global::lanvetor.rambo.clanData.ClanJoinRequest>((ClanData_Dispatch_692__Fun_5.__hx_current ?? (ClanData_Dispatch_692__Fun_5.__hx_current = new ClanData_Dispatch_692__Fun_5())).Delegate), value) );
							if (( this.requestsChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.clanData.ClanJoinRequest, global::lanvetor.rambo.clanData.ClanJoinRequest>>) )) {
								( this.requestsChanged )(this._requests);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.requests ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "resourceLimits":
					{
						// Unlike perksTrees, requests and unusedReward, there is no null branch
						// here: value goes straight to the DispatchingDictionary constructor. The
						// resources case below works the same way.
						if (!hasNext) {
							this._resourceLimits = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_Dispatch_692__Fun_4.__hx_current ?? (ClanData_Dispatch_692__Fun_4.__hx_current = new ClanData_Dispatch_692__Fun_4())).Delegate), new global::System.Func<object, int>((ClanData_Dispatch_692__Fun_3.__hx_current ?? (ClanData_Dispatch_692__Fun_3.__hx_current = new ClanData_Dispatch_692__Fun_3())).Delegate), value);
							if (( this.resourceLimitsChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>) )) {
								( this.resourceLimitsChanged )(this._resourceLimits);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.resourceLimits ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "resources":
					{
						if (!hasNext) {
							// A fresh dictionary replaces the old one, so listeners holding the
							// previous instance stop seeing updates made through this field.
							this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_Dispatch_692__Fun_2.__hx_current ?? (ClanData_Dispatch_692__Fun_2.__hx_current = new ClanData_Dispatch_692__Fun_2())).Delegate), new global::System.Func<object, int>((ClanData_Dispatch_692__Fun_1.__hx_current ?? (ClanData_Dispatch_692__Fun_1.__hx_current = new ClanData_Dispatch_692__Fun_1())).Delegate), value);
							if (( this.resourcesChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>) )) {
								( this.resourcesChanged )(this._resources);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.resources ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "sentWarInvitation":
					{
						if (!hasNext) {
							// Same replace-or-forward pattern as the other nested objects;
							// forwarding needs a non-null sentWarInvitation.
							this._sentWarInvitation = ( (( value == null )) ? (( global::lanvetor.rambo.clanData.ClanWarInvitation )(null)) : new global::lanvetor.rambo.clanData.ClanWarInvitation(value) );
							if (( this.sentWarInvitationChanged != default(global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation>) )) {
								( this.sentWarInvitationChanged )(this._sentWarInvitation);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.sentWarInvitation ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "speedupLogs":
					{
						if (!hasNext) {
							// Mirrors donateLogs: null clears the field, otherwise a new
							// SpeedupLog array is built in source order.
							unchecked {
								global::lanvetor.rambo.clanData.SpeedupLog[] _speedupLogs1 = default(global::lanvetor.rambo.clanData.SpeedupLog[]);
								if ((value == null)) {
									_speedupLogs1 = null;
								}
								else {
									unchecked {
										global::haxe.root.Array _this2 = ((global::haxe.root.Array) (value) ) ;
										global::lanvetor.rambo.clanData.SpeedupLog[] mapped = new global::lanvetor.rambo.clanData.SpeedupLog[_this2.length];
										int index = ( ( global::System.Int32 )( ( _this2.length - 1 ) ) ) ;
										while (( index >= 0 )) {
											mapped[index] = new global::lanvetor.rambo.clanData.SpeedupLog(_this2.__get(index));
											index--;
										}
										
										_speedupLogs1 = mapped;
									}
								}
								this._speedupLogs = _speedupLogs1;
							}
							
							if (( this.speedupLogsChanged != default(global::System.Action<global::lanvetor.rambo.clanData.SpeedupLog[]>) )) {
								( this.speedupLogsChanged )(this._speedupLogs);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: speedupLogs");
						}
						
						break;
					}
					
					
					case "unusedReward":
					{
						if (!hasNext) {
							// Null clears the reward map; otherwise a new dictionary is built with
							// the Dispatch-side key mapper and int converter.
							this._unusedReward = ( (( value == null )) ? (( global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> )(null)) : new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((ClanData_Dispatch_692__Fun_0.__hx_current ?? (ClanData_Dispatch_692__Fun_0.__hx_current = new ClanData_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((ClanData_Dispatch_692__Fun.__hx_current ?? (ClanData_Dispatch_692__Fun.__hx_current = new ClanData_Dispatch_692__Fun())).Delegate), value) );
							if (( this.unusedRewardChanged != default(global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>) )) {
								( this.unusedRewardChanged )(this._unusedReward);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.unusedReward ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					case "version":
					{
						if (!hasNext) {
							// Non-nullable, so there is no null branch; value always goes through
							// Runtime.toInt.
							this._version = global::haxe.lang.Runtime.toInt(value);
							if (( this.versionChanged != default(global::System.Action<int>) )) {
								( this.versionChanged )(this._version);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: version");
						}
						
						break;
					}
					
					
					case "warInvitation":
					{
						if (!hasNext) {
							// default(ClanWarInvitation) is null here, because the
							// sentWarInvitation case casts null to this same type. So a null value
							// clears the field, just as in the other object cases.
							this._warInvitation = ( (( value == null )) ? (( global::lanvetor.rambo.clanData.ClanWarInvitation )(default(global::lanvetor.rambo.clanData.ClanWarInvitation))) : new global::lanvetor.rambo.clanData.ClanWarInvitation(value) );
							// The handler receives _warInvitation, the same backing field the
							// other cases read through this.
							if (( this.warInvitationChanged != default(global::System.Action<global::lanvetor.rambo.clanData.ClanWarInvitation>) )) {
								( this.warInvitationChanged )(_warInvitation);
							}
						}
						 else {
							( (global::elravan.clientapi.IDispatcher)( this.warInvitation ) ).Dispatch(path, value);
						}
						
						break;
					}
					
					
					// An unrecognised name is pushed back, so the stack is as base.Dispatch left
					// it, and false tells the caller this object did not handle the change.
					default:
					{
						( path ).Push(field);
						return false;
					}
					
				}
				
				// Every matched case ends here, including forwarded nested changes whose own
				// result was discarded.
				return true;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Wraps a pass-through string function as a Haxe Function object; Dispatch passes its Delegate
	/// as the key mapper when rebuilding perksTrees.
	/// </summary>
	public class ClanData_Dispatch_692__Fun_10 : global::haxe.lang.Function {
		/// <summary>
		/// One shared instance, created the first time a call site finds it null through the ??
		/// assignment and reused after that.
		/// </summary>
		public static global::lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_10 __hx_current;
		
		public ClanData_Dispatch_692__Fun_10() : base(1, 0) {
		}
		
		
		/// <summary>
		/// Entry point for dynamic one-argument calls. The argument arrives either as a double in
		/// __fn_float1 or as an object in __fn_dyn1; when __fn_dyn1 is Runtime.undefined, the
		/// double is turned into the key text instead.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k = ((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1));
				return this.Delegate(k);
			}
		}
		
		
		/// <summary>
		/// Returns the key unchanged, so dictionary keys keep exactly the text received.
		/// </summary>
		public string Delegate(string k) {
			unchecked {
				return k;
			}
		}
		
		
	}
	
	
	/// <summary>
	/// Same pass-through key mapping as ClanData_Dispatch_692__Fun_10, with its own cached
	/// __hx_current instance and the same rule for picking the number or object argument.
	/// </summary>
	public class ClanData_Dispatch_692__Fun_9 : global::haxe.lang.Function {
		public static global::lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_9 __hx_current;
		
		public ClanData_Dispatch_692__Fun_9() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				string k1 = ((global::haxe.lang.Runtime.undefined == __fn_dyn1) ? global::haxe.lang.Runtime.toString(__fn_float1) : global::haxe.lang.Runtime.toString(__fn_dyn1));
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
