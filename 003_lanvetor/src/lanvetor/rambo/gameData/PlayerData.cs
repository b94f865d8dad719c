/*
 * Builds a typed, observable player record from a loosely typed object and then keeps it current
 * through path-based change messages. The constructor reads userId and player unconditionally and
 * every other member only when Reflect.hasField finds it. Raw values become strings, ints,
 * doubles, Nullable values, typed views, arrays or keyed DispatchingDictionary collections through
 * ViewTools and the Haxe runtime converters. Dispatch then consumes one key from a path stack. If
 * that key is the last one, it replaces the whole member and raises the matching Changed event;
 * otherwise it hands the rest of the path to that member's own IDispatcher. The small
 * haxe.lang.Function subclasses each wrap one single-argument conversion of the same kinds that
 * the constructor and Dispatch write inline as lambdas.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object that turns one key into an int by parsing its text. This is the same
	/// expression the constructor applies to the string keys of heroes, squads, battleReports and
	/// both levels of clanWarSquads.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_56 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_56 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_56() : base(1, 1) {
		}
		
		
		/// <summary>
		/// A one-argument call arrives on two channels, a boxed object and a raw double. When the
		/// object slot holds Runtime.undefined, the argument travelled on the double channel, so
		/// that number is boxed and passed through Runtime.toString before parsing; otherwise the
		/// object itself is converted to text.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k2 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   // Delegate returns an int, which C# widens to this method's double return type, so
			   // a key "42" reaches the caller as 42.0.
			   return Delegate(k2);
		}
		
		
		/// <summary>
		/// Std.parseInt reads the text as an integer and Runtime.toInt turns its result into a
		/// plain int; for example "17" yields 17.
		/// </summary>
		public   int Delegate(string k2) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k2));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object that coerces a single value to double. It is the same step the constructor
	/// and Dispatch apply to each value of clanJoinCooldowns and buffs.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_53 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_53 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_53() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Uses the boxed raw double when the object argument is the undefined marker, and the
		/// object as is otherwise. A caller passing 2.5 unboxed and one passing a boxed 2.5 both
		/// reach Delegate with 2.5.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v3 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v3);
		}
		
		
		public   double Delegate(object v3) {
			   return haxe.lang.Runtime.toDouble(v3);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object that coerces one value to int. This matches the value conversion of the
	/// int-valued dictionaries such as heroParts, levels, chests and resourceLimits.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_49 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_49 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_49() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Same two-channel choice as the double converter: the undefined marker in the object slot
		/// means the real argument is the raw double, which is boxed here so Delegate sees one
		/// object either way.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v5 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v5);
		}
		
		
		/// <summary>
		/// Runtime.toInt produces the int, which widens back to double at the invoke boundary, so a
		/// value 9 is returned as 9.0.
		/// </summary>
		public   int Delegate(object v5) {
			   return haxe.lang.Runtime.toInt(v5);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Another int-coercion function object; apart from the local's name, its body matches the one
	/// above.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_47 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_47 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_47() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Falls back to the boxed double only when the object slot equals Runtime.undefined; any
		/// other object goes straight to Delegate.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v6 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v6);
		}
		
		
		/// <summary>
		/// A boxed int 12 passes through Runtime.toInt as 12 and leaves the invoke method as 12.0.
		/// </summary>
		public   int Delegate(object v6) {
			   return haxe.lang.Runtime.toInt(v6);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Double-coercion function object with the same conversion as the value lambdas of
	/// clanJoinCooldowns and buffs.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_45 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_45 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_45() : base(1, 1) {
		}
		
		
		/// <summary>
		/// When the object slot is the undefined marker, the double parameter is the real argument
		/// and is boxed for Delegate.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v7 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v7);
		}
		
		
		public   double Delegate(object v7) {
			   return haxe.lang.Runtime.toDouble(v7);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Int-coercion function object, the same expression as the value lambda for the int
	/// dictionaries built in the constructor.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_42 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_42 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_42() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Selects between the two argument channels before conversion, so Delegate only ever sees
		/// an object.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v9 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v9);
		}
		
		
		/// <summary>
		/// A value 250 comes back as the int 250, then widens to 250.0 in the invoke method.
		/// </summary>
		public   int Delegate(object v9) {
			   return haxe.lang.Runtime.toInt(v9);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object converting one dynamic value to int through Runtime.toInt.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_39 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_39 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_39() : base(1, 1) {
		}
		
		
		/// <summary>
		/// The undefined marker decides the channel: marker present means the number came as the
		/// raw double parameter.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v10 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v10);
		}
		
		
		/// <summary>
		/// For a boxed int 4, the result is 4, which the caller receives as 4.0.
		/// </summary>
		public   int Delegate(object v10) {
			   return haxe.lang.Runtime.toInt(v10);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object parsing a text key into an int, the same key conversion used for int-keyed
	/// dictionaries such as squads.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_38 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_38 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_38() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Both channels end up as text: a raw double is boxed and stringified, and any other
		/// object is stringified directly before parsing.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k11 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k11);
		}
		
		
		/// <summary>
		/// Parses with Std.parseInt and coerces with Runtime.toInt; the key "3" becomes 3, and the
		/// invoke method returns 3.0.
		/// </summary>
		public   int Delegate(string k11) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k11));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Another key-parsing function object that turns a text key into an int.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_37 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_37 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_37() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Runtime.toString runs on whichever channel carried the argument, so Delegate always
		/// receives a string.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k12 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k12);
		}
		
		
		/// <summary>
		/// For example "105" parses to 105; the int result is widened to double by the invoke
		/// method.
		/// </summary>
		public   int Delegate(string k12) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k12));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object coercing one value to int, like the value lambda for levels or chests.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_33 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_33 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_33() : base(1, 1) {
		}
		
		
		/// <summary>
		/// The raw double is used only when the object argument is the undefined marker.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v13 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v13);
		}
		
		
		/// <summary>
		/// A boxed 60 converts to 60 here and returns from the invoke method as 60.0.
		/// </summary>
		public   int Delegate(object v13) {
			   return haxe.lang.Runtime.toInt(v13);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Int-coercion function object of the same form as the others in this file.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_31 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_31 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_31() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Boxes the raw double when the object slot carries the undefined marker, otherwise
		/// forwards the object.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v14 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v14);
		}
		
		
		/// <summary>
		/// Runtime.toInt supplies the int; an input of 1 yields 1, widened to 1.0 by the caller.
		/// </summary>
		public   int Delegate(object v14) {
			   return haxe.lang.Runtime.toInt(v14);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key-parsing function object converting the text of a dictionary key into an int.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_30 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_30 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_30() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Chooses the argument channel, then turns the chosen value into text for Std.parseInt.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k15 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k15);
		}
		
		
		/// <summary>
		/// "8" parses to 8 and is coerced by Runtime.toInt; the invoke method then returns 8.0.
		/// </summary>
		public   int Delegate(string k15) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k15));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Int-coercion function object matching the value conversion used by int-valued dictionaries.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_25 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_25 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_25() : base(1, 1) {
		}
		
		
		/// <summary>
		/// The undefined marker in the object slot selects the raw double parameter instead.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v17 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v17);
		}
		
		
		/// <summary>
		/// Converts with Runtime.toInt; a boxed 15 gives 15.
		/// </summary>
		public   int Delegate(object v17) {
			   return haxe.lang.Runtime.toInt(v17);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object that coerces its single argument to int.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_21 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_21 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_21() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Same channel selection as the other single-argument converters here.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v19 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v19);
		}
		
		
		/// <summary>
		/// A boxed 2 becomes 2, returned to the caller as 2.0 after widening.
		/// </summary>
		public   int Delegate(object v19) {
			   return haxe.lang.Runtime.toInt(v19);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Int-coercion function object built on Runtime.toInt.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_17 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_17 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_17() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Boxes the raw double only if the object argument is the undefined marker.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v21 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v21);
		}
		
		
		/// <summary>
		/// A boxed 30 returns 30 from here and 30.0 from the invoke method.
		/// </summary>
		public   int Delegate(object v21) {
			   return haxe.lang.Runtime.toInt(v21);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Function object for a single int coercion, of the same form as its neighbours.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_15 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_15 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_15() : base(1, 1) {
		}
		
		
		/// <summary>
		/// The object argument wins unless it is the undefined marker, in which case the raw double
		/// is boxed and used.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v22 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v22);
		}
		
		
		/// <summary>
		/// Runtime.toInt gives the int; an input of 11 yields 11.
		/// </summary>
		public   int Delegate(object v22) {
			   return haxe.lang.Runtime.toInt(v22);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Int-coercion function object; its invoke and Delegate pair follows the same pattern as the
	/// classes above.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_13 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_13 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_13() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Chooses between the two argument channels using the undefined marker before converting.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v23 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v23);
		}
		
		
		/// <summary>
		/// A boxed 6 becomes 6 here; the invoke method widens it to 6.0.
		/// </summary>
		public   int Delegate(object v23) {
			   return haxe.lang.Runtime.toInt(v23);
		}
		
		
	}
}


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The player's own state (state.self).
	/// </summary>
	public class PlayerData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// value is read by field name through the Haxe runtime. Every member except userId and
		/// player is read only when Reflect.hasField reports the field, so a missing field leaves
		/// its member at the C# default: null for references and Nullable types, and 0 for
		/// tzOffset. No Changed event is raised during construction.
		/// </summary>
		public PlayerData(object value) {
			// userId is read without a presence check; Runtime.toString turns whatever is stored
			// there into text.
			this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			// player is also read unconditionally. ViewTools.toView receives a factory that builds
			// a Player from the raw object.
			this._player = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Player>(global::haxe.lang.Runtime.getField(value, "player", 934865761, true), o => new global::lanvetor.rambo.gameData.Player(o));
			// This block and every one after it tests presence first. A member skipped here stays
			// null until Dispatch replaces it whole, so a nested path into it has nothing to
			// forward to.
			if (global::haxe.root.Reflect.hasField(value, "options")) {
				// Wrapped as a PlayerOptions view by the same toView and factory pattern as
				// player.
				this._options = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.PlayerOptions>(global::haxe.lang.Runtime.getField(value, "options", 1610494814, true), o => new global::lanvetor.rambo.gameData.PlayerOptions(o));
			}
			// heroes is an int-keyed dictionary of Hero views.
			if (global::haxe.root.Reflect.hasField(value, "heroes")) {
				// Keys arrive as text and are parsed, so a raw field "12" becomes key 12. Each
				// value is wrapped as a Hero. The trailing default(...) argument carries no data
				// from value; the two lambdas are what shape every entry.
				this._heroes = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "heroes", 138740456, true), (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Hero>(x, o => new global::lanvetor.rambo.gameData.Hero(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>));
			}
			// Single nested view for the free chest data.
			if (global::haxe.root.Reflect.hasField(value, "freeChest")) {
				this._freeChest = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.FreeChestData>(global::haxe.lang.Runtime.getField(value, "freeChest", 663620213, true), o => new global::lanvetor.rambo.gameData.FreeChestData(o));
			}
			// Two levels of int-keyed dictionaries. An outer key such as "2" maps to an inner
			// dictionary whose keys, for example "0", map to ClanWarSquad views, so the result is
			// addressed as clanWarSquads[2][0].
			if (global::haxe.root.Reflect.hasField(value, "clanWarSquads")) {
				// The inner toDict repeats the key parse and adds the view factory; the outer
				// value lambda therefore returns a whole DispatchingDictionary per outer key.
				this._clanWarSquads = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "clanWarSquads", 414590219, true), (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toDict(x, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ClanWarSquad>(x, o => new global::lanvetor.rambo.gameData.ClanWarSquad(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>)), default(global::elravan.clientapi.DispatchingDictionary<int, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>>));
			}
			// Wrapped as a MissionsData view.
			if (global::haxe.root.Reflect.hasField(value, "missions")) {
				this._missions = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MissionsData>(global::haxe.lang.Runtime.getField(value, "missions", 1621328551, true), o => new global::lanvetor.rambo.gameData.MissionsData(o));
			}
			// Wrapped as a GlobalMap view.
			if (global::haxe.root.Reflect.hasField(value, "globalMap")) {
				this._globalMap = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.GlobalMap>(global::haxe.lang.Runtime.getField(value, "globalMap", 1487753465, true), o => new global::lanvetor.rambo.gameData.GlobalMap(o));
			}
			// Wrapped as an OffersData view.
			if (global::haxe.root.Reflect.hasField(value, "offers")) {
				this._offers = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.OffersData>(global::haxe.lang.Runtime.getField(value, "offers", 1614086999, true), o => new global::lanvetor.rambo.gameData.OffersData(o));
			}
			// Stored as text via Runtime.toString; an absent field leaves clanId null.
			if (global::haxe.root.Reflect.hasField(value, "clanId")) {
				this._clanId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanId", 84724049, true));
			}
			// Text member, read the same way as clanId.
			if (global::haxe.root.Reflect.hasField(value, "clanRole")) {
				this._clanRole = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanRole", 2127176300, true));
			}
			// Text member, present only when the field exists in value.
			if (global::haxe.root.Reflect.hasField(value, "clanRequestId")) {
				this._clanRequestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "clanRequestId", 1665310292, true));
			}
			// String keys are kept as given and values are coerced to double. The dictionary's
			// third type argument is Nullable<double>, the nullable form of its value type.
			if (global::haxe.root.Reflect.hasField(value, "clanJoinCooldowns")) {
				this._clanJoinCooldowns = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "clanJoinCooldowns", 58590056, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toDouble(x), default(global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>));
			}
			// Wrapped as a BlackMarketState view.
			if (global::haxe.root.Reflect.hasField(value, "blackMarketState")) {
				this._blackMarketState = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BlackMarketState>(global::haxe.lang.Runtime.getField(value, "blackMarketState", 704762678, true), o => new global::lanvetor.rambo.gameData.BlackMarketState(o));
			}
			// Wrapped as an InvitesData view.
			if (global::haxe.root.Reflect.hasField(value, "invites")) {
				this._invites = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.InvitesData>(global::haxe.lang.Runtime.getField(value, "invites", 1083678346, true), o => new global::lanvetor.rambo.gameData.InvitesData(o));
			}
			// String keys kept verbatim and each value coerced with Runtime.toInt; third type
			// argument Nullable<int>.
			if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumables")) {
				this._heroBoostConsumables = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "heroBoostConsumables", 758636583, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Same string-to-int dictionary shape as heroBoostConsumables.
			if (global::haxe.root.Reflect.hasField(value, "heroParts")) {
				this._heroParts = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "heroParts", 2041093830, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Another string-to-int dictionary built with the same key and value lambdas.
			if (global::haxe.root.Reflect.hasField(value, "reputation")) {
				this._reputation = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "reputation", 1779036217, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Text member read with Runtime.toString.
			if (global::haxe.root.Reflect.hasField(value, "primaryMap")) {
				this._primaryMap = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "primaryMap", 1995130874, true));
			}
			// Text member, paired in form with primaryMap.
			if (global::haxe.root.Reflect.hasField(value, "primaryLocation")) {
				this._primaryLocation = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "primaryLocation", 1648163863, true));
			}
			// Int-keyed dictionary of BattleReport views. A raw key "5" is parsed to 5 before the
			// report is wrapped.
			if (global::haxe.root.Reflect.hasField(value, "battleReports")) {
				this._battleReports = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "battleReports", 755030759, true), (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BattleReport>(x, o => new global::lanvetor.rambo.gameData.BattleReport(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.BattleReport, global::lanvetor.rambo.gameData.BattleReport>));
			}
			// String-to-int dictionary of the same shape as heroParts.
			if (global::haxe.root.Reflect.hasField(value, "clanWarReward")) {
				this._clanWarReward = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "clanWarReward", 1256082433, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// String keys are kept; each value becomes an AchievementState view through its
			// factory.
			if (global::haxe.root.Reflect.hasField(value, "achievements")) {
				this._achievements = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "achievements", 107716900, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.AchievementState>(x, o => new global::lanvetor.rambo.gameData.AchievementState(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.AchievementState, global::lanvetor.rambo.gameData.AchievementState>));
			}
			// String-to-int dictionary, converted entry by entry with Runtime.toInt.
			if (global::haxe.root.Reflect.hasField(value, "levels")) {
				this._levels = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "levels", 609205871, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Text member read only if present.
			if (global::haxe.root.Reflect.hasField(value, "tutorialStage")) {
				this._tutorialStage = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tutorialStage", 1499459136, true));
			}
			// Text member read only if present.
			if (global::haxe.root.Reflect.hasField(value, "tutorialCapturedCellId")) {
				this._tutorialCapturedCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "tutorialCapturedCellId", 1522355737, true));
			}
			// toNullableInt keeps a Nullable<int>, so an absent field and a stored 0 remain
			// distinguishable.
			if (global::haxe.root.Reflect.hasField(value, "tutorDoneSessionNumber")) {
				this._tutorDoneSessionNumber = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "tutorDoneSessionNumber", 1077213255, true));
			}
			// Wrapped as a Tournament view.
			if (global::haxe.root.Reflect.hasField(value, "tournament")) {
				this._tournament = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Tournament>(global::haxe.lang.Runtime.getField(value, "tournament", 1585520105, true), o => new global::lanvetor.rambo.gameData.Tournament(o));
			}
			// Int-keyed dictionary of Squad views; the key "1" becomes 1.
			if (global::haxe.root.Reflect.hasField(value, "squads")) {
				this._squads = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "squads", 1492251769, true), (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Squad>(x, o => new global::lanvetor.rambo.gameData.Squad(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>));
			}
			// String-to-int dictionary with the same conversions as levels.
			if (global::haxe.root.Reflect.hasField(value, "resourceLimits")) {
				this._resourceLimits = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "resourceLimits", 404853830, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// String-to-double dictionary with the same conversions as clanJoinCooldowns.
			if (global::haxe.root.Reflect.hasField(value, "buffs")) {
				this._buffs = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "buffs", 988319552, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toDouble(x), default(global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>));
			}
			// String-keyed dictionary whose values are ResearchItem views.
			if (global::haxe.root.Reflect.hasField(value, "units")) {
				this._units = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "units", 652700015, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
			}
			// Same ResearchItem dictionary shape as units, read from its own field.
			if (global::haxe.root.Reflect.hasField(value, "actions")) {
				this._actions = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "actions", 1731068925, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
			}
			// Third ResearchItem dictionary, built exactly like units and actions.
			if (global::haxe.root.Reflect.hasField(value, "mines")) {
				this._mines = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "mines", 141062784, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
			}
			// Nullable int read through toNullableInt.
			if (global::haxe.root.Reflect.hasField(value, "sessionNumber")) {
				this._sessionNumber = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "sessionNumber", 294139583, true));
			}
			// Nullable int, distinct from sessionNumber only by field name.
			if (global::haxe.root.Reflect.hasField(value, "dailySession")) {
				this._dailySession = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "dailySession", 1228020861, true));
			}
			// Unlike the Nullable int members, tzOffset is a plain int. A missing field and an
			// offset of 0 both leave it at 0.
			if (global::haxe.root.Reflect.hasField(value, "tzOffset")) {
				// Runtime.toInt is applied with no null guard in this expression; Dispatch, by
				// contrast, maps a null value to 0 explicitly.
				this._tzOffset = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "tzOffset", 1357535673, true));
			}
			// Wrapped as an AirportData view.
			if (global::haxe.root.Reflect.hasField(value, "airport")) {
				this._airport = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.AirportData>(global::haxe.lang.Runtime.getField(value, "airport", 723879691, true), o => new global::lanvetor.rambo.gameData.AirportData(o));
			}
			// String-to-int dictionary built the same way as chests.
			if (global::haxe.root.Reflect.hasField(value, "clanDonateResources")) {
				this._clanDonateResources = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "clanDonateResources", 1731559744, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Nullable int read through toNullableInt.
			if (global::haxe.root.Reflect.hasField(value, "clanDonateLimitResets")) {
				this._clanDonateLimitResets = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "clanDonateLimitResets", 782726010, true));
			}
			// toNullableDouble keeps the member nullable, so absence is not confused with 0.0.
			if (global::haxe.root.Reflect.hasField(value, "clanDonateTime")) {
				this._clanDonateTime = global::lanvetor.ViewTools.toNullableDouble(global::haxe.lang.Runtime.getField(value, "clanDonateTime", 533635218, true));
			}
			// Two levels of string-keyed dictionaries. Each outer key maps to an inner
			// string-to-int dictionary, so a perk count is reached as clanPerksTrees[tree][perk];
			// the inner value lambda names its argument y.
			if (global::haxe.root.Reflect.hasField(value, "clanPerksTrees")) {
				this._clanPerksTrees = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "clanPerksTrees", 1311026886, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toDict(x, (string k) => k, (object y) => global::haxe.lang.Runtime.toInt(y), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>)), default(global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>));
			}
			// String-keyed dictionary whose values are InboxMessage views.
			if (global::haxe.root.Reflect.hasField(value, "inboxMessages")) {
				this._inboxMessages = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "inboxMessages", 24930866, true), (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.InboxMessage>(x, o => new global::lanvetor.rambo.gameData.InboxMessage(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.InboxMessage, global::lanvetor.rambo.gameData.InboxMessage>));
			}
			// String-to-int dictionary; each value is coerced with Runtime.toInt.
			if (global::haxe.root.Reflect.hasField(value, "chests")) {
				this._chests = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "chests", 974865042, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// String-to-int dictionary of counts, keyed by the raw field names.
			if (global::haxe.root.Reflect.hasField(value, "videoOffersViewCounts")) {
				this._videoOffersViewCounts = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "videoOffersViewCounts", 4784603, true), (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
			}
			// Built with toArray, not toDict. Each element becomes a PrizeReward view, and the
			// result is a plain array with no dispatcher of its own.
			if (global::haxe.root.Reflect.hasField(value, "videoOfferRewards")) {
				this._videoOfferRewards = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.prizeReward.PrizeReward>(global::haxe.lang.Runtime.getField(value, "videoOfferRewards", 963117315, true), x => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.prizeReward.PrizeReward>(x, o => new global::lanvetor.rambo.prizeReward.PrizeReward(o)));
			}
			// Array of OpenChestResultInfo views, created by the same toArray and toView pairing.
			if (global::haxe.root.Reflect.hasField(value, "openChestResults")) {
				this._openChestResults = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.gameData.OpenChestResultInfo>(global::haxe.lang.Runtime.getField(value, "openChestResults", 635206431, true), x => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.OpenChestResultInfo>(x, o => new global::lanvetor.rambo.gameData.OpenChestResultInfo(o)));
			}
			// Text member read with Runtime.toString.
			if (global::haxe.root.Reflect.hasField(value, "videoOfferRewardAdContentId")) {
				this._videoOfferRewardAdContentId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "videoOfferRewardAdContentId", 273125505, true));
			}
			// The value lambda is the identity, so the entries keep the raw objects from value
			// without typed conversion.
			if (global::haxe.root.Reflect.hasField(value, "preprocessedPrizes")) {
				this._preprocessedPrizes = global::lanvetor.ViewTools.toDict(global::haxe.lang.Runtime.getField(value, "preprocessedPrizes", 771630092, true), (string k) => k, (object x) => x, default(global::elravan.clientapi.DispatchingDictionary<string, object, object>));
			}
			// toNullableBool keeps three states: true, false, or null when the value is null.
			if (global::haxe.root.Reflect.hasField(value, "facebookRewardReceived")) {
				this._facebookRewardReceived = global::lanvetor.ViewTools.toNullableBool(global::haxe.lang.Runtime.getField(value, "facebookRewardReceived", 505246102, true));
			}
			// Nullable double read through toNullableDouble.
			if (global::haxe.root.Reflect.hasField(value, "registerDate")) {
				this._registerDate = global::lanvetor.ViewTools.toNullableDouble(global::haxe.lang.Runtime.getField(value, "registerDate", 1045599793, true));
			}
			// Text member read only if present.
			if (global::haxe.root.Reflect.hasField(value, "mellanoDistinctId")) {
				this._mellanoDistinctId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mellanoDistinctId", 389837281, true));
			}
			// Wrapped as a BattleData view.
			if (global::haxe.root.Reflect.hasField(value, "currentBattle")) {
				this._currentBattle = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BattleData>(global::haxe.lang.Runtime.getField(value, "currentBattle", 960054865, true), o => new global::lanvetor.rambo.gameData.BattleData(o));
			}
			// Nullable int read through toNullableInt.
			if (global::haxe.root.Reflect.hasField(value, "counterIapPurchased")) {
				this._counterIapPurchased = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "counterIapPurchased", 1033356775, true));
			}
			// Nullable int, converted like the one above.
			if (global::haxe.root.Reflect.hasField(value, "moneySpentIapPurchased")) {
				this._moneySpentIapPurchased = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "moneySpentIapPurchased", 1884821241, true));
			}
			// Text member read with Runtime.toString.
			if (global::haxe.root.Reflect.hasField(value, "appsFlyerSource")) {
				this._appsFlyerSource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "appsFlyerSource", 955497737, true));
			}
			// Text member read with Runtime.toString.
			if (global::haxe.root.Reflect.hasField(value, "appsFlyerCampaign")) {
				this._appsFlyerCampaign = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "appsFlyerCampaign", 1993939646, true));
			}
			// Nullable int; stays null when the field is absent.
			if (global::haxe.root.Reflect.hasField(value, "lastClanWarId")) {
				this._lastClanWarId = global::lanvetor.ViewTools.toNullableInt(global::haxe.lang.Runtime.getField(value, "lastClanWarId", 1209087543, true));
			}
		}
		
		
		/// <summary>
		/// Each backing field is protected and, within this class, is assigned only by the
		/// constructor and Dispatch; the matching property below exposes it read-only.
		/// </summary>
		protected string _userId;
		
		/// <summary>
		/// Raised by Dispatch right after _userId is replaced, with the new value; a nested path
		/// for userId throws before any event.
		/// </summary>
		public event global::System.Action<string> userIdChanged;
		
		public string userId {
			get {
				return this._userId;
			}
		}
		
		
		/// <summary>
		/// Holds the Player view. A nested update reaches it by casting to IDispatcher, so it must
		/// be non-null for a path deeper than "player".
		/// </summary>
		protected global::lanvetor.rambo.gameData.Player _player;
		
		/// <summary>
		/// Fires only when the whole player is replaced, not when Player.Dispatch handles a deeper
		/// path.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.gameData.Player> playerChanged;
		
		public global::lanvetor.rambo.gameData.Player player {
			get {
				return this._player;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.PlayerOptions _options;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.PlayerOptions> optionsChanged;
		
		public global::lanvetor.rambo.gameData.PlayerOptions options {
			get {
				return this._options;
			}
		}
		
		
		/// <summary>
		/// Int-keyed hero collection; partial updates go through its own Dispatch, and whole
		/// replacements assign a new dictionary here.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero> _heroes;
		
		/// <summary>
		/// Subscribers get the dictionary itself after a full replacement; updates routed into
		/// individual heroes do not raise this event.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>> heroesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero> heroes {
			get {
				return this._heroes;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.FreeChestData _freeChest;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.FreeChestData> freeChestChanged;
		
		public global::lanvetor.rambo.gameData.FreeChestData freeChest {
			get {
				return this._freeChest;
			}
		}
		
		
		/// <summary>
		/// Nested dictionary of dictionaries, so a path can descend two keys past "clanWarSquads"
		/// before reaching a squad.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<int, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>> _clanWarSquads;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>>> clanWarSquadsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>> clanWarSquads {
			get {
				return this._clanWarSquads;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.MissionsData _missions;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.MissionsData> missionsChanged;
		
		public global::lanvetor.rambo.gameData.MissionsData missions {
			get {
				return this._missions;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.GlobalMap _globalMap;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.GlobalMap> globalMapChanged;
		
		public global::lanvetor.rambo.gameData.GlobalMap globalMap {
			get {
				return this._globalMap;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.OffersData _offers;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OffersData> offersChanged;
		
		public global::lanvetor.rambo.gameData.OffersData offers {
			get {
				return this._offers;
			}
		}
		
		
		protected string _clanId;
		
		public event global::System.Action<string> clanIdChanged;
		
		public string clanId {
			get {
				return this._clanId;
			}
		}
		
		
		protected string _clanRole;
		
		public event global::System.Action<string> clanRoleChanged;
		
		public string clanRole {
			get {
				return this._clanRole;
			}
		}
		
		
		protected string _clanRequestId;
		
		public event global::System.Action<string> clanRequestIdChanged;
		
		public string clanRequestId {
			get {
				return this._clanRequestId;
			}
		}
		
		
		/// <summary>
		/// String keys map to double values; the dictionary's third type argument is
		/// Nullable&lt;double&gt;.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>> _clanJoinCooldowns;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>> clanJoinCooldownsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>> clanJoinCooldowns {
			get {
				return this._clanJoinCooldowns;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.BlackMarketState _blackMarketState;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BlackMarketState> blackMarketStateChanged;
		
		public global::lanvetor.rambo.gameData.BlackMarketState blackMarketState {
			get {
				return this._blackMarketState;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.InvitesData _invites;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.InvitesData> invitesChanged;
		
		public global::lanvetor.rambo.gameData.InvitesData invites {
			get {
				return this._invites;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _heroBoostConsumables;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> heroBoostConsumablesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> heroBoostConsumables {
			get {
				return this._heroBoostConsumables;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _heroParts;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> heroPartsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> heroParts {
			get {
				return this._heroParts;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _reputation;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> reputationChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> reputation {
			get {
				return this._reputation;
			}
		}
		
		
		protected string _primaryMap;
		
		public event global::System.Action<string> primaryMapChanged;
		
		public string primaryMap {
			get {
				return this._primaryMap;
			}
		}
		
		
		protected string _primaryLocation;
		
		public event global::System.Action<string> primaryLocationChanged;
		
		public string primaryLocation {
			get {
				return this._primaryLocation;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.BattleReport, global::lanvetor.rambo.gameData.BattleReport> _battleReports;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.BattleReport, global::lanvetor.rambo.gameData.BattleReport>> battleReportsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.BattleReport, global::lanvetor.rambo.gameData.BattleReport> battleReports {
			get {
				return this._battleReports;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _clanWarReward;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> clanWarRewardChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> clanWarReward {
			get {
				return this._clanWarReward;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.AchievementState, global::lanvetor.rambo.gameData.AchievementState> _achievements;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.AchievementState, global::lanvetor.rambo.gameData.AchievementState>> achievementsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.AchievementState, global::lanvetor.rambo.gameData.AchievementState> achievements {
			get {
				return this._achievements;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _levels;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> levelsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> levels {
			get {
				return this._levels;
			}
		}
		
		
		protected string _tutorialStage;
		
		public event global::System.Action<string> tutorialStageChanged;
		
		public string tutorialStage {
			get {
				return this._tutorialStage;
			}
		}
		
		
		protected string _tutorialCapturedCellId;
		
		public event global::System.Action<string> tutorialCapturedCellIdChanged;
		
		public string tutorialCapturedCellId {
			get {
				return this._tutorialCapturedCellId;
			}
		}
		
		
		/// <summary>
		/// Nullable&lt;int&gt; rather than int, so null from the source survives as null.
		/// </summary>
		protected global::System.Nullable<int> _tutorDoneSessionNumber;
		
		public event global::System.Action<global::System.Nullable<int>> tutorDoneSessionNumberChanged;
		
		public global::System.Nullable<int> tutorDoneSessionNumber {
			get {
				return this._tutorDoneSessionNumber;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.Tournament _tournament;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.Tournament> tournamentChanged;
		
		public global::lanvetor.rambo.gameData.Tournament tournament {
			get {
				return this._tournament;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> _squads;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>> squadsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad> squads {
			get {
				return this._squads;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resourceLimits;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourceLimitsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resourceLimits {
			get {
				return this._resourceLimits;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>> _buffs;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>> buffsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>> buffs {
			get {
				return this._buffs;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> _units;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>> unitsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> units {
			get {
				return this._units;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> _actions;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>> actionsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> actions {
			get {
				return this._actions;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> _mines;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>> minesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem> mines {
			get {
				return this._mines;
			}
		}
		
		
		protected global::System.Nullable<int> _sessionNumber;
		
		public event global::System.Action<global::System.Nullable<int>> sessionNumberChanged;
		
		public global::System.Nullable<int> sessionNumber {
			get {
				return this._sessionNumber;
			}
		}
		
		
		protected global::System.Nullable<int> _dailySession;
		
		public event global::System.Action<global::System.Nullable<int>> dailySessionChanged;
		
		public global::System.Nullable<int> dailySession {
			get {
				return this._dailySession;
			}
		}
		
		
		/// <summary>
		/// The only plain value-type numeric member; it cannot hold null, so absent or null input
		/// yields 0.
		/// </summary>
		protected int _tzOffset;
		
		/// <summary>
		/// Receives a plain int, unlike the Nullable&lt;int&gt; events of the other numeric
		/// members.
		/// </summary>
		public event global::System.Action<int> tzOffsetChanged;
		
		public int tzOffset {
			get {
				return this._tzOffset;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.AirportData _airport;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.AirportData> airportChanged;
		
		public global::lanvetor.rambo.gameData.AirportData airport {
			get {
				return this._airport;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _clanDonateResources;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> clanDonateResourcesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> clanDonateResources {
			get {
				return this._clanDonateResources;
			}
		}
		
		
		protected global::System.Nullable<int> _clanDonateLimitResets;
		
		public event global::System.Action<global::System.Nullable<int>> clanDonateLimitResetsChanged;
		
		public global::System.Nullable<int> clanDonateLimitResets {
			get {
				return this._clanDonateLimitResets;
			}
		}
		
		
		protected global::System.Nullable<double> _clanDonateTime;
		
		public event global::System.Action<global::System.Nullable<double>> clanDonateTimeChanged;
		
		public global::System.Nullable<double> clanDonateTime {
			get {
				return this._clanDonateTime;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> _clanPerksTrees;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>> clanPerksTreesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> clanPerksTrees {
			get {
				return this._clanPerksTrees;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.InboxMessage, global::lanvetor.rambo.gameData.InboxMessage> _inboxMessages;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.InboxMessage, global::lanvetor.rambo.gameData.InboxMessage>> inboxMessagesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.InboxMessage, global::lanvetor.rambo.gameData.InboxMessage> inboxMessages {
			get {
				return this._inboxMessages;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _chests;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> chestsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> chests {
			get {
				return this._chests;
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _videoOffersViewCounts;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> videoOffersViewCountsChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> videoOffersViewCounts {
			get {
				return this._videoOffersViewCounts;
			}
		}
		
		
		/// <summary>
		/// A plain array, so it can only be replaced whole; Dispatch throws for any deeper path.
		/// </summary>
		protected global::lanvetor.rambo.prizeReward.PrizeReward[] _videoOfferRewards;
		
		public event global::System.Action<global::lanvetor.rambo.prizeReward.PrizeReward[]> videoOfferRewardsChanged;
		
		public global::lanvetor.rambo.prizeReward.PrizeReward[] videoOfferRewards {
			get {
				return this._videoOfferRewards;
			}
		}
		
		
		/// <summary>
		/// Array of views, replaced as a unit by Dispatch just like videoOfferRewards.
		/// </summary>
		protected global::lanvetor.rambo.gameData.OpenChestResultInfo[] _openChestResults;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.OpenChestResultInfo[]> openChestResultsChanged;
		
		public global::lanvetor.rambo.gameData.OpenChestResultInfo[] openChestResults {
			get {
				return this._openChestResults;
			}
		}
		
		
		protected string _videoOfferRewardAdContentId;
		
		public event global::System.Action<string> videoOfferRewardAdContentIdChanged;
		
		public string videoOfferRewardAdContentId {
			get {
				return this._videoOfferRewardAdContentId;
			}
		}
		
		
		/// <summary>
		/// Values are untyped objects because the constructor's value lambda passes them through
		/// unchanged.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, object, object> _preprocessedPrizes;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, object, object>> preprocessedPrizesChanged;
		
		public global::elravan.clientapi.DispatchingDictionary<string, object, object> preprocessedPrizes {
			get {
				return this._preprocessedPrizes;
			}
		}
		
		
		/// <summary>
		/// Nullable&lt;bool&gt;, carrying true, false or null.
		/// </summary>
		protected global::System.Nullable<bool> _facebookRewardReceived;
		
		public event global::System.Action<global::System.Nullable<bool>> facebookRewardReceivedChanged;
		
		public global::System.Nullable<bool> facebookRewardReceived {
			get {
				return this._facebookRewardReceived;
			}
		}
		
		
		/// <summary>
		/// Nullable&lt;double&gt;; null when the source gave none.
		/// </summary>
		protected global::System.Nullable<double> _registerDate;
		
		public event global::System.Action<global::System.Nullable<double>> registerDateChanged;
		
		public global::System.Nullable<double> registerDate {
			get {
				return this._registerDate;
			}
		}
		
		
		protected string _mellanoDistinctId;
		
		public event global::System.Action<string> mellanoDistinctIdChanged;
		
		public string mellanoDistinctId {
			get {
				return this._mellanoDistinctId;
			}
		}
		
		
		protected global::lanvetor.rambo.gameData.BattleData _currentBattle;
		
		public event global::System.Action<global::lanvetor.rambo.gameData.BattleData> currentBattleChanged;
		
		public global::lanvetor.rambo.gameData.BattleData currentBattle {
			get {
				return this._currentBattle;
			}
		}
		
		
		/// <summary>
		/// Nullable&lt;int&gt; read through toNullableInt.
		/// </summary>
		protected global::System.Nullable<int> _counterIapPurchased;
		
		public event global::System.Action<global::System.Nullable<int>> counterIapPurchasedChanged;
		
		public global::System.Nullable<int> counterIapPurchased {
			get {
				return this._counterIapPurchased;
			}
		}
		
		
		protected global::System.Nullable<int> _moneySpentIapPurchased;
		
		public event global::System.Action<global::System.Nullable<int>> moneySpentIapPurchasedChanged;
		
		public global::System.Nullable<int> moneySpentIapPurchased {
			get {
				return this._moneySpentIapPurchased;
			}
		}
		
		
		protected string _appsFlyerSource;
		
		public event global::System.Action<string> appsFlyerSourceChanged;
		
		public string appsFlyerSource {
			get {
				return this._appsFlyerSource;
			}
		}
		
		
		protected string _appsFlyerCampaign;
		
		public event global::System.Action<string> appsFlyerCampaignChanged;
		
		public string appsFlyerCampaign {
			get {
				return this._appsFlyerCampaign;
			}
		}
		
		
		protected global::System.Nullable<int> _lastClanWarId;
		
		public event global::System.Action<global::System.Nullable<int>> lastClanWarIdChanged;
		
		public global::System.Nullable<int> lastClanWarId {
			get {
				return this._lastClanWarId;
			}
		}
		
		
		/// <summary>
		/// path is a stack whose top is the member name at this level. Example: pushing "level",
		/// "7", "heroes" leaves "heroes" on top, so this call pops it, sees one segment left and
		/// forwards to _heroes with "7" and then "level" still queued. Returns true for every name
		/// in the switch and false for any other.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Stack<T>.Pop throws InvalidOperationException on an empty stack, so callers must
			// supply at least one segment.
			string key = path.Pop();
			// Measured after the pop: a count of 0 means the key just removed was the last
			// segment, so value replaces the whole member.
			bool final = path.Count == 0;
			switch (key) {
				// Text members accept only a final key; a deeper path has nothing to descend into
				// and throws.
				case "userId": {
					if (final) {
						// The field is assigned before the event fires, so a handler that reads
						// userId sees the new value.
						this._userId = global::haxe.lang.Runtime.toString(value);
						// The null test skips the call when no handler is attached.
						if (this.userIdChanged != null) {
							this.userIdChanged(this._userId);
						}
					}
					else {
						// The exception names the member, and the path stack has already lost this
						// key.
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
					// True tells the caller the key belonged to this object, even though only the
					// field changed.
					return true;
				}
				
				// Composite members are either rebuilt from value or handed the remaining path
				// through IDispatcher.
				case "player": {
					if (final) {
						// The new Player is built with the same factory as in the constructor.
						this._player = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Player>(value, o => new global::lanvetor.rambo.gameData.Player(o));
						if (this.playerChanged != null) {
							this.playerChanged(this._player);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._player)).Dispatch(path, value);
					}
					// The nested Dispatch result is not consulted; this case reports true
					// whichever branch ran.
					return true;
				}
				
				// With a deeper path, the existing _options is cast to IDispatcher; if the field
				// is still null, the call throws a NullReferenceException.
				case "options": {
					if (final) {
						this._options = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.PlayerOptions>(value, o => new global::lanvetor.rambo.gameData.PlayerOptions(o));
						if (this.optionsChanged != null) {
							this.optionsChanged(this._options);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._options)).Dispatch(path, value);
					}
					return true;
				}
				
				// A final key rebuilds the whole hero dictionary from value. A path such as
				// "heroes" then "4" instead goes to the existing dictionary with "4" on top.
				case "heroes": {
					if (final) {
						// Keys are parsed to int and values wrapped as Hero, exactly as in the
						// constructor, so a full replacement and an initial load produce the same
						// shape.
						this._heroes = global::lanvetor.ViewTools.toDict(value, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Hero>(x, o => new global::lanvetor.rambo.gameData.Hero(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Hero, global::lanvetor.rambo.gameData.Hero>));
						if (this.heroesChanged != null) {
							this.heroesChanged(this._heroes);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._heroes)).Dispatch(path, value);
					}
					return true;
				}
				
				// The whole FreeChestData view is replaced on a final key; otherwise the remainder
				// of the path goes to the current one.
				case "freeChest": {
					if (final) {
						this._freeChest = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.FreeChestData>(value, o => new global::lanvetor.rambo.gameData.FreeChestData(o));
						if (this.freeChestChanged != null) {
							this.freeChestChanged(this._freeChest);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._freeChest)).Dispatch(path, value);
					}
					return true;
				}
				
				// A path "clanWarSquads", "1", "3" pops here, leaves "1" and "3" for the outer
				// dictionary, which can pass "3" to the inner one.
				case "clanWarSquads": {
					if (final) {
						// Rebuilt with both key parses and the ClanWarSquad factory, mirroring the
						// constructor expression.
						this._clanWarSquads = global::lanvetor.ViewTools.toDict(value, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toDict(x, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ClanWarSquad>(x, o => new global::lanvetor.rambo.gameData.ClanWarSquad(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>)), default(global::elravan.clientapi.DispatchingDictionary<int, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>, global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.ClanWarSquad, global::lanvetor.rambo.gameData.ClanWarSquad>>));
						if (this.clanWarSquadsChanged != null) {
							this.clanWarSquadsChanged(this._clanWarSquads);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._clanWarSquads)).Dispatch(path, value);
					}
					return true;
				}
				
				// Replaced as a MissionsData view or forwarded deeper; the event fires only on
				// replacement.
				case "missions": {
					if (final) {
						this._missions = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.MissionsData>(value, o => new global::lanvetor.rambo.gameData.MissionsData(o));
						if (this.missionsChanged != null) {
							this.missionsChanged(this._missions);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._missions)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same replace-or-forward rule for the GlobalMap view.
				case "globalMap": {
					if (final) {
						this._globalMap = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.GlobalMap>(value, o => new global::lanvetor.rambo.gameData.GlobalMap(o));
						if (this.globalMapChanged != null) {
							this.globalMapChanged(this._globalMap);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._globalMap)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same replace-or-forward rule for the OffersData view.
				case "offers": {
					if (final) {
						this._offers = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.OffersData>(value, o => new global::lanvetor.rambo.gameData.OffersData(o));
						if (this.offersChanged != null) {
							this.offersChanged(this._offers);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._offers)).Dispatch(path, value);
					}
					return true;
				}
				
				// Text member: a null value passed through Runtime.toString is stored as given by
				// the runtime, and the event still fires.
				case "clanId": {
					if (final) {
						this._clanId = global::haxe.lang.Runtime.toString(value);
						if (this.clanIdChanged != null) {
							this.clanIdChanged(this._clanId);
						}
					}
					else {
						// A path deeper than "clanId" is rejected.
						throw new global::System.Exception("Invalid change dispatch: clanId");
					}
					return true;
				}
				
				// Text member with the same final-only rule.
				case "clanRole": {
					if (final) {
						this._clanRole = global::haxe.lang.Runtime.toString(value);
						if (this.clanRoleChanged != null) {
							this.clanRoleChanged(this._clanRole);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanRole");
					}
					return true;
				}
				
				// Text member with the same final-only rule.
				case "clanRequestId": {
					if (final) {
						this._clanRequestId = global::haxe.lang.Runtime.toString(value);
						if (this.clanRequestIdChanged != null) {
							this.clanRequestIdChanged(this._clanRequestId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanRequestId");
					}
					return true;
				}
				
				// A final key rebuilds the string-to-double dictionary; a deeper path lets the
				// dictionary update a single entry itself.
				case "clanJoinCooldowns": {
					if (final) {
						this._clanJoinCooldowns = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toDouble(x), default(global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>));
						if (this.clanJoinCooldownsChanged != null) {
							this.clanJoinCooldownsChanged(this._clanJoinCooldowns);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._clanJoinCooldowns)).Dispatch(path, value);
					}
					return true;
				}
				
				// Replace-or-forward for the BlackMarketState view.
				case "blackMarketState": {
					if (final) {
						this._blackMarketState = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BlackMarketState>(value, o => new global::lanvetor.rambo.gameData.BlackMarketState(o));
						if (this.blackMarketStateChanged != null) {
							this.blackMarketStateChanged(this._blackMarketState);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._blackMarketState)).Dispatch(path, value);
					}
					return true;
				}
				
				// Replace-or-forward for the InvitesData view.
				case "invites": {
					if (final) {
						this._invites = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.InvitesData>(value, o => new global::lanvetor.rambo.gameData.InvitesData(o));
						if (this.invitesChanged != null) {
							this.invitesChanged(this._invites);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._invites)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary. Replacing it rebuilds every entry with Runtime.toInt,
				// while a deeper key updates one entry through the dictionary's own dispatcher.
				case "heroBoostConsumables": {
					if (final) {
						this._heroBoostConsumables = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.heroBoostConsumablesChanged != null) {
							this.heroBoostConsumablesChanged(this._heroBoostConsumables);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._heroBoostConsumables)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same dictionary handling as heroBoostConsumables.
				case "heroParts": {
					if (final) {
						this._heroParts = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.heroPartsChanged != null) {
							this.heroPartsChanged(this._heroParts);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._heroParts)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same dictionary handling as heroBoostConsumables.
				case "reputation": {
					if (final) {
						this._reputation = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.reputationChanged != null) {
							this.reputationChanged(this._reputation);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._reputation)).Dispatch(path, value);
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "primaryMap": {
					if (final) {
						this._primaryMap = global::haxe.lang.Runtime.toString(value);
						if (this.primaryMapChanged != null) {
							this.primaryMapChanged(this._primaryMap);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: primaryMap");
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "primaryLocation": {
					if (final) {
						this._primaryLocation = global::haxe.lang.Runtime.toString(value);
						if (this.primaryLocationChanged != null) {
							this.primaryLocationChanged(this._primaryLocation);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: primaryLocation");
					}
					return true;
				}
				
				// Int-keyed BattleReport dictionary. A path "battleReports", "9" forwards with "9"
				// on top for the dictionary to handle.
				case "battleReports": {
					if (final) {
						this._battleReports = global::lanvetor.ViewTools.toDict(value, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BattleReport>(x, o => new global::lanvetor.rambo.gameData.BattleReport(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.BattleReport, global::lanvetor.rambo.gameData.BattleReport>));
						if (this.battleReportsChanged != null) {
							this.battleReportsChanged(this._battleReports);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._battleReports)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "clanWarReward": {
					if (final) {
						this._clanWarReward = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.clanWarRewardChanged != null) {
							this.clanWarRewardChanged(this._clanWarReward);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._clanWarReward)).Dispatch(path, value);
					}
					return true;
				}
				
				// Replacement wraps every value as an AchievementState; a deeper path goes to the
				// existing dictionary.
				case "achievements": {
					if (final) {
						this._achievements = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.AchievementState>(x, o => new global::lanvetor.rambo.gameData.AchievementState(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.AchievementState, global::lanvetor.rambo.gameData.AchievementState>));
						if (this.achievementsChanged != null) {
							this.achievementsChanged(this._achievements);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._achievements)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "levels": {
					if (final) {
						this._levels = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.levelsChanged != null) {
							this.levelsChanged(this._levels);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._levels)).Dispatch(path, value);
					}
					return true;
				}
				
				// Text member; only a final key is accepted.
				case "tutorialStage": {
					if (final) {
						this._tutorialStage = global::haxe.lang.Runtime.toString(value);
						if (this.tutorialStageChanged != null) {
							this.tutorialStageChanged(this._tutorialStage);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tutorialStage");
					}
					return true;
				}
				
				// Text member; only a final key is accepted.
				case "tutorialCapturedCellId": {
					if (final) {
						this._tutorialCapturedCellId = global::haxe.lang.Runtime.toString(value);
						if (this.tutorialCapturedCellIdChanged != null) {
							this.tutorialCapturedCellIdChanged(this._tutorialCapturedCellId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tutorialCapturedCellId");
					}
					return true;
				}
				
				// A null value stays null through toNullableInt, and the event receives that null.
				case "tutorDoneSessionNumber": {
					if (final) {
						this._tutorDoneSessionNumber = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.tutorDoneSessionNumberChanged != null) {
							this.tutorDoneSessionNumberChanged(this._tutorDoneSessionNumber);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tutorDoneSessionNumber");
					}
					return true;
				}
				
				// Replace-or-forward for the Tournament view.
				case "tournament": {
					if (final) {
						this._tournament = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Tournament>(value, o => new global::lanvetor.rambo.gameData.Tournament(o));
						if (this.tournamentChanged != null) {
							this.tournamentChanged(this._tournament);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._tournament)).Dispatch(path, value);
					}
					return true;
				}
				
				// Int-keyed Squad dictionary; string keys are parsed exactly as in the
				// constructor.
				case "squads": {
					if (final) {
						this._squads = global::lanvetor.ViewTools.toDict(value, (string k) => global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k)), (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.Squad>(x, o => new global::lanvetor.rambo.gameData.Squad(o)), default(global::elravan.clientapi.DispatchingDictionary<int, global::lanvetor.rambo.gameData.Squad, global::lanvetor.rambo.gameData.Squad>));
						if (this.squadsChanged != null) {
							this.squadsChanged(this._squads);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._squads)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "resourceLimits": {
					if (final) {
						this._resourceLimits = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.resourceLimitsChanged != null) {
							this.resourceLimitsChanged(this._resourceLimits);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._resourceLimits)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-double dictionary handled by replace-or-forward.
				case "buffs": {
					if (final) {
						this._buffs = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toDouble(x), default(global::elravan.clientapi.DispatchingDictionary<string, double, global::System.Nullable<double>>));
						if (this.buffsChanged != null) {
							this.buffsChanged(this._buffs);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._buffs)).Dispatch(path, value);
					}
					return true;
				}
				
				// The ResearchItem dictionary is rebuilt or forwarded; units, actions and mines
				// share this shape.
				case "units": {
					if (final) {
						this._units = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
						if (this.unitsChanged != null) {
							this.unitsChanged(this._units);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._units)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same ResearchItem dictionary handling as units.
				case "actions": {
					if (final) {
						this._actions = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
						if (this.actionsChanged != null) {
							this.actionsChanged(this._actions);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._actions)).Dispatch(path, value);
					}
					return true;
				}
				
				// Same ResearchItem dictionary handling as units.
				case "mines": {
					if (final) {
						this._mines = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.ResearchItem>(x, o => new global::lanvetor.rambo.gameData.ResearchItem(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.ResearchItem, global::lanvetor.rambo.gameData.ResearchItem>));
						if (this.minesChanged != null) {
							this.minesChanged(this._mines);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._mines)).Dispatch(path, value);
					}
					return true;
				}
				
				// Nullable int scalar; a deeper path throws.
				case "sessionNumber": {
					if (final) {
						this._sessionNumber = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.sessionNumberChanged != null) {
							this.sessionNumberChanged(this._sessionNumber);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: sessionNumber");
					}
					return true;
				}
				
				// Nullable int scalar; a deeper path throws.
				case "dailySession": {
					if (final) {
						this._dailySession = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.dailySessionChanged != null) {
							this.dailySessionChanged(this._dailySession);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: dailySession");
					}
					return true;
				}
				
				// tzOffset is the one scalar with an explicit null check in this method.
				case "tzOffset": {
					if (final) {
						// A null value stores 0, the int default; otherwise Runtime.toInt converts
						// it, so a value of -180 is stored as -180.
						this._tzOffset = ( value == null ? default(int) : global::haxe.lang.Runtime.toInt(value) );
						if (this.tzOffsetChanged != null) {
							this.tzOffsetChanged(this._tzOffset);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tzOffset");
					}
					return true;
				}
				
				// Replace-or-forward for the AirportData view.
				case "airport": {
					if (final) {
						this._airport = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.AirportData>(value, o => new global::lanvetor.rambo.gameData.AirportData(o));
						if (this.airportChanged != null) {
							this.airportChanged(this._airport);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._airport)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "clanDonateResources": {
					if (final) {
						this._clanDonateResources = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.clanDonateResourcesChanged != null) {
							this.clanDonateResourcesChanged(this._clanDonateResources);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._clanDonateResources)).Dispatch(path, value);
					}
					return true;
				}
				
				// Nullable int scalar, final key only.
				case "clanDonateLimitResets": {
					if (final) {
						this._clanDonateLimitResets = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.clanDonateLimitResetsChanged != null) {
							this.clanDonateLimitResetsChanged(this._clanDonateLimitResets);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanDonateLimitResets");
					}
					return true;
				}
				
				// Nullable double scalar, final key only.
				case "clanDonateTime": {
					if (final) {
						this._clanDonateTime = global::lanvetor.ViewTools.toNullableDouble(value);
						if (this.clanDonateTimeChanged != null) {
							this.clanDonateTimeChanged(this._clanDonateTime);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: clanDonateTime");
					}
					return true;
				}
				
				// Two-level string dictionary. A final key rebuilds both levels, and a deeper path
				// goes to the outer dictionary, which can reach a single inner count.
				case "clanPerksTrees": {
					if (final) {
						this._clanPerksTrees = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toDict(x, (string k) => k, (object y) => global::haxe.lang.Runtime.toInt(y), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>)), default(global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>, global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>>));
						if (this.clanPerksTreesChanged != null) {
							this.clanPerksTreesChanged(this._clanPerksTrees);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._clanPerksTrees)).Dispatch(path, value);
					}
					return true;
				}
				
				// Replacement wraps every value as an InboxMessage; a deeper path goes to the
				// current dictionary.
				case "inboxMessages": {
					if (final) {
						this._inboxMessages = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.InboxMessage>(x, o => new global::lanvetor.rambo.gameData.InboxMessage(o)), default(global::elravan.clientapi.DispatchingDictionary<string, global::lanvetor.rambo.gameData.InboxMessage, global::lanvetor.rambo.gameData.InboxMessage>));
						if (this.inboxMessagesChanged != null) {
							this.inboxMessagesChanged(this._inboxMessages);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._inboxMessages)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "chests": {
					if (final) {
						this._chests = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.chestsChanged != null) {
							this.chestsChanged(this._chests);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._chests)).Dispatch(path, value);
					}
					return true;
				}
				
				// String-to-int dictionary handled by replace-or-forward.
				case "videoOffersViewCounts": {
					if (final) {
						this._videoOffersViewCounts = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => global::haxe.lang.Runtime.toInt(x), default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>));
						if (this.videoOffersViewCountsChanged != null) {
							this.videoOffersViewCountsChanged(this._videoOffersViewCounts);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._videoOffersViewCounts)).Dispatch(path, value);
					}
					return true;
				}
				
				// Arrays are only ever replaced whole here; a path into a single element is
				// refused.
				case "videoOfferRewards": {
					if (final) {
						// Every element is rebuilt as a PrizeReward view, exactly as at
						// construction.
						this._videoOfferRewards = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.prizeReward.PrizeReward>(value, x => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.prizeReward.PrizeReward>(x, o => new global::lanvetor.rambo.prizeReward.PrizeReward(o)));
						if (this.videoOfferRewardsChanged != null) {
							this.videoOfferRewardsChanged(this._videoOfferRewards);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: videoOfferRewards");
					}
					return true;
				}
				
				// Array of views, handled like videoOfferRewards.
				case "openChestResults": {
					if (final) {
						this._openChestResults = global::lanvetor.ViewTools.toArray<global::lanvetor.rambo.gameData.OpenChestResultInfo>(value, x => global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.OpenChestResultInfo>(x, o => new global::lanvetor.rambo.gameData.OpenChestResultInfo(o)));
						if (this.openChestResultsChanged != null) {
							this.openChestResultsChanged(this._openChestResults);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: openChestResults");
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "videoOfferRewardAdContentId": {
					if (final) {
						this._videoOfferRewardAdContentId = global::haxe.lang.Runtime.toString(value);
						if (this.videoOfferRewardAdContentIdChanged != null) {
							this.videoOfferRewardAdContentIdChanged(this._videoOfferRewardAdContentId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: videoOfferRewardAdContentId");
					}
					return true;
				}
				
				// The rebuild keeps raw objects as values through the identity lambda; a deeper
				// path is forwarded to the dictionary.
				case "preprocessedPrizes": {
					if (final) {
						this._preprocessedPrizes = global::lanvetor.ViewTools.toDict(value, (string k) => k, (object x) => x, default(global::elravan.clientapi.DispatchingDictionary<string, object, object>));
						if (this.preprocessedPrizesChanged != null) {
							this.preprocessedPrizesChanged(this._preprocessedPrizes);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._preprocessedPrizes)).Dispatch(path, value);
					}
					return true;
				}
				
				// A nullable bool scalar; null, true and false are all stored as given.
				case "facebookRewardReceived": {
					if (final) {
						this._facebookRewardReceived = global::lanvetor.ViewTools.toNullableBool(value);
						if (this.facebookRewardReceivedChanged != null) {
							this.facebookRewardReceivedChanged(this._facebookRewardReceived);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: facebookRewardReceived");
					}
					return true;
				}
				
				// Nullable double scalar, final key only.
				case "registerDate": {
					if (final) {
						this._registerDate = global::lanvetor.ViewTools.toNullableDouble(value);
						if (this.registerDateChanged != null) {
							this.registerDateChanged(this._registerDate);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: registerDate");
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "mellanoDistinctId": {
					if (final) {
						this._mellanoDistinctId = global::haxe.lang.Runtime.toString(value);
						if (this.mellanoDistinctIdChanged != null) {
							this.mellanoDistinctIdChanged(this._mellanoDistinctId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: mellanoDistinctId");
					}
					return true;
				}
				
				// Replace-or-forward for the BattleData view.
				case "currentBattle": {
					if (final) {
						this._currentBattle = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.gameData.BattleData>(value, o => new global::lanvetor.rambo.gameData.BattleData(o));
						if (this.currentBattleChanged != null) {
							this.currentBattleChanged(this._currentBattle);
						}
					}
					else {
						((global::elravan.clientapi.IDispatcher) (this._currentBattle)).Dispatch(path, value);
					}
					return true;
				}
				
				// Nullable int scalar, final key only.
				case "counterIapPurchased": {
					if (final) {
						this._counterIapPurchased = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.counterIapPurchasedChanged != null) {
							this.counterIapPurchasedChanged(this._counterIapPurchased);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: counterIapPurchased");
					}
					return true;
				}
				
				// Nullable int scalar, final key only.
				case "moneySpentIapPurchased": {
					if (final) {
						this._moneySpentIapPurchased = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.moneySpentIapPurchasedChanged != null) {
							this.moneySpentIapPurchasedChanged(this._moneySpentIapPurchased);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: moneySpentIapPurchased");
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "appsFlyerSource": {
					if (final) {
						this._appsFlyerSource = global::haxe.lang.Runtime.toString(value);
						if (this.appsFlyerSourceChanged != null) {
							this.appsFlyerSourceChanged(this._appsFlyerSource);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: appsFlyerSource");
					}
					return true;
				}
				
				// Text member; a deeper path throws.
				case "appsFlyerCampaign": {
					if (final) {
						this._appsFlyerCampaign = global::haxe.lang.Runtime.toString(value);
						if (this.appsFlyerCampaignChanged != null) {
							this.appsFlyerCampaignChanged(this._appsFlyerCampaign);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: appsFlyerCampaign");
					}
					return true;
				}
				
				// Nullable int scalar, final key only.
				case "lastClanWarId": {
					if (final) {
						this._lastClanWarId = global::lanvetor.ViewTools.toNullableInt(value);
						if (this.lastClanWarIdChanged != null) {
							this.lastClanWarIdChanged(this._lastClanWarId);
						}
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastClanWarId");
					}
					return true;
				}
				
				// Any other name is not a member here; this branch leaves the state untouched.
				default: {
					// The popped key is pushed back, so the stack is exactly as received and the
					// caller can offer the same path elsewhere.
					path.Push(key);
					// False signals that no member was found and nothing changed.
					return false;
				}
			}
		}
		
	}
}
