/*
 * Filter used by the hero-parts algorithm: it maps a hero id to its defId through the captured
 * self.heroes map and returns true only when partsPct holds a value above zero for that def id.
 */
namespace rambo.modules.algorithms
{
	public class HeroPartsAlgorithm_getPacks_36__Fun : global::haxe.lang.Function
	{
		public object selfHeroes;
		
		public object partsPct;
		
		
		public HeroPartsAlgorithm_getPacks_36__Fun(object selfHeroes, object partsPct) : base(1, 0)
		{
			this.selfHeroes = selfHeroes;
			this.partsPct = partsPct;
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			int heroId = ( (object.ReferenceEquals(__fn_dyn1, global::haxe.lang.Runtime.undefined)) ? (  ((int) (__fn_float1) ) ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) ) ;
			string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.selfHeroes, global::haxe.root.Std.@string(((object) (heroId) ))), "defId", 1461859584, true));
			if (global::haxe.root.Reflect.hasField(this.partsPct, defId))
			{
				// Stored entries are never exactly zero because zero counts were skipped, so this
				// is false only for negative fractions.
				return (global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(this.partsPct, defId)) > 0.0);
			}
			
			// Heroes with no partsPct entry, including those with zero parts, never pass.
			return false;
		}
		
		
	}
}
