/*
 * A one-argument callback that takes a defender index and damages that defender if it is alive and
 * within range.
 */
namespace rambo.battle {
	public class Actions_makeAreaDamage_101__Fun : global::haxe.lang.Function {
		
		public Actions_makeAreaDamage_101__Fun(int[] count, int posY, int posX, int r2Unit, int damage) : base(1, 1) {
			this.count = count;
			this.posY = posY;
			this.posX = posX;
			this.r2Unit = r2Unit;
			this.damage = damage;
		}
		
		
		/// <summary>
		/// A one-element array, so every call adds to the same counter, which whoever holds the
		/// array sees.
		/// </summary>
		public int[] count;
		
		public int posY;
		
		public int posX;
		
		public int r2Unit;
		
		public int damage;
		
		/// <summary>
		/// Hits each living unit of State.defenders within the radius; count[0] counts the hits.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The index arrives as a number when the dynamic argument is undefined; otherwise it
			// is converted from the object.
			int i = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ) ? (((int) (__fn_float1) )) : (global::haxe.lang.Runtime.toInt(__fn_dyn1));
			global::rambo.battle.entities.Unit unit = global::rambo.battle.State.instance.defenders[i];
			if (( unit.health > 0 )) {
				int dx = ( unit.posX - this.posX );
				int dy = ( unit.posY - this.posY );
				// r2Unit is a squared radius: 16 takes in a unit at dx 4, dy 0 but not one at dx
				// 3, dy 3 (18).
				if (( ( ( dx * dx ) + ( dy * dy ) ) <= this.r2Unit )) {
					unit.changeHealth(-(this.damage), null);
					this.count[0]++;
				}
				
			}
			
			return ((double) (this.r2Unit) );
		}
		
	}
}
