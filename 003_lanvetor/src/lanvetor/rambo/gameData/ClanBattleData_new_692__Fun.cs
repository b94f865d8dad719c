/*
 * Wraps the building of a Squad from a dynamic value in a one-argument Haxe function object, for
 * use wherever a haxe.lang.Function is expected.
 */
using System;

namespace lanvetor.rambo.gameData
{
	public class ClanBattleData_new_692__Fun : haxe.lang.Function
	{
		public ClanBattleData_new_692__Fun() : 
				base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// An undefined dynamic argument means the value came in the numeric slot, so that one
			// is used.
			object v = (object) ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? __fn_float1 : __fn_dyn1);
			return this.Delegate(v);
		}
		
		
		public  Squad Delegate(object v)
		{
			return (Squad) ChildClassFactory.create<object>("lanvetor.rambo.gameData.Squad", v);
		}
		
		
		public static ClanBattleData_new_692__Fun __hx_current;
	}


}
