using System;

namespace lanvetor.rambo.gameData
{
	public class MineMapCell_Dispatch_692__Fun : haxe.lang.Function
{
	public  MineMapCell_Dispatch_692__Fun() : base(1, 1) {
	}
	
	
	/// <summary>
	/// Undefined in the object slot means the argument came through the float slot, so that double
	/// is boxed and converted like any other value.
	/// </summary>
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		// Widened to double to fit this invoke signature.
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineMapCell_Dispatch_692__Fun __hx_current;
}

}


namespace lanvetor.rambo.gameData
{
	public class MineMapCell_new_692__Fun : haxe.lang.Function
{
	public  MineMapCell_new_692__Fun() : base(1, 1) {
	}
	
	
	public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
		object a = (__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		return ((double) (this.Delegate(a)) );
	}
	
	
	public  int Delegate(object v) {
		return haxe.lang.Runtime.toInt(v);
	}
	
	public static MineMapCell_new_692__Fun __hx_current;
}

}
