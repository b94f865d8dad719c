/*
 * Numeric key used by the hero-parts algorithm: it maps a hero id to its defId through the
 * captured self.heroes map and returns that def id's fraction from partsPct, or 0.0 when there is
 * no entry.
 */
namespace rambo.modules.algorithms
{
	public class HeroPartsAlgorithm_getPacks_32__Fun : global::haxe.lang.Function
	{
		public object selfHeroes;
		
		public object partsPct;
		
		
		public HeroPartsAlgorithm_getPacks_32__Fun(object selfHeroes, object partsPct) : base(1, 1)
		{
			this.selfHeroes = selfHeroes;
			this.partsPct = partsPct;
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			int heroId = ( (object.ReferenceEquals(__fn_dyn1, global::haxe.lang.Runtime.undefined)) ? (  ((int) (__fn_float1) ) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) ;
			string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.selfHeroes, global::haxe.root.Std.@string(((object) (heroId) ))), "defId", 1461859584, true));
			// Example: with partsPct {h_a: 0.5}, a hero whose defId is h_a scores 0.5 and any
			// other hero scores 0.0.
			if (global::haxe.root.Reflect.hasField(this.partsPct, defId))
			{
				return global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.partsPct, defId));
			}
			
			return 0.0;
		}
		
		
	}
}
