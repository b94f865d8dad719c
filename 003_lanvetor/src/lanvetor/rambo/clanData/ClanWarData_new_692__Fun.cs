/*
 * Value converter used by the ClanWarData constructor for members, building a ClanWarMember from
 * each raw entry passed to it.
 */
using System;
using elravan.clientapi;
using haxe.lang;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_new_692__Fun : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_new_692__Fun __hx_current;
		
		public ClanWarData_new_692__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A Runtime.undefined object slot selects the boxed double argument.
			object v1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? ( ( object ) ( __fn_float1 ) ) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		
		public  lanvetor.rambo.clanData.ClanWarMember Delegate(object v1)
		{
			return new global::lanvetor.rambo.clanData.ClanWarMember(((object) (v1) ));
		}
		
		
	}
}
