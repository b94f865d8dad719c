/*
 * Holds a clan's state, read once from a loosely typed source object, and keeps it current from
 * incremental change messages. The constructor copies the scalar fields and builds child objects
 * for the member and hero dictionaries and, when present, for the map and war entries. Dispatch
 * then takes a stack of key segments plus a new value. It either replaces the matching field or
 * passes the rest of the path to the child that owns it, and raises that field's Changed event.
 * Within this class only the constructor and Dispatch assign fields, and the public properties are
 * read-only.
 */
using System;

namespace lanvetor.rambo.clanData
{
	/// <summary>
	/// Implements the same Dispatch contract it calls on its map, war and dictionary children, so
	/// one change path can be walked down through nested objects.
	/// </summary>
	public class ClanDataBase : elravan.clientapi.IDispatcher
	{
		protected string _clanBaseLocation;
		
		protected string _description;
		
		protected int _exp;
		
		/// <summary>
		/// Left null when the source has no heroes key, and set back to null by a direct dispatch
		/// of null, so readers must check it.
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> _heroes;
		
		protected string _id;
		
		protected int _logo;
		
		/// <summary>
		/// Null until the source or a later dispatch supplies a map.
		/// </summary>
		protected lanvetor.rambo.gameData.MapData _map;
		
		/// <summary>
		/// Built in the constructor with no presence check, unlike heroes, map and war.
		/// </summary>
		protected elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember> _members;
		
		protected int _minLevel;
		
		protected int _minRating;
		
		protected string _name;
		
		protected bool _open;
		
		protected int _rating;
		
		/// <summary>
		/// Null until the source or a later dispatch supplies a war entry.
		/// </summary>
		protected lanvetor.rambo.clanData.ClanWarData _war;
		
		protected int _warsTotal;
		
		protected int _warsWon;
		
		/// <summary>
		/// Reads each field by name from the dynamic source object. Numbers are fetched as doubles
		/// and cast to int, which truncates toward zero: a stored 12.9 becomes 12 and -3.7 becomes
		/// -3. Optional children are built only when Reflect.hasField finds their key. No Changed
		/// event is raised during construction.
		/// </summary>
		public ClanDataBase(object value)
		{
			this._clanBaseLocation = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "clanBaseLocation", 1064642652, true));
			this._description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			this._exp = ((int) (haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)) );
			// Without a heroes key the dictionary is skipped and the heroes property returns null.
			if (haxe.root.Reflect.hasField(value, "heroes"))
			{
				// Each function object is created on first need and cached in its static field, so
				// later constructions reuse the same instance.
				if (lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_2.__hx_current == null)
				{
					lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_2.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_2();
				}
				
				if (lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_1.__hx_current == null)
				{
					lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_1.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_1();
				}
				
				// The dictionary receives a key function, a factory that turns each raw entry into
				// a Hero, and the raw heroes data to load.
				this._heroes = new elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>(new System.Func<string, string>(lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_2.__hx_current.Delegate), new System.Func<object, lanvetor.rambo.gameData.Hero>(lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_1.__hx_current.Delegate), haxe.lang.Runtime.getField(value, "heroes", 138740456, true));
			}
			
			this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			this._logo = ((int) (haxe.lang.Runtime.getField_f(value, "logo", 1203216235, true)) );
			if (haxe.root.Reflect.hasField(value, "map"))
			{
				this._map = new lanvetor.rambo.gameData.MapData(haxe.lang.Runtime.getField(value, "map", 5442204, true));
			}
			
			if (lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_0.__hx_current == null)
			{
				lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_0.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_0();
			}
			
			if (lanvetor.rambo.clanData.ClanDataBase_new_692__Fun.__hx_current == null)
			{
				lanvetor.rambo.clanData.ClanDataBase_new_692__Fun.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_new_692__Fun();
			}
			
			// Members use their own cached key function and a factory that wraps each raw entry as
			// a ClanMember.
			this._members = new elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember>(new System.Func<string, string>(lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_0.__hx_current.Delegate), new System.Func<object, lanvetor.rambo.clanData.ClanMember>(lanvetor.rambo.clanData.ClanDataBase_new_692__Fun.__hx_current.Delegate), haxe.lang.Runtime.getField(value, "members", 443559129, true));
			this._minLevel = ((int) (haxe.lang.Runtime.getField_f(value, "minLevel", 1771733650, true)) );
			this._minRating = ((int) (haxe.lang.Runtime.getField_f(value, "minRating", 349320015, true)) );
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			this._open = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "open", 1236534218, true));
			this._rating = ((int) (haxe.lang.Runtime.getField_f(value, "rating", 998913053, true)) );
			if (haxe.root.Reflect.hasField(value, "war"))
			{
				this._war = new lanvetor.rambo.clanData.ClanWarData(haxe.lang.Runtime.getField(value, "war", 5939496, true));
			}
			
			this._warsTotal = ((int) (haxe.lang.Runtime.getField_f(value, "warsTotal", 1632514425, true)) );
			this._warsWon = ((int) (haxe.lang.Runtime.getField_f(value, "warsWon", 218907595, true)) );
		}
		
		
		/// <summary>
		/// Each event fires from Dispatch after its field has been replaced and carries the newly
		/// stored value. Nested changes forwarded to a child raise no event here.
		/// </summary>
		public event System.Action<int> warsWonChanged;
		
		public event System.Action<int> warsTotalChanged;
		
		public event System.Action<lanvetor.rambo.clanData.ClanWarData> warChanged;
		
		public event System.Action<int> ratingChanged;
		
		public event System.Action<bool> openChanged;
		
		public event System.Action<string> nameChanged;
		
		public event System.Action<int> minRatingChanged;
		
		public event System.Action<int> minLevelChanged;
		
		public event System.Action<elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember>> membersChanged;
		
		public event System.Action<lanvetor.rambo.gameData.MapData> mapChanged;
		
		public event System.Action<int> logoChanged;
		
		public event System.Action<string> idChanged;
		
		public event System.Action<elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>> heroesChanged;
		
		public event System.Action<int> expChanged;
		
		public event System.Action<string> descriptionChanged;
		
		public event System.Action<string> clanBaseLocationChanged;
		
		
		/// <summary>
		/// Every property reads through a protected _get_ method, so subclasses share the same
		/// access path, and none of them has a setter.
		/// </summary>
		public int warsWon
		{
			get
			{
				return this._get_warsWon();
			}
			
		}
		
		
		
		public int warsTotal
		{
			get
			{
				return this._get_warsTotal();
			}
			
		}
		
		
		
		public lanvetor.rambo.clanData.ClanWarData war
		{
			get
			{
				return this._get_war();
			}
			
		}
		
		
		
		public int rating
		{
			get
			{
				return this._get_rating();
			}
			
		}
		
		
		
		public bool open
		{
			get
			{
				return this._get_open();
			}
			
		}
		
		
		
		public string name
		{
			get
			{
				return this._get_name();
			}
			
		}
		
		
		
		public int minRating
		{
			get
			{
				return this._get_minRating();
			}
			
		}
		
		
		
		public int minLevel
		{
			get
			{
				return this._get_minLevel();
			}
			
		}
		
		
		
		public elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember> members
		{
			get
			{
				return this._get_members();
			}
			
		}
		
		
		
		public lanvetor.rambo.gameData.MapData map
		{
			get
			{
				return this._get_map();
			}
			
		}
		
		
		
		public int logo
		{
			get
			{
				return this._get_logo();
			}
			
		}
		
		
		
		public string id
		{
			get
			{
				return this._get_id();
			}
			
		}
		
		
		
		public elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> heroes
		{
			get
			{
				return this._get_heroes();
			}
			
		}
		
		
		
		public int exp
		{
			get
			{
				return this._get_exp();
			}
			
		}
		
		
		
		public string description
		{
			get
			{
				return this._get_description();
			}
			
		}
		
		
		
		public string clanBaseLocation
		{
			get
			{
				return this._get_clanBaseLocation();
			}
			
		}
		
		
		
		/// <summary>
		/// The getters hand back the stored reference itself. A nested dispatch therefore reaches
		/// the very object a caller already holds, while a whole-field replacement swaps in a new
		/// object and earlier holders keep the old one.
		/// </summary>
		protected string _get_clanBaseLocation()
		{
			return this._clanBaseLocation;
		}
		
		
		protected string _get_description()
		{
			return this._description;
		}
		
		
		protected int _get_exp()
		{
			return this._exp;
		}
		
		
		protected elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero> _get_heroes()
		{
			return this._heroes;
		}
		
		
		protected string _get_id()
		{
			return this._id;
		}
		
		
		protected int _get_logo()
		{
			return this._logo;
		}
		
		
		protected lanvetor.rambo.gameData.MapData _get_map()
		{
			return this._map;
		}
		
		
		protected elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember> _get_members()
		{
			return this._members;
		}
		
		
		protected int _get_minLevel()
		{
			return this._minLevel;
		}
		
		
		protected int _get_minRating()
		{
			return this._minRating;
		}
		
		
		protected string _get_name()
		{
			return this._name;
		}
		
		
		protected bool _get_open()
		{
			return this._open;
		}
		
		
		protected int _get_rating()
		{
			return this._rating;
		}
		
		
		protected lanvetor.rambo.clanData.ClanWarData _get_war()
		{
			return this._war;
		}
		
		
		protected int _get_warsTotal()
		{
			return this._warsTotal;
		}
		
		
		protected int _get_warsWon()
		{
			return this._warsWon;
		}
		
		
		/// <summary>
		/// Pops the top path segment and treats the change as nested when more segments remain, so
		/// the outermost key must be on top of the stack. Scalar keys accept only direct changes
		/// and throw when nested, while heroes, map, members and war pass the remaining path to
		/// their current object. Example: a stack with war above one inner key pops war, sees Count
		/// 1, and calls war.Dispatch with only the inner key left. A stack holding just rating sets
		/// _rating, raises ratingChanged and returns true. Unknown keys return false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			// An empty stack makes Pop throw InvalidOperationException, so callers must supply at
			// least one segment.
			string key = path.Pop();
			// Counted after the pop: zero means the value is for this key itself, and anything
			// more targets something inside it.
			bool nested = ( path.Count > 0 );
			switch (key)
			{
				case "clanBaseLocation":
				{
					// A scalar has no sub-fields, so a longer path is rejected with an exception
					// instead of being ignored.
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: clanBaseLocation");
					}
					
					// The field is assigned before the event fires, so handlers that read the
					// property see the new value.
					this._clanBaseLocation = haxe.lang.Runtime.toString(value);
					if (this.clanBaseLocationChanged != null)
					{
						this.clanBaseLocationChanged(this._clanBaseLocation);
					}
					
					break;
				}
				
				case "description":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: description");
					}
					
					this._description = haxe.lang.Runtime.toString(value);
					if (this.descriptionChanged != null)
					{
						this.descriptionChanged(this._description);
					}
					
					break;
				}
				
				case "exp":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: exp");
					}
					
					this._exp = haxe.lang.Runtime.toInt(value);
					if (this.expChanged != null)
					{
						this.expChanged(this._exp);
					}
					
					break;
				}
				
				case "heroes":
				{
					if (nested)
					{
						// The dictionary applies the rest of the path itself, and heroesChanged is
						// not raised for such inner changes.
						this.heroes.Dispatch(path, value);
						break;
					}
					
					// A direct change replaces the whole dictionary: null clears it, and anything
					// else is loaded into a fresh instance.
					if (value == null)
					{
						this._heroes = null;
					}
					else
					{
						// These cached function objects are separate from the ones the constructor
						// uses.
						if (lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_2.__hx_current == null)
						{
							lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_2.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_2();
						}
						
						if (lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_1.__hx_current == null)
						{
							lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_1.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_1();
						}
						
						this._heroes = new elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.gameData.Hero, lanvetor.rambo.gameData.Hero>(new System.Func<string, string>(lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_2.__hx_current.Delegate), new System.Func<object, lanvetor.rambo.gameData.Hero>(lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_1.__hx_current.Delegate), value);
					}
					
					// Raised for both clearing and replacement, carrying null in the first case.
					if (this.heroesChanged != null)
					{
						this.heroesChanged(this._heroes);
					}
					
					break;
				}
				
				case "id":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: id");
					}
					
					this._id = haxe.lang.Runtime.toString(value);
					if (this.idChanged != null)
					{
						this.idChanged(this._id);
					}
					
					break;
				}
				
				case "logo":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: logo");
					}
					
					this._logo = haxe.lang.Runtime.toInt(value);
					if (this.logoChanged != null)
					{
						this.logoChanged(this._logo);
					}
					
					break;
				}
				
				case "map":
				{
					if (nested)
					{
						// Forwarded like heroes, without raising mapChanged.
						this.map.Dispatch(path, value);
						break;
					}
					
					// Null clears the map and any other value builds a new MapData, so references
					// to the old one stop receiving dispatches.
					this._map = ( (value == null) ? (null) : (new lanvetor.rambo.gameData.MapData(value)) );
					if (this.mapChanged != null)
					{
						this.mapChanged(this._map);
					}
					
					break;
				}
				
				case "members":
				{
					if (nested)
					{
						this.members.Dispatch(path, value);
						break;
					}
					
					if (lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_0.__hx_current == null)
					{
						lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_0.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_0();
					}
					
					if (lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun.__hx_current == null)
					{
						lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun.__hx_current = new lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun();
					}
					
					// Any direct change rebuilds the members dictionary from value, and
					// membersChanged carries the new instance.
					this._members = new elravan.clientapi.DispatchingDictionary<string, lanvetor.rambo.clanData.ClanMember, lanvetor.rambo.clanData.ClanMember>(new System.Func<string, string>(lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun_0.__hx_current.Delegate), new System.Func<object, lanvetor.rambo.clanData.ClanMember>(lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun.__hx_current.Delegate), value);
					if (this.membersChanged != null)
					{
						this.membersChanged(this._members);
					}
					
					break;
				}
				
				case "minLevel":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: minLevel");
					}
					
					this._minLevel = haxe.lang.Runtime.toInt(value);
					if (this.minLevelChanged != null)
					{
						this.minLevelChanged(this._minLevel);
					}
					
					break;
				}
				
				case "minRating":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: minRating");
					}
					
					this._minRating = haxe.lang.Runtime.toInt(value);
					if (this.minRatingChanged != null)
					{
						this.minRatingChanged(this._minRating);
					}
					
					break;
				}
				
				case "name":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: name");
					}
					
					this._name = haxe.lang.Runtime.toString(value);
					if (this.nameChanged != null)
					{
						this.nameChanged(this._name);
					}
					
					break;
				}
				
				case "open":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: open");
					}
					
					this._open = haxe.lang.Runtime.toBool(value);
					if (this.openChanged != null)
					{
						this.openChanged(this._open);
					}
					
					break;
				}
				
				case "rating":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: rating");
					}
					
					this._rating = haxe.lang.Runtime.toInt(value);
					if (this.ratingChanged != null)
					{
						this.ratingChanged(this._rating);
					}
					
					break;
				}
				
				case "war":
				{
					if (nested)
					{
						this.war.Dispatch(path, value);
						break;
					}
					
					// Same replacement rule as map: null clears the field, and anything else
					// builds a new ClanWarData.
					this._war = ( (value == null) ? (null) : (new lanvetor.rambo.clanData.ClanWarData(value)) );
					if (this.warChanged != null)
					{
						this.warChanged(this._war);
					}
					
					break;
				}
				
				case "warsTotal":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: warsTotal");
					}
					
					this._warsTotal = haxe.lang.Runtime.toInt(value);
					if (this.warsTotalChanged != null)
					{
						this.warsTotalChanged(this._warsTotal);
					}
					
					break;
				}
				
				case "warsWon":
				{
					if (nested)
					{
						throw new System.Exception("Invalid change dispatch: warsWon");
					}
					
					this._warsWon = haxe.lang.Runtime.toInt(value);
					if (this.warsWonChanged != null)
					{
						this.warsWonChanged(this._warsWon);
					}
					
					break;
				}
				
				default:
				{
					// The key is pushed back so the stack is exactly as the caller passed it,
					// letting an override that calls this method try its own keys on the untouched
					// path.
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached only after a case handled the key, since rejected nested paths leave by
			// exception.
			return true;
		}
		
		
	}
}
