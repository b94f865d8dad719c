/*
 * Builds a gameData Hero from a raw record as a one-argument function object, reachable through
 * the typed Delegate or the dynamic entry point.
 */
using System;
using elravan.clientapi;
using haxe.lang;
using lanvetor.rambo.gameData;

namespace lanvetor.rambo.clanData
{
	public class ClanDataBase_new_692__Fun_1 : global::haxe.lang.Function
	{
		public static lanvetor.rambo.clanData.ClanDataBase_new_692__Fun_1 __hx_current;
		
		public ClanDataBase_new_692__Fun_1() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Falls back to the boxed double when the object slot is Runtime.undefined.
			object v = global::haxe.lang.Runtime.undefined == ( ( object ) ( __fn_dyn1 ) ) ? ( ( object ) ( __fn_float1 ) ) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public  lanvetor.rambo.gameData.Hero Delegate(object v)
		{
			return new global::lanvetor.rambo.gameData.Hero(((object) (v) ));
		}
		
		
	}
}
