using System;

namespace lanvetor.rambo.gameData {
	
	
	/// <summary>
	/// Callback that turns one loosely typed value into a whole number. The int result is widened
	/// to double to fit this double-returning entry point.
	/// </summary>
	public class PlayerData_new_692__Fun_21 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_21 __hx_current;
		
		
		public PlayerData_new_692__Fun_21() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		/// <summary>
		/// The argument arrives in one of two slots. Either __fn_float1 holds a raw double and
		/// __fn_dyn1 holds the undefined marker, or __fn_dyn1 holds the value itself.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// Boxing the raw double lets Delegate take a single object parameter, whichever
				// slot was used.
				object v19 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 );
				// Widening int to double is exact, so a result of 42 comes back as 42.0.
				return ((double) (this.Delegate(v19)) );
			}
		}
		
		
		public int Delegate(object v19) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v19);
			}
		}
		
	}
	
	
	/// <summary>
	/// Same conversion as PlayerData_new_692__Fun_21: any value to a whole number.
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
	/// Same conversion as PlayerData_new_692__Fun_21.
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
	/// Same conversion as PlayerData_new_692__Fun_21.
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
	/// Callback that reads a text key as a whole number.
	/// </summary>
	public class PlayerData_new_692__Fun_10 : global::haxe.lang.Function {
		
		public static PlayerData_new_692__Fun_10 __hx_current;
		
		
		public PlayerData_new_692__Fun_10() : base(1, 1) {
			unchecked {
			}
			
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// A key passed as a raw double is turned into text first, so numeric and text keys
				// both go through parseInt.
				string k25 = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ( global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) ) : global::haxe.lang.Runtime.toString(__fn_dyn1) );
				return ((double) (this.Delegate(k25)) );
			}
		}
		
		
		public int Delegate(string k25) {
			unchecked {
				// parseInt's result is boxed, so toInt converts it to a plain int.
				return global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k25));
			}
		}
		
	}
	
	
	/// <summary>
	/// Same conversion as PlayerData_new_692__Fun_21.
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
	/// Same conversion as PlayerData_new_692__Fun_21.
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
		
		
		public int Delegate(object v30) {
			unchecked {
				return global::haxe.lang.Runtime.toInt(v30);
			}
		}
		
	}
	
} // end namespace lanvetor.rambo.gameData
