/*
 * Function object of arity one that reads its argument as an Array, from the dynamic slot or from
 * the float slot when that is undefined, and always returns null.
 */
using System;
namespace elravan.core
{
	public class DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun : global::haxe.lang.Function
	{
		public DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun() : base(1, 0)
		{
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			global::haxe.root.Array d = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::haxe.root.Array) ((object) (__fn_float1) ))) : (((global::haxe.root.Array) (__fn_dyn1) )) );
			return default(object);
		}
		
		
		public static global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_190__Fun __hx_current;
		
		
	}
}
