using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Turns one untyped value into an int through its text form, so a number and its spelling, for
	/// example 12 and "12", both give 12.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_56 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_56 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_56() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Delegate's int is widened to double here, because this is the float-returning entry
		/// point.
		/// </summary>
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   // Callers pass a number unboxed in the float slot and put Runtime.undefined in the
			   // object slot. Only then is the float used. A real object argument always wins over
			   // the float slot.
			   string k2 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k2);
		}
		
		
		public   int Delegate(string k2) {
			   // Std.parseInt gives null for text that holds no number. toInt turns that nullable
			   // result into a plain int, so unreadable text comes out as 0 and does not throw.
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k2));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Turns one untyped value straight into a double, with no text round trip.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_53 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_53 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_53() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   // Same slot rule as the text helpers: the float is used only when the object slot
			   // holds the undefined marker.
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
	/// Turns one untyped value straight into an int, with no text parsing.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_49 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_49 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_49() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v5 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v5);
		}
		
		
		public   int Delegate(object v5) {
			   // A double is cut toward zero here, so 3.9 gives 3 and -3.9 gives -3. A string is
			   // not parsed the way the text helpers parse it.
			   return haxe.lang.Runtime.toInt(v5);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_47 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_47 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_47() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v6 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v6);
		}
		
		
		public   int Delegate(object v6) {
			   return haxe.lang.Runtime.toInt(v6);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct double conversion as PlayerData_Dispatch_692__Fun_53.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_45 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_45 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_45() : base(1, 1) {
		}
		
		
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
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_42 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_42 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_42() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v9 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v9);
		}
		
		
		public   int Delegate(object v9) {
			   return haxe.lang.Runtime.toInt(v9);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_39 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_39 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_39() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v10 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v10);
		}
		
		
		public   int Delegate(object v10) {
			   return haxe.lang.Runtime.toInt(v10);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same text-parse int conversion as PlayerData_Dispatch_692__Fun_56.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_38 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_38 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_38() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k11 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k11);
		}
		
		
		public   int Delegate(string k11) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k11));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same text-parse int conversion as PlayerData_Dispatch_692__Fun_56.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_37 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_37 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_37() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k12 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k12);
		}
		
		
		public   int Delegate(string k12) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k12));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_33 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_33 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_33() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v13 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v13);
		}
		
		
		public   int Delegate(object v13) {
			   return haxe.lang.Runtime.toInt(v13);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_31 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_31 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_31() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v14 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v14);
		}
		
		
		public   int Delegate(object v14) {
			   return haxe.lang.Runtime.toInt(v14);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same text-parse int conversion as PlayerData_Dispatch_692__Fun_56.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_30 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_30 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_30() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   string k15 = ((string) (__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1))) : haxe.lang.Runtime.toString(__fn_dyn1)) );
			   return Delegate(k15);
		}
		
		
		public   int Delegate(string k15) {
			   return haxe.lang.Runtime.toInt(haxe.root.Std.parseInt(k15));
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_25 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_25 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_25() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v17 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v17);
		}
		
		
		public   int Delegate(object v17) {
			   return haxe.lang.Runtime.toInt(v17);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_21 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_21 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_21() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v19 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v19);
		}
		
		
		public   int Delegate(object v19) {
			   return haxe.lang.Runtime.toInt(v19);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_17 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_17 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_17() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v21 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v21);
		}
		
		
		public   int Delegate(object v21) {
			   return haxe.lang.Runtime.toInt(v21);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_15 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_15 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_15() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v22 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v22);
		}
		
		
		public   int Delegate(object v22) {
			   return haxe.lang.Runtime.toInt(v22);
		}
		
		
	}
}




namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Same direct int conversion as PlayerData_Dispatch_692__Fun_49.
	/// </summary>
	public class PlayerData_Dispatch_692__Fun_13 : haxe.lang.Function {
		public static PlayerData_Dispatch_692__Fun_13 __hx_current;
		
		public PlayerData_Dispatch_692__Fun_13() : base(1, 1) {
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			   object v23 = ((object) (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1)) : __fn_dyn1) );
			   return Delegate(v23);
		}
		
		
		public   int Delegate(object v23) {
			   return haxe.lang.Runtime.toInt(v23);
		}
		
		
	}
}
