/*
 * A callable that takes one argument, from the dynamic slot or from the float slot when the
 * dynamic slot holds the undefined marker, and returns it converted by haxe.lang.Runtime.toInt as
 * a double.
 */
namespace lanvetor.rambo.gameData {
	public class BattleRewardAtStake_Dispatch_692__Fun_1 : haxe.lang.Function {
		public static BattleRewardAtStake_Dispatch_692__Fun_1 __hx_current;
		
		public BattleRewardAtStake_Dispatch_692__Fun_1() : base(1, 1) {
			
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			object a = ( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1)) : __fn_dyn1 );
			return this.Delegate(a);
		}
		
		
		public  int Delegate(object v) {
			return haxe.lang.Runtime.toInt(v);
		}
		
		
	}
}
