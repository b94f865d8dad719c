/*
 * Turns a raw record into a ClanMember as a one-argument function object, callable through
 * Delegate or the dynamic __hx_invoke1_o.
 */
using System;
using elravan.clientapi;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_692__Fun : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_new_692__Fun __hx_current;
		
		public ClanDataBase_new_692__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// An undefined object slot means the argument came in the double slot, so that double
			// is boxed and passed on instead.
			object v1 = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? ( ( object ) ( __fn_float1 ) ) : __fn_dyn1;
			return this.Delegate(v1);
		}
		
		
		public  lanvetor.rambo.clanData.ClanMember Delegate(object v1)
		{
			return new global::lanvetor.rambo.clanData.ClanMember(((object) (v1) ));
		}
		
		
	}
}
