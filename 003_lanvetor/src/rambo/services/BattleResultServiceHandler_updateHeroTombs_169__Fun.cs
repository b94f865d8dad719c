/*
 * Orders hero tomb objects by their integer itemId, returning -1, 1 or 0; updateHeroTombs sorts
 * with it so the lowest itemId comes first.
 */
using haxe.lang;

namespace rambo.services {
	public class BattleResultServiceHandler_updateHeroTombs_169__Fun : global::haxe.lang.Function {
		
		public BattleResultServiceHandler_updateHeroTombs_169__Fun() : base(((int) (2) ), ((int) (1) )) {
		}
		
		
		/// <summary>
		/// A single shared instance, set by updateHeroTombs on first use.
		/// </summary>
		public static global::rambo.services.BattleResultServiceHandler_updateHeroTombs_169__Fun __hx_current;
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			// An argument equal to Runtime.undefined means the value came in through the float
			// slot, so it is boxed from there.
			object b = ((__fn_dyn2 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float2) ) : ((object) (__fn_dyn2) ));
			object a = ((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : ((object) (__fn_dyn1) ));
			if (( ((int) (global::haxe.lang.Runtime.getField_f(a, "itemId", 151629774, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(b, "itemId", 151629774, true)) ) != 0 )) {
				if ((global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(a, "itemId", 151629774, true)) )) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(b, "itemId", 151629774, true)) )) )) < 0)) {
					return -1;
				}
				
				return 1;
			}
			
			return 0;
		}
		
	}
}
