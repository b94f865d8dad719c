/*
 * Compares two hero id keys for getTopThreeHeroes' sort so that a higher valueExtractor value
 * comes first. When values are equal, the id strings break the tie in ascending order. Each key is
 * parsed to an int before valueExtractor is called on it.
 */
using System;

namespace rambo.modules.algorithms
{
	public class LocalOfferAlgorithmBase_getTopThreeHeroes_62__Fun : haxe.lang.Function
	{
		public LocalOfferAlgorithmBase_getTopThreeHeroes_62__Fun(haxe.lang.Function valueExtractor) : base(2, 1)
		{
			this.valueExtractor = valueExtractor;
		}

		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2)
		{
			// Each argument arrives either in the float slot or the dynamic slot. The dynamic one
			// is used unless it is undefined. Example: values 5 and 8 give -compare(5, 8), a
			// positive result, so the second key sorts first. Tied keys "10" and "9" keep "10"
			// first.
			string k2 = ( (__fn_dyn2 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(__fn_float2)) : (haxe.lang.Runtime.toString(__fn_dyn2)) );
			string k1 = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (haxe.lang.Runtime.toString(__fn_float1)) : (haxe.lang.Runtime.toString(__fn_dyn1)) );
			Object value1 = this.valueExtractor.__hx_invoke1_o(haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k1)), global::haxe.lang.Runtime.undefined);
			Object value2 = this.valueExtractor.__hx_invoke1_o(haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(k2)), global::haxe.lang.Runtime.undefined);
			if (haxe.lang.Runtime.eq(value1, value2)) 
			{
				return haxe.root.Reflect.compare(k1, k2);
			}
			
			return -haxe.root.Reflect.compare(value1, value2);
		}


		public haxe.lang.Function valueExtractor;
	}
}
