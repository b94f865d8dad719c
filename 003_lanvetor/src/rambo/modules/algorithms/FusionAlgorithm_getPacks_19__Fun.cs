/*
 * Numeric key used by the fusion algorithm: a hero's fusionCounter from the captured self.heroes
 * map, truncated to an int, so 3.9 yields 3.0.
 */
namespace rambo.modules.algorithms
{
	public class FusionAlgorithm_getPacks_19__Fun : global::haxe.lang.Function
	{
		public object selfHeroes;
		
		
		public FusionAlgorithm_getPacks_19__Fun(object selfHeroes) : base(1, 1)
		{
			this.selfHeroes = selfHeroes;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// Takes the id from the float slot when the dynamic slot is undefined.
			int heroId = ( (object.ReferenceEquals(__fn_dyn1, global::haxe.lang.Runtime.undefined)) ? (  ((int) (__fn_float1) ) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) ;
			return ((double) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.selfHeroes, global::haxe.root.Std.@string(((object) (heroId) ))), "fusionCounter", 245947224, true)) )) );
		}
		
		
	}
}
