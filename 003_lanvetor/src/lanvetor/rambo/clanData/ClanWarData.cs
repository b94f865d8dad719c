/*
 * Holds the state of one clan war, including carrier timing and health, points, stage,
 * identifiers, the dead-hero flags and per-member war data, built from a dynamic record and then
 * kept current by path-based change dispatch. The constructor reads every field, but it reads
 * carrierAttackTime and deadHeroes only when present and leaves them null otherwise. The two keyed
 * collections are DispatchingDictionary instances built with cached key and value converter
 * functions. Dispatch either replaces a whole field or, for those two collections, forwards the
 * rest of the path into the existing dictionary. Every replacement raises the matching change
 * event.
 */
using System;
using elravan.clientapi;
using System.Collections.Generic;
using haxe.lang;
using lanvetor.rambo.clanData;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData : IDispatcher
	{
		
		public ClanWarData(object  @value)
		{
			// carrierAttackTime is optional: without the field the Nullable stays null rather than
			// becoming zero.
			if (global::haxe.root.Reflect.hasField(@value, "carrierAttackTime"))
			{
				this._carrierAttackTime = (( global::System.Nullable<double> )((global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(@value, "carrierAttackTime", 337643533, true)))) );
			}
			
			// deadHeroes is also optional; when absent, _deadHeroes stays null until a whole-value
			// dispatch supplies it.
			if (global::haxe.root.Reflect.hasField(@value, "deadHeroes"))
			{
				// The converter objects are created once and cached in their static __hx_current
				// fields, so later constructions reuse the same instances.
				lanvetor.rambo.clanData.ClanWarData_new_692__Fun_2 keyFun = lanvetor.rambo.clanData.ClanWarData_new_692__Fun_2.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_new_692__Fun_2.__hx_current = new lanvetor.rambo.clanData.ClanWarData_new_692__Fun_2());
				lanvetor.rambo.clanData.ClanWarData_new_692__Fun_1 valueFun = lanvetor.rambo.clanData.ClanWarData_new_692__Fun_1.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_new_692__Fun_1.__hx_current = new lanvetor.rambo.clanData.ClanWarData_new_692__Fun_1());
				// Keys pass through as strings and raw values are mapped to bool by
				// Runtime.toBool; the record's deadHeroes value is handed to the dictionary
				// constructor along with these two converters.
				this._deadHeroes = new global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, bool>(valueFun.Delegate), global::haxe.lang.Runtime.getField(@value, "deadHeroes", 2108577964, true));
			}
			
			// getField_f returns a double and the int cast truncates toward zero, so 250.9 becomes
			// 250; points and warId are read the same way.
			this._enemyCarrierHealth = ( ( int ) (global::haxe.lang.Runtime.getField_f(@value, "enemyCarrierHealth", 175390028, true)) );
			this._enemyClanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "enemyClanId", 1824470457, true));
			lanvetor.rambo.clanData.ClanWarData_new_692__Fun_0 memberKeyFun = lanvetor.rambo.clanData.ClanWarData_new_692__Fun_0.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_new_692__Fun_0.__hx_current = new lanvetor.rambo.clanData.ClanWarData_new_692__Fun_0());
			lanvetor.rambo.clanData.ClanWarData_new_692__Fun memberValueFun = lanvetor.rambo.clanData.ClanWarData_new_692__Fun.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_new_692__Fun.__hx_current = new lanvetor.rambo.clanData.ClanWarData_new_692__Fun());
			// members is read without a presence check, unlike deadHeroes; its value function
			// builds a ClanWarMember from a raw entry through the cached converter.
			this._members = new global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember>(new global::System.Func<string, string>(memberKeyFun.Delegate), new global::System.Func<object, lanvetor.rambo.clanData.ClanWarMember>(memberValueFun.Delegate), global::haxe.lang.Runtime.getField(@value, "members", 443559129, true));
			// multiplier and stageEndTime stay doubles with no truncation.
			this._multiplier = global::haxe.lang.Runtime.getField_f(@value, "multiplier", 18409345, true);
			// Runtime.toBool converts the raw flag; the same conversion is used when the flag is
			// dispatched later.
			this._ownCarrierDestroyed = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(@value, "ownCarrierDestroyed", 1579490599, true));
			this._points = ( ( int ) (global::haxe.lang.Runtime.getField_f(@value, "points", 1999508003, true)) );
			// stage is kept as a string from Runtime.toString; no set of allowed values is checked
			// here.
			this._stage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "stage", 67857086, true));
			this._stageEndTime = global::haxe.lang.Runtime.getField_f(@value, "stageEndTime", 913913450, true);
			this._uniqueId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(@value, "uniqueId", 1537898828, true));
			this._warId = ( ( int ) (global::haxe.lang.Runtime.getField_f(@value, "warId", 1159953187, true)) );
		}
		
		
		/// <summary>
		/// Null means no attack time came with the constructor record, or the last dispatch sent
		/// null.
		/// </summary>
		protected global::System.Nullable<double> _carrierAttackTime;
		
		/// <summary>
		/// Null until supplied; nested dispatches on deadHeroes need it to exist.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>> _deadHeroes;
		
		protected int _enemyCarrierHealth;
		
		protected string _enemyClanId;
		
		/// <summary>
		/// Replaced wholesale on a leaf dispatch, so a reference to the old dictionary stops
		/// receiving forwarded updates, which go to the new instance.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember> _members;
		
		protected double _multiplier;
		
		protected bool _ownCarrierDestroyed;
		
		protected int _points;
		
		protected string _stage;
		
		protected double _stageEndTime;
		
		protected string _uniqueId;
		
		protected int _warId;
		
		public event Action<global::System.Nullable<double>> carrierAttackTimeChanged;
		
		/// <summary>
		/// Raised with the new dictionary, or with null when a dispatch clears deadHeroes.
		/// </summary>
		public event Action<global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>>> deadHeroesChanged;
		
		public event Action<int> enemyCarrierHealthChanged;
		
		public event Action<string> enemyClanIdChanged;
		
		public event Action<global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember>> membersChanged;
		
		public event Action<double> multiplierChanged;
		
		public event Action<bool> ownCarrierDestroyedChanged;
		
		public event Action<int> pointsChanged;
		
		public event Action<string> stageChanged;
		
		public event Action<double> stageEndTimeChanged;
		
		public event Action<string> uniqueIdChanged;
		
		public event Action<int> warIdChanged;
		
		/// <summary>
		/// Public properties are getters only; every change to the state goes through Dispatch,
		/// which keeps the stored value and the change events in step.
		/// </summary>
		public global::System.Nullable<double> carrierAttackTime
		{
			get
			{
				return this._get_carrierAttackTime();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>> deadHeroes
		{
			get
			{
				return this._get_deadHeroes();
			}
		}
		
		
		public int enemyCarrierHealth
		{
			get
			{
				return this._get_enemyCarrierHealth();
			}
		}
		
		
		public string enemyClanId
		{
			get
			{
				return this._get_enemyClanId();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember> members
		{
			get
			{
				return this._get_members();
			}
		}
		
		
		public double multiplier
		{
			get
			{
				return this._get_multiplier();
			}
		}
		
		
		public bool ownCarrierDestroyed
		{
			get
			{
				return this._get_ownCarrierDestroyed();
			}
		}
		
		
		public int points
		{
			get
			{
				return this._get_points();
			}
		}
		
		
		public string stage
		{
			get
			{
				return this._get_stage();
			}
		}
		
		
		public double stageEndTime
		{
			get
			{
				return this._get_stageEndTime();
			}
		}
		
		
		public string uniqueId
		{
			get
			{
				return this._get_uniqueId();
			}
		}
		
		
		public int warId
		{
			get
			{
				return this._get_warId();
			}
		}
		
		
		protected global::System.Nullable<double> _get_carrierAttackTime()
		{
			return this._carrierAttackTime;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>> _get_deadHeroes()
		{
			return this._deadHeroes;
		}
		
		
		protected int _get_enemyCarrierHealth()
		{
			return this._enemyCarrierHealth;
		}
		
		
		protected string _get_enemyClanId()
		{
			return this._enemyClanId;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember> _get_members()
		{
			return this._members;
		}
		
		
		protected double _get_multiplier()
		{
			return this._multiplier;
		}
		
		
		protected bool _get_ownCarrierDestroyed()
		{
			return this._ownCarrierDestroyed;
		}
		
		
		protected int _get_points()
		{
			return this._points;
		}
		
		
		protected string _get_stage()
		{
			return this._stage;
		}
		
		
		protected double _get_stageEndTime()
		{
			return this._stageEndTime;
		}
		
		
		protected string _get_uniqueId()
		{
			return this._uniqueId;
		}
		
		
		protected int _get_warId()
		{
			return this._warId;
		}
		
		
		/// <summary>
		/// Consumes the top path segment. Example: a stack holding only "points" sets _points from
		/// value and raises pointsChanged. A stack with "members" on top and further segments below
		/// hands the remaining stack to members.Dispatch. An unknown top segment is pushed back and
		/// false is returned.
		/// </summary>
		public virtual bool Dispatch(Stack<string > path, object  value)
		{
			// An empty stack makes Pop throw InvalidOperationException, so at least one segment is
			// required.
			string step = path.Pop();
			// more is true when segments remain after this one, meaning the change targets
			// something inside the named field.
			bool more = path.Count > 0;
			switch (step)
			{
				
				case "carrierAttackTime":
				{
					if (!more)
					{
						this._carrierAttackTime = (( global::System.Nullable<double> )(( (value == null) ? default(global::System.Nullable<double>) : ((global::System.Nullable<double>)((global::haxe.lang.Runtime.toDouble(((object) (value) ))))) )) );
						if (carrierAttackTimeChanged != default(Action<global::System.Nullable<double>>))
						{
							this.carrierAttackTimeChanged(this._carrierAttackTime);
						}
					}
					else
					{
						// Scalar fields have nothing inside them, so any deeper path is rejected
						// with an exception rather than ignored.
						throw new global::System.Exception("Invalid change dispatch: carrierAttackTime");
					}
					
					break;
				}
				
				
				case "deadHeroes":
				{
					if (!more)
					{
						// A null value clears the dictionary, and the change event below still
						// fires, with null.
						if (value == null)
						{
							this._deadHeroes = null;
						}
						else
						{
							// These converters are separate classes from the constructor's but
							// convert keys and values the same way, so a replaced dictionary
							// behaves like one built at construction.
							lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_2 keyFun = lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_2.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_2.__hx_current = new lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_2());
							lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_1 valueFun = lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_1.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_1.__hx_current = new lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_1());
							this._deadHeroes = new global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>>(new global::System.Func<string, string>(keyFun.Delegate), new global::System.Func<object, bool>(valueFun.Delegate), value);
						}
						
						if (deadHeroesChanged != default(Action<global::elravan.clientapi.DispatchingDictionary<string, bool, global::System.Nullable<bool>>>))
						{
							this.deadHeroesChanged(this._deadHeroes);
						}
					}
					else
					{
						// Deeper paths go to the current dictionary through the property, so
						// deadHeroes must have been supplied earlier. The nested return value is
						// ignored and this method still reports true.
						this.deadHeroes.Dispatch(((Stack<string>) (path) ), ((object) (value) ));
					}
					
					break;
				}
				
				
				case "enemyCarrierHealth":
				{
					if (!more)
					{
						// Values are converted with Runtime.toInt and cast, so updates follow the
						// same integer rule as construction.
						this._enemyCarrierHealth = ( ( int ) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
						if (enemyCarrierHealthChanged != default(Action<int>))
						{
							this.enemyCarrierHealthChanged(this._enemyCarrierHealth);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: enemyCarrierHealth");
					}
					
					break;
				}
				
				
				case "enemyClanId":
				{
					if (!more)
					{
						this._enemyClanId = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (enemyClanIdChanged != default(Action<string>))
						{
							this.enemyClanIdChanged(this._enemyClanId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: enemyClanId");
					}
					
					break;
				}
				
				
				case "members":
				{
					if (!more)
					{
						// Unlike deadHeroes, there is no null check here: the value, null or not,
						// is passed straight to a new DispatchingDictionary.
						lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_0 memberKeyFun = lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_0.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_0.__hx_current = new lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun_0());
						lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun memberValueFun = lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun.__hx_current ?? (lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun.__hx_current = new lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun());
						this._members = new global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember>(new global::System.Func<string, string>(memberKeyFun.Delegate), new global::System.Func<object, lanvetor.rambo.clanData.ClanWarMember>(memberValueFun.Delegate), value);
						if (membersChanged != default(Action<global::elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanWarMember, lanvetor.rambo.clanData.ClanWarMember>>))
						{
							this.membersChanged(this._members);
						}
					}
					else
					{
						// membersChanged fires only when the whole dictionary is replaced, not for
						// these forwarded changes.
						this.members.Dispatch(((Stack<string>) (path) ), ((object) (value) ));
					}
					
					break;
				}
				
				
				case "multiplier":
				{
					if (!more)
					{
						this._multiplier = global::haxe.lang.Runtime.toDouble(value);
						if (multiplierChanged != default(Action<double>))
						{
							this.multiplierChanged(this._multiplier);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: multiplier");
					}
					
					break;
				}
				
				
				case "ownCarrierDestroyed":
				{
					if (!more)
					{
						this._ownCarrierDestroyed = global::haxe.lang.Runtime.toBool(((object) (value) ));
						if (ownCarrierDestroyedChanged != default(Action<bool>))
						{
							this.ownCarrierDestroyedChanged(this._ownCarrierDestroyed);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: ownCarrierDestroyed");
					}
					
					break;
				}
				
				
				case "points":
				{
					if (!more)
					{
						// The Runtime.toInt result is cast to int before storing, matching the
						// constructor's integer read of points.
						this._points = ( ( int ) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
						if (pointsChanged != default(Action<int>))
						{
							this.pointsChanged(this._points);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: points");
					}
					
					break;
				}
				
				
				case "stage":
				{
					if (!more)
					{
						this._stage = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (stageChanged != default(Action<string>))
						{
							this.stageChanged(this._stage);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stage");
					}
					
					break;
				}
				
				
				case "stageEndTime":
				{
					if (!more)
					{
						// stageEndTime stays a double, so fractional values survive both
						// construction and updates.
						this._stageEndTime = global::haxe.lang.Runtime.toDouble(value);
						if (stageEndTimeChanged != default(Action<double>))
						{
							this.stageEndTimeChanged(this._stageEndTime);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: stageEndTime");
					}
					
					break;
				}
				
				
				case "uniqueId":
				{
					if (!more)
					{
						this._uniqueId = global::haxe.lang.Runtime.toString(((object) (value) ));
						if (uniqueIdChanged != default(Action<string>))
						{
							this.uniqueIdChanged(this._uniqueId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: uniqueId");
					}
					
					break;
				}
				
				
				case "warId":
				{
					if (!more)
					{
						// warId uses the same toInt-and-cast conversion as points and
						// enemyCarrierHealth.
						this._warId = ( ( int ) (global::haxe.lang.Runtime.toInt(((object) (value) ))) );
						if (warIdChanged != default(Action<int>))
						{
							this.warIdChanged(this._warId);
						}
					}
					else
					{
						throw new global::System.Exception("Invalid change dispatch: warId");
					}
					
					break;
				}
				
				
				default:
				{
					// Putting the segment back leaves the stack as it arrived, letting the caller
					// offer it to another dispatcher.
					path.Push(step);
					return false;
				}
				
			}
			
			// Reached for every recognised segment, including forwarded ones whose nested result
			// was not checked.
			return true;
		}
		
		
		private static System.Collections.Generic.Dictionary<string, int> __hx_reflections;
	}
}
