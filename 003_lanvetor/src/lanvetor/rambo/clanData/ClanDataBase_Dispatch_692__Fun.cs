/*
 * Factory for the members dictionary that ClanDataBase.Dispatch rebuilds: each raw entry becomes a
 * new ClanMember. The dynamic entry uses the number slot when the object slot holds the undefined
 * marker.
 */
using System;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_Dispatch_692__Fun : haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_Dispatch_692__Fun __hx_current;
		
		public ClanDataBase_Dispatch_692__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			object v1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			return new lanvetor.rambo.clanData.ClanMember(((object) (v1) ));
		}
		
		
		public lanvetor.rambo.clanData.ClanMember Delegate(object v1)
		{
			return new lanvetor.rambo.clanData.ClanMember(((object) (v1) ));
		}
		
		
	}
}
