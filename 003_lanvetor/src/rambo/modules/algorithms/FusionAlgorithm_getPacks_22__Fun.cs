/*
 * Filter used by the fusion algorithm: true when the hero's fusionCounter, looked up by id string
 * in the captured self.heroes map and truncated to an int, is above zero.
 */
namespace rambo.modules.algorithms
{
	public class FusionAlgorithm_getPacks_22__Fun : global::haxe.lang.Function
	{
		public object selfHeroes;
		
		
		public FusionAlgorithm_getPacks_22__Fun(object selfHeroes) : base(1, 0)
		{
			this.selfHeroes = selfHeroes;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			int heroId = ( (object.ReferenceEquals(__fn_dyn1, global::haxe.lang.Runtime.undefined)) ? (  ((int) (__fn_float1) ) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) ;
			// Truncation happens before the comparison, so a hero passes only when fusionCounter
			// is at least 1; 0.5 fails.
			return (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(this.selfHeroes, global::haxe.root.Std.@string(((object) (heroId) ))), "fusionCounter", 245947224, true)) )) ), ((object) (0) )) > 0);
		}
		
		
	}
}
