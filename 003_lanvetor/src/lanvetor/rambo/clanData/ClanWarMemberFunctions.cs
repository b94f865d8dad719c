/*
 * Holds four function objects that turn one argument into an int. A caller goes through
 * __hx_invoke1_f, which passes on the boxed float when the dynamic slot holds Runtime.undefined
 * and otherwise passes the dynamic value. Delegate converts that value with Runtime.toInt, and the
 * int widens to the double return.
 */
using System;
using haxe.lang;
namespace lanvetor.rambo.clanData
{
	public class ClanWarMember_Dispatch_692__Fun_1 : haxe.lang.Function
	{
		/// <summary>
		/// Static slot typed as this class, so one value is shared by all code that reads it.
		/// </summary>
		public static ClanWarMember_Dispatch_692__Fun_1 __hx_current;
		
		public  ClanWarMember_Dispatch_692__Fun_1() : base(1, 1)
		{
		}
		
		
		/// <summary>
		/// Worked case: a call with 3.7 and Runtime.undefined boxes 3.7 and hands it to Delegate,
		/// whose int comes back as a double.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// The undefined check uses ==, so a dynamic argument that is null, not undefined, is
			// passed on as null rather than replaced by the float.
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		public int Delegate(object v)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
	
	
	/// <summary>
	/// This class behaves the same as the class above; only its name differs.
	/// </summary>
	public class ClanWarMember_Dispatch_692__Fun : haxe.lang.Function
	{
		public static ClanWarMember_Dispatch_692__Fun __hx_current;
		
		public  ClanWarMember_Dispatch_692__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		/// <summary>
		/// The conversion matches the other Delegate methods; only the parameter name v1 differs.
		/// </summary>
		public int Delegate(object v1)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
		
	}
	
	
	public class ClanWarMember_new_692__Fun_1 : haxe.lang.Function
	{
		public static ClanWarMember_new_692__Fun_1 __hx_current;
		
		public  ClanWarMember_new_692__Fun_1() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		public int Delegate(object v)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v)) );
		}
		
		
	}
	
	
	public class ClanWarMember_new_692__Fun : haxe.lang.Function
	{
		public static ClanWarMember_new_692__Fun __hx_current;
		
		public  ClanWarMember_new_692__Fun() : base(1, 1)
		{
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			return this.Delegate(((object) (((__fn_dyn1 == global::haxe.lang.Runtime.undefined)) ? ((object) (__fn_float1)) : ((object) (__fn_dyn1)))));
		}
		
		
		/// <summary>
		/// The conversion is the same as in the three classes above.
		/// </summary>
		public int Delegate(object v1)
		{
			return ((int) (global::haxe.lang.Runtime.toInt(v1)) );
		}
		
		
	}
	
	
}
