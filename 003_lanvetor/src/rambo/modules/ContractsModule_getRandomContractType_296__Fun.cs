/*
 * Holds a weights object and acts as a one-argument function from a key to that key's weight, read
 * by reflective field lookup and converted to an integer.
 */
namespace rambo.modules
{
	public class ContractsModule_getRandomContractType_296__Fun : haxe.lang.Function
	{
		
		public ContractsModule_getRandomContractType_296__Fun(object weights) : base(1, 1)
		{
			this.weights = weights;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// The boxed argument wins; the numeric one is stringified only as a fallback.
			string a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ))) );
			return ((double) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(this.weights, a))) );
		}
		
		
		public object weights;
		
	}
}
