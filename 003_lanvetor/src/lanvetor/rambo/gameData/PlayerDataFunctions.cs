/*
 * Wraps small conversions as one-argument Haxe runtime function objects so that player data can
 * turn raw dynamic values into typed results. Each class unpacks its argument in __hx_invoke1_o
 * from the runtime's float-or-dynamic pair and forwards it to a typed Delegate method. The
 * Delegate methods do one of four things: return a string key unchanged, build a game data object
 * from a raw value, convert a value to bool, or assemble a DispatchingDictionary. Each class has a
 * static __hx_current slot that can hold one shared instance. The two dictionary builders read
 * that slot with ??, so the first call creates and stores the instance and later calls reuse it.
 */
using System;

namespace lanvetor.rambo.gameData
{
	/// <summary>
	/// Turns one raw value into a ServiceData. The runtime calls it through the base Function type,
	/// and typed code can call Delegate directly.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_11 : haxe.lang.Function
	{
		/// <summary>
		/// Shared instance slot that starts null. Code that reads it with the ?? pattern used
		/// further down stores a new instance on the first call and reuses it afterwards.
		/// </summary>
		public static PlayerData_Dispatch_692__Fun_11 __hx_current;
		
		/// <summary>
		/// Passes 1 to the base constructor, which matches the single-argument __hx_invoke1_o this
		/// class overrides. The 0 is passed through unchanged.
		/// </summary>
		public PlayerData_Dispatch_692__Fun_11() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The runtime sends one argument as two slots. When __fn_dyn1 is Runtime.undefined,
			// the value is in __fn_float1 and is boxed as a double; otherwise __fn_dyn1 is used
			// and the float is ignored. For example, (3, undefined) gives a boxed 3.0, while (0,
			// someObject) gives someObject.
			object v24 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v24);
		}
		
		
		public ServiceData Delegate(object v24)
		{
			// No null or type check runs first, so how null or a boxed number is handled depends
			// on the ServiceData constructor.
			return new lanvetor.rambo.gameData.ServiceData(((object) (v24) ));
		}
		
		
	}


	/// <summary>
	/// Produces a Squad from a raw value, but creates it by name through a factory rather than with
	/// new.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_9 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_9 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_9() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Uses the same unpacking as the other classes here: a numeric argument in the float
			// slot arrives boxed as a double.
			object v25 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v25);
		}
		
		
		public lanvetor.rambo.gameData.Squad Delegate(object v25)
		{
			// ChildClassFactory picks the object to build from the full type name string, so the
			// concrete result comes from the factory. The explicit cast throws
			// InvalidCastException if the factory returns a non-Squad object, while a null result
			// passes through as null.
			return (lanvetor.rambo.gameData.Squad) (global::lanvetor.ChildClassFactory.create<object>("lanvetor.rambo.gameData.Squad", v25) );
		}
		
		
	}


	/// <summary>
	/// Key function that hands back its key as a string.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_8 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_8 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_8() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A numeric key in the float slot is boxed and then passed through Runtime.toString,
			// and a dynamic key goes through Runtime.toString as well. Either way, Delegate
			// receives the converted string.
			string k26 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k26);
		}
		
		
		public string Delegate(string k26)
		{
			// Identity on the string. All conversion happens in __hx_invoke1_o, so a direct call
			// to Delegate skips it.
			return k26;
		}
		
		
	}


	/// <summary>
	/// Same string-key identity as Fun_8, with an identical body.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_6 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_6 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_6() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k27 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k27);
		}
		
		
		public string Delegate(string k27)
		{
			return k27;
		}
		
		
	}


	/// <summary>
	/// Converts one raw value to a bool.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_5 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_5 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_5() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A number in the float slot is boxed before the bool conversion, so it is converted
			// the same way as any dynamic value.
			object v27 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v27);
		}
		
		
		public bool Delegate(object v27)
		{
			// The result follows Runtime.toBool's rules for the given value. The bool is boxed
			// again when __hx_invoke1_o returns it as object.
			return haxe.lang.Runtime.toBool(v27);
		}
		
		
	}


	/// <summary>
	/// String-key identity: converts the key in __hx_invoke1_o and returns it unchanged.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_4 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_4 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_4() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k28 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k28);
		}
		
		
		public string Delegate(string k28)
		{
			return k28;
		}
		
		
	}


	/// <summary>
	/// Builds a ResearchItem from a raw value. Fun_57 and Fun_23 below have the same Delegate body.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_3 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_3 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_3() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v28 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v28);
		}
		
		
		public lanvetor.rambo.gameData.ResearchItem Delegate(object v28)
		{
			// Each call creates a new ResearchItem, so repeated calls with the same raw value give
			// separate objects.
			return new lanvetor.rambo.gameData.ResearchItem(((object) (v28) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity with the same toString conversion as the other key classes.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_2 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_2 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_2() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k29 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k29);
		}
		
		
		public string Delegate(string k29)
		{
			return k29;
		}
		
		
	}


	/// <summary>
	/// String-key identity. This is the last of the Dispatch-named classes in this file.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_0 : haxe.lang.Function
	{
		public static PlayerData_Dispatch_692__Fun_0 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_0() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k30 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k30);
		}
		
		
		public string Delegate(string k30)
		{
			return k30;
		}
		
		
	}

	/// <summary>
	/// String-key identity, the first of the new-named classes in this file.
	/// </summary>
	public class PlayerData_new_692__Fun_60 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_60 __hx_current;
		
		public PlayerData_new_692__Fun_60() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k)
		{
			return k;
		}
		
		
	}


	/// <summary>
	/// Builds an AchievementState from one raw value.
	/// </summary>
	public class PlayerData_new_692__Fun_59 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_59 __hx_current;
		
		public PlayerData_new_692__Fun_59() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v);
		}
		
		
		public lanvetor.rambo.gameData.AchievementState Delegate(object v)
		{
			// The raw object goes straight to the AchievementState constructor, with no check
			// first.
			return new lanvetor.rambo.gameData.AchievementState(((object) (v) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity. The converted key is returned exactly as Runtime.toString produced it.
	/// </summary>
	public class PlayerData_new_692__Fun_58 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_58 __hx_current;
		
		public PlayerData_new_692__Fun_58() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k1 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k1);
		}
		
		
		public string Delegate(string k1)
		{
			return k1;
		}
		
		
	}


	/// <summary>
	/// ResearchItem factory with the same body as Fun_3 and Fun_23.
	/// </summary>
	public class PlayerData_new_692__Fun_57 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_57 __hx_current;
		
		public PlayerData_new_692__Fun_57() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v1 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v1);
		}
		
		
		public lanvetor.rambo.gameData.ResearchItem Delegate(object v1)
		{
			return new lanvetor.rambo.gameData.ResearchItem(((object) (v1) ));
		}
		
		
	}


	/// <summary>
	/// Builds a BattleReport from one raw value.
	/// </summary>
	public class PlayerData_new_692__Fun_55 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_55 __hx_current;
		
		public PlayerData_new_692__Fun_55() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v2 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v2);
		}
		
		
		public lanvetor.rambo.gameData.BattleReport Delegate(object v2)
		{
			// A new BattleReport is created on every call. Nothing is cached apart from the shared
			// function instance itself.
			return new lanvetor.rambo.gameData.BattleReport(((object) (v2) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_54 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_54 __hx_current;
		
		public PlayerData_new_692__Fun_54() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k3 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k3);
		}
		
		
		public string Delegate(string k3)
		{
			return k3;
		}
		
		
	}


	/// <summary>
	/// String-key identity. It passes its key through unchanged, like Fun_54 before it.
	/// </summary>
	public class PlayerData_new_692__Fun_52 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_52 __hx_current;
		
		public PlayerData_new_692__Fun_52() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k4 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k4);
		}
		
		
		public string Delegate(string k4)
		{
			return k4;
		}
		
		
	}


	/// <summary>
	/// Builds a ChestUrnData from one raw value.
	/// </summary>
	public class PlayerData_new_692__Fun_51 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_51 __hx_current;
		
		public PlayerData_new_692__Fun_51() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v4 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v4);
		}
		
		
		public lanvetor.rambo.gameData.ChestUrnData Delegate(object v4)
		{
			// A numeric argument reaches this constructor as a boxed double, not as an int,
			// because of the unpacking in __hx_invoke1_o.
			return new lanvetor.rambo.gameData.ChestUrnData(((object) (v4) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_50 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_50 __hx_current;
		
		public PlayerData_new_692__Fun_50() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k5 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k5);
		}
		
		
		public string Delegate(string k5)
		{
			return k5;
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_48 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_48 __hx_current;
		
		public PlayerData_new_692__Fun_48() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k6 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k6);
		}
		
		
		public string Delegate(string k6)
		{
			return k6;
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_46 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_46 __hx_current;
		
		public PlayerData_new_692__Fun_46() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k7 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k7);
		}
		
		
		public string Delegate(string k7)
		{
			return k7;
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_44 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_44 __hx_current;
		
		public PlayerData_new_692__Fun_44() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k8 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k8);
		}
		
		
		public string Delegate(string k8)
		{
			return k8;
		}
		
		
	}


	/// <summary>
	/// String-key identity. Fun_41 binds this class's Delegate as its dictionary key transform, so
	/// the dictionary keeps the original string keys.
	/// </summary>
	public class PlayerData_new_692__Fun_43 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_43 __hx_current;
		
		public PlayerData_new_692__Fun_43() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k9 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k9);
		}
		
		
		public string Delegate(string k9)
		{
			return k9;
		}
		
		
	}


	/// <summary>
	/// Turns one raw value into its own DispatchingDictionary with string keys and int values. It
	/// wires in cached helper functions from two other classes.
	/// </summary>
	public class PlayerData_new_692__Fun_41 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_41 __hx_current;
		
		public PlayerData_new_692__Fun_41() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// The dynamic value is kept as object here because the dictionary constructor takes
			// its raw data as object.
			object v8 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v8);
		}
		
		
		/// <summary>
		/// The three type arguments line up with the helpers: string is the key transform's output,
		/// int is the value factory's output, and int? is the third argument.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> Delegate(object v8)
		{
			// Reads Fun_43's shared instance, creating and storing it if the slot is still null,
			// and binds its Delegate as the key transform. Because that Delegate returns its
			// string unchanged, the keys are the incoming string keys.
			global::System.Func<string, string> keyTransform = new global::System.Func<string, string>(((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_43) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_43.__hx_current = ((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_43) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_43.__hx_current ?? new global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_43())) )).Delegate);
			// The value factory comes the same way from Fun_42's cached instance. Its Delegate
			// takes an object and returns an int, which matches the dictionary's second type
			// argument.
			global::System.Func<object, int> valueFactory = 
				new global::System.Func<object, int>(((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_42) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_42.__hx_current = ((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_42) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_42.__hx_current ?? new global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_42())) )).Delegate);
			// The raw value goes in together with both functions. A later call reuses the two
			// cached helper instances but still builds a new dictionary.
			return new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(keyTransform, valueFactory, ((object) (v8) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_40 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_40 __hx_current;
		
		public PlayerData_new_692__Fun_40() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k10 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k10);
		}
		
		
		public string Delegate(string k10)
		{
			return k10;
		}
		
		
	}


	/// <summary>
	/// Builds a ClanWarSquad from one raw value. Fun_35 uses this class's Delegate as its value
	/// factory.
	/// </summary>
	public class PlayerData_new_692__Fun_36 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_36 __hx_current;
		
		public PlayerData_new_692__Fun_36() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v12 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v12);
		}
		
		
		public lanvetor.rambo.gameData.ClanWarSquad Delegate(object v12)
		{
			// Each raw entry produces a new ClanWarSquad, so dictionaries built by Fun_35 do not
			// share squad objects.
			return new lanvetor.rambo.gameData.ClanWarSquad(((object) (v12) ));
		}
		
		
	}


	/// <summary>
	/// Turns one raw value into a DispatchingDictionary that maps int keys to ClanWarSquad values.
	/// </summary>
	public class PlayerData_new_692__Fun_35 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_35 __hx_current;
		
		public PlayerData_new_692__Fun_35() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Unpacks the argument the same way as the other classes here before building the
			// dictionary.
			object v11 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v11);
		}
		
		
		/// <summary>
		/// The key type is int because the key transform maps the string keys to int. ClanWarSquad
		/// appears twice because the value factory returns that type.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<int, lanvetor.rambo.gameData.ClanWarSquad, lanvetor.rambo.gameData.ClanWarSquad> Delegate(object v11)
		{
			// Reads or creates Fun_37's cached instance and binds its Delegate, a string-to-int
			// function, as the key transform. Unlike Fun_41, keys here do not stay strings.
			global::System.Func<string, int> keyTransform = new global::System.Func<string, int>(((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_37) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_37.__hx_current = ((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_37) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_37.__hx_current ?? new global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_37())) )).Delegate);
			// Reads or creates Fun_36's cached instance so that each raw value becomes a
			// ClanWarSquad through that class's Delegate.
			global::System.Func<object, lanvetor.rambo.gameData.ClanWarSquad> valueFactory = 
				new global::System.Func<object, lanvetor.rambo.gameData.ClanWarSquad>(((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_36) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_36.__hx_current = ((global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_36) (global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_36.__hx_current ?? new global::lanvetor.rambo.gameData.PlayerData_new_692__Fun_36())) )).Delegate);
			// The raw data is passed with both functions. Every call returns a new dictionary,
			// while the helper instances are shared.
			return new global::elravan.clientapi.DispatchingDictionary<int, lanvetor.rambo.gameData.ClanWarSquad, lanvetor.rambo.gameData.ClanWarSquad>(keyTransform, valueFactory, ((object) (v11) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_34 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_34 __hx_current;
		
		public PlayerData_new_692__Fun_34() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k13 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k13);
		}
		
		
		public string Delegate(string k13)
		{
			return k13;
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_32 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_32 __hx_current;
		
		public PlayerData_new_692__Fun_32() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k14 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k14);
		}
		
		
		public string Delegate(string k14)
		{
			return k14;
		}
		
		
	}


	/// <summary>
	/// Builds a Hero from one raw value.
	/// </summary>
	public class PlayerData_new_692__Fun_29 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_29 __hx_current;
		
		public PlayerData_new_692__Fun_29() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v15 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v15);
		}
		
		
		public lanvetor.rambo.gameData.Hero Delegate(object v15)
		{
			// Hands the unpacked value to the Hero constructor with no checks, so null or number
			// handling depends on that constructor.
			return new lanvetor.rambo.gameData.Hero(((object) (v15) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_28 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_28 __hx_current;
		
		public PlayerData_new_692__Fun_28() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k16 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k16);
		}
		
		
		public string Delegate(string k16)
		{
			return k16;
		}
		
		
	}


	/// <summary>
	/// Builds an InboxMessage from one raw value.
	/// </summary>
	public class PlayerData_new_692__Fun_27 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_27 __hx_current;
		
		public PlayerData_new_692__Fun_27() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v16 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v16);
		}
		
		
		public lanvetor.rambo.gameData.InboxMessage Delegate(object v16)
		{
			// Creates a new InboxMessage on every call; this class keeps no state other than its
			// shared instance slot.
			return new lanvetor.rambo.gameData.InboxMessage(((object) (v16) ));
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_26 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_26 __hx_current;
		
		public PlayerData_new_692__Fun_26() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k17 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k17);
		}
		
		
		public string Delegate(string k17)
		{
			return k17;
		}
		
		
	}


	/// <summary>
	/// String-key identity.
	/// </summary>
	public class PlayerData_new_692__Fun_24 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_24 __hx_current;
		
		public PlayerData_new_692__Fun_24() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k18 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((string) (haxe.lang.Runtime.toString(((object) (__fn_float1) ))) )) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k18);
		}
		
		
		public string Delegate(string k18)
		{
			return k18;
		}
		
		
	}


	/// <summary>
	/// ResearchItem factory identical to Fun_3 and Fun_57, kept as its own class with its own
	/// shared instance slot.
	/// </summary>
	public class PlayerData_new_692__Fun_23 : haxe.lang.Function
	{
		public static PlayerData_new_692__Fun_23 __hx_current;
		
		public PlayerData_new_692__Fun_23() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v18 = ( (( __fn_dyn1 == haxe.lang.Runtime.undefined )) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return this.Delegate(v18);
		}
		
		
		public lanvetor.rambo.gameData.ResearchItem Delegate(object v18)
		{
			// As in the other ResearchItem factories, the raw value is passed through as object,
			// and a number arrives boxed as a double.
			return new lanvetor.rambo.gameData.ResearchItem(((object) (v18) ));
		}
		
		
	}

}
