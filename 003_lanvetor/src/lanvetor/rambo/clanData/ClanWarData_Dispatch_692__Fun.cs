/*
 * Builds a ClanWarMember from one raw entry as a one-argument function object;
 * ClanWarData.Dispatch uses its Delegate as the value converter when a members dispatch replaces
 * the whole dictionary.
 */
using System;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanWarData_Dispatch_692__Fun : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanWarData_Dispatch_692__Fun __hx_current;
		
		public ClanWarData_Dispatch_692__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// An undefined object slot means a double was passed, and it is boxed instead.
			object v1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? ( ( object ) ( __fn_float1 ) ) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		
		public  lanvetor.rambo.clanData.ClanWarMember Delegate(object v1)
		{
			return new global::lanvetor.rambo.clanData.ClanWarMember(((object) (v1) ));
		}
		
		
	}
}
