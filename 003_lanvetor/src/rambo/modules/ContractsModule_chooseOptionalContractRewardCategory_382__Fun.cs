/*
 * Wraps a captured object as a one-argument callable that reads one of its fields by key through
 * reflection and returns that field as an integer carried in a double.
 */
namespace rambo.modules
{
	public class ContractsModule_chooseOptionalContractRewardCategory_382__Fun : haxe.lang.Function
	{
		
		public ContractsModule_chooseOptionalContractRewardCategory_382__Fun(object contents) : base(1, 1)
		{
			this.contents = contents;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// The numeric argument is used only when the boxed one is undefined; either way the
			// key becomes a string field name.
			string a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) ))) );
			return ((double) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(this.contents, a))) );
		}
		
		
		public object contents;
		
	}
}
