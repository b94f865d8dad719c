using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Parses a key into an integer. The argument is first rendered as a string, so numbers and
	/// strings both go through Std.parseInt.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_10 : haxe.lang.Function {
		public   PlayerData_Dispatch_692__Fun_10() : base(1, 1) {
		}
		/// <summary>
		/// The argument arrives in one of two slots. Runtime.undefined in __fn_dyn1 marks that the
		/// value was passed unboxed in __fn_float1, so the double is boxed and stringified instead.
		/// Otherwise the object itself is stringified.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string k25 = (((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? (haxe.lang.Runtime.toString(((object)(__fn_float1)))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return ((double)(this.Delegate(k25)) );
		}
		
		
		/// <summary>
		/// Std.parseInt reads a leading integer from the string, so with "42" in __fn_dyn1 the path
		/// is "42" to 42 to 42.0 from __hx_invoke1_f. Std.parseInt yields null for text with no
		/// number, and that null goes straight into Runtime.toInt.
		/// </summary>
		public  int Delegate(string k25) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k25));
		}
		
		/// <summary>
		/// Static slot typed to this class. Anything stored here is shared by every caller in the
		/// process, and nothing in these classes reads or writes it.
		/// </summary>
		public static PlayerData_Dispatch_692__Fun_10 __hx_current;
	}
	/// <summary>
	/// Converts a dynamic value to an int, then hands it back as a double through the numeric entry
	/// point.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_7 : haxe.lang.Function {
		public   PlayerData_Dispatch_692__Fun_7() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The conditional's result is typed object. When the undefined sentinel is present,
			// the double is boxed so that Delegate sees one uniform argument type either way.
			object v26 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v26)) );
		}
		
		
		/// <summary>
		/// Runtime.toInt does the whole conversion here; no parsing or string step is involved.
		/// </summary>
		public  int Delegate(object v26) {
			return haxe.lang.Runtime.toInt(v26);
		}
		
		public static PlayerData_Dispatch_692__Fun_7 __hx_current;
	}
	/// <summary>
	/// Converts a value to double. Delegate already returns double, so the result is returned
	/// without an int step in between.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_1 : haxe.lang.Function {
		public   PlayerData_Dispatch_692__Fun_1() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v29 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return this.Delegate(v29);
		}
		
		
		public  double Delegate(object v29) {
			return ((double)(haxe.lang.Runtime.toDouble(v29)) );
		}
		
		public static PlayerData_Dispatch_692__Fun_1 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value. Its body matches PlayerData_Dispatch_692__Fun_7; only
	/// the local name differs.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun : haxe.lang.Function {
		public   PlayerData_Dispatch_692__Fun() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v30 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v30)) );
		}
		
		
		public  int Delegate(object v30) {
			return haxe.lang.Runtime.toInt(v30);
		}
		
		public static PlayerData_Dispatch_692__Fun __hx_current;
	}
	/// <summary>
	/// String-key parser: the value is stringified and read with Std.parseInt, as in
	/// PlayerData_Dispatch_692__Fun_10.
	/// </summary>
	public class PlayerData_new_692__Fun_56 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_56() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// Whichever slot holds the real value, the result is a string, so Delegate only ever
			// parses text.
			string k2 = (((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? (haxe.lang.Runtime.toString(((object)(__fn_float1)))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return ((double)(this.Delegate(k2)) );
		}
		
		
		public  int Delegate(string k2) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k2));
		}
		
		public static PlayerData_new_692__Fun_56 __hx_current;
	}
	/// <summary>
	/// Double conversion. Delegate returns double, so the cast at the return is only a widening of
	/// the same type.
	/// </summary>
	public class PlayerData_new_692__Fun_53 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_53() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v3 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v3)) );
		}
		
		
		public  double Delegate(object v3) {
			return ((double)(haxe.lang.Runtime.toDouble(v3)) );
		}
		
		public static PlayerData_new_692__Fun_53 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value through Runtime.toInt, widened to double on return.
	/// </summary>
	public class PlayerData_new_692__Fun_49 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_49() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v5 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v5)) );
		}
		
		
		public  int Delegate(object v5) {
			return haxe.lang.Runtime.toInt(v5);
		}
		
		public static PlayerData_new_692__Fun_49 __hx_current;
	}
	/// <summary>
	/// Same integer conversion as PlayerData_new_692__Fun_49, kept as a separate class and instance
	/// type.
	/// </summary>
	public class PlayerData_new_692__Fun_47 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_47() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v6 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v6)) );
		}
		
		
		public  int Delegate(object v6) {
			return haxe.lang.Runtime.toInt(v6);
		}
		
		public static PlayerData_new_692__Fun_47 __hx_current;
	}
	/// <summary>
	/// Double conversion. The return passes Delegate's double through unchanged.
	/// </summary>
	public class PlayerData_new_692__Fun_45 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_45() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v7 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return this.Delegate(v7);
		}
		
		
		public  double Delegate(object v7) {
			return ((double)(haxe.lang.Runtime.toDouble(v7)) );
		}
		
		public static PlayerData_new_692__Fun_45 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value; the int from Runtime.toInt becomes the double result.
	/// </summary>
	public class PlayerData_new_692__Fun_42 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_42() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v9 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v9)) );
		}
		
		
		public  int Delegate(object v9) {
			return haxe.lang.Runtime.toInt(v9);
		}
		
		public static PlayerData_new_692__Fun_42 __hx_current;
	}
	/// <summary>
	/// Integer conversion through Runtime.toInt, with the same sentinel handling as the classes
	/// above.
	/// </summary>
	public class PlayerData_new_692__Fun_39 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_39() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v10 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v10)) );
		}
		
		
		public  int Delegate(object v10) {
			return haxe.lang.Runtime.toInt(v10);
		}
		
		public static PlayerData_new_692__Fun_39 __hx_current;
	}
	/// <summary>
	/// String-key parser: the value goes through toString and then Std.parseInt before being
	/// returned as a double.
	/// </summary>
	public class PlayerData_new_692__Fun_38 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_38() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string k11 = (((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? (haxe.lang.Runtime.toString(((object)(__fn_float1)))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return ((double)(this.Delegate(k11)) );
		}
		
		
		public  int Delegate(string k11) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k11));
		}
		
		public static PlayerData_new_692__Fun_38 __hx_current;
	}
	/// <summary>
	/// String-key parser matching PlayerData_new_692__Fun_38.
	/// </summary>
	public class PlayerData_new_692__Fun_37 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_37() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string k12 = (((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? (haxe.lang.Runtime.toString(((object)(__fn_float1)))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return ((double)(this.Delegate(k12)) );
		}
		
		
		public  int Delegate(string k12) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k12));
		}
		
		public static PlayerData_new_692__Fun_37 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_33 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_33() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v13 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v13)) );
		}
		
		
		public  int Delegate(object v13) {
			return haxe.lang.Runtime.toInt(v13);
		}
		
		public static PlayerData_new_692__Fun_33 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_31 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_31() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v14 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v14)) );
		}
		
		
		public  int Delegate(object v14) {
			return haxe.lang.Runtime.toInt(v14);
		}
		
		public static PlayerData_new_692__Fun_31 __hx_current;
	}
	/// <summary>
	/// String-key parser: stringify, then Std.parseInt, then Runtime.toInt.
	/// </summary>
	public class PlayerData_new_692__Fun_30 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_30() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			string k15 = (((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? (haxe.lang.Runtime.toString(((object)(__fn_float1)))) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			return ((double)(this.Delegate(k15)) );
		}
		
		
		public  int Delegate(string k15) {
			return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k15));
		}
		
		public static PlayerData_new_692__Fun_30 __hx_current;
	}
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_25 : haxe.lang.Function {
		public   PlayerData_new_692__Fun_25() : base(1, 1) {
		}
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object v17 = ((object)(((__fn_dyn1 == haxe.lang.Runtime.undefined)) ? ((((double)(__fn_float1)))) : (__fn_dyn1)) );
			return ((double)(this.Delegate(v17)) );
		}
		
		
		public  int Delegate(object v17) {
			return haxe.lang.Runtime.toInt(v17);
		}
		
		public static PlayerData_new_692__Fun_25 __hx_current;
	}
}

namespace lanvetor.rambo.gameData {
	
	
	/// <summary>
	/// Integer conversion of a dynamic value, written with unchecked blocks. Those blocks affect
	/// only integer arithmetic and conversions written directly inside them, not the code inside
	/// the Runtime methods they call.
	/// </summary>
	public class PlayerData_new_692__Fun_21 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_21 __hx_current;
		
		
		public PlayerData_new_692__Fun_21() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Boxing __fn_float1 here gives both branches the type object, so the same
				// Delegate handles the unboxed and boxed calls.
				object v19 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v19)) );
			}
		}
		
		
		/// <summary>
		/// The int result becomes a double in __hx_invoke1_f. Every int value fits exactly in a
		/// double, so nothing is lost on the way back.
		/// </summary>
		public int Delegate(object v19) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v19);
			}
		}
		
	}
	
	
	/// <summary>
	/// Integer conversion of a dynamic value, with the same sentinel check.
	/// </summary>
	public class PlayerData_new_692__Fun_17 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_17 __hx_current;
		
		
		public PlayerData_new_692__Fun_17() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v21 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v21)) );
			}
		}
		
		
		public int Delegate(object v21) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v21);
			}
		}
		
	}
	
	
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_15 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_15 __hx_current;
		
		
		public PlayerData_new_692__Fun_15() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v22 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v22)) );
			}
		}
		
		
		public int Delegate(object v22) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v22);
			}
		}
		
	}
	
	
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_13 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_13 __hx_current;
		
		
		public PlayerData_new_692__Fun_13() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v23 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v23)) );
			}
		}
		
		
		public int Delegate(object v23) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v23);
			}
		}
		
	}
	
	
	/// <summary>
	/// String-key parser: the chosen argument is stringified and read with Std.parseInt.
	/// </summary>
	public class PlayerData_new_692__Fun_10 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_10 __hx_current;
		
		
		public PlayerData_new_692__Fun_10() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Both branches end in Runtime.toString, so a number passed unboxed is parsed from
				// its string form rather than converted directly.
				string k25 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
				return ((double) (this.Delegate(k25)) );
			}
		}
		
		
		public int Delegate(string k25) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k25));
			}
		}
		
	}
	
	
	/// <summary>
	/// Integer conversion of a dynamic value.
	/// </summary>
	public class PlayerData_new_692__Fun_7 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_7 __hx_current;
		
		
		public PlayerData_new_692__Fun_7() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v26 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v26)) );
			}
		}
		
		
		public int Delegate(object v26) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v26);
			}
		}
		
	}
	
	
	/// <summary>
	/// Double conversion. Delegate returns double, and the cast at the return is redundant but
	/// keeps the same shape as the int variants.
	/// </summary>
	public class PlayerData_new_692__Fun_1 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_1 __hx_current;
		
		
		public PlayerData_new_692__Fun_1() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v29 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v29)) );
			}
		}
		
		
		public double Delegate(object v29) {
			unchecked {
				return global::haxe.lang.Runtime.toDouble(v29);
			}
		}
		
	}
	
	
	/// <summary>
	/// Integer conversion of a dynamic value, with the same two-slot argument handling as every
	/// class here.
	/// </summary>
	public class PlayerData_new_692__Fun : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun __hx_current;
		
		
		public PlayerData_new_692__Fun() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				object v30 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				return ((double) (this.Delegate(v30)) );
			}
		}
		
		
		/// <summary>
		/// Runtime.toInt decides how non-integer inputs are turned into an int. The int it returns
		/// is widened to double by __hx_invoke1_f.
		/// </summary>
		public int Delegate(object v30) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v30);
			}
		}
		
	}
	
} // end namespace lanvetor.rambo.gameData
