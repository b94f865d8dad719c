/*
 * Factory that wraps a raw entry as a new ClanJoinRequest. The dynamic entry picks the number slot
 * when the object slot holds the undefined marker, then builds it the same way Delegate does.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanData_Dispatch_692__Fun_5 : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanData_Dispatch_692__Fun_5 __hx_current;
		
		public ClanData_Dispatch_692__Fun_5() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v2 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return new lanvetor.rambo.clanData.ClanJoinRequest(((object) (v2) ));
		}
		
		
		public lanvetor.rambo.clanData.ClanJoinRequest Delegate(object v2)
		{
			return new lanvetor.rambo.clanData.ClanJoinRequest(((object) (v2) ));
		}
		
		
	}
}
