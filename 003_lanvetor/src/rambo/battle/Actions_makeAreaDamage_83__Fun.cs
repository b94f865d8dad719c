/*
 * A one-argument callback that takes an index into State.objects and damages that map object if it
 * is a standing Building whose footprint lies within range, counting each hit.
 */
namespace rambo.battle {
	public class Actions_makeAreaDamage_83__Fun : global::haxe.lang.Function {
		
		public Actions_makeAreaDamage_83__Fun(int[] count, int r2Object, int posY, int posX, int rObject, int damage) : base(1, 1) {
			this.count = count;
			this.r2Object = r2Object;
			this.posY = posY;
			this.posX = posX;
			this.rObject = rObject;
			this.damage = damage;
		}
		
		
		public int[] count;
		
		public int r2Object;
		
		public int posY;
		
		public int posX;
		
		public int rObject;
		
		public int damage;
		
		/// <summary>
		/// Hits each standing building whose footprint comes within the radius (rObject is its square);
		/// the query itself reaches 8 further (r2Object) so that large buildings are found.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int i = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ) ? (((int) (__fn_float1) )) : (global::haxe.lang.Runtime.toInt(__fn_dyn1));
			// Anything in the objects array that is not a Building is skipped, and so is a
			// destroyed one.
			global::rambo.battle.entities.Building b = ( ((object) (global::rambo.battle.State.instance.objects[i]) ) as global::rambo.battle.entities.Building );
			if (( ( b != null ) && ( b.health > 0 ) )) {
				// Per-axis gap from the point to the footprint, 0 inside it: a footprint spanning
				// 10..14 on x with posX 12 gives dx 0, and posY 3 against extMinY 6 gives dy 3.
				// The building is then hit when rObject is at least 9.
				int dx = ( (this.posX < b.extMinX) ) ? (( b.extMinX - this.posX )) : (( (this.posX > b.extMaxX) ) ? (( this.posX - b.extMaxX )) : (0));
				int dy = ( (this.posY < b.extMinY) ) ? (( b.extMinY - this.posY )) : (( (this.posY > b.extMaxY) ) ? (( this.posY - b.extMaxY )) : (0));
				if (( ( ( dx * dx ) + ( dy * dy ) ) <= this.rObject )) {
					b.changeHealth(-(this.damage), null);
					// count is shared across calls; changeHealth gets null as its second argument.
					this.count[0]++;
				}
				
			}
			
			return ((double) (this.r2Object) );
		}
		
	}
}
