/*
 * Per-object callback for a Tank rocket's building damage, called by objBVH.query with each object
 * index near the hit point. Objects that are not Buildings, or that have no health left, are
 * skipped.
 */
namespace rambo.battle.entities {
	public class Tank_launchRocket_25__Fun : haxe.lang.Function {
		public Tank_launchRocket_25__Fun(int hitPos_y, int hitPos_x, int damageRangeSq, int damage) : base(1, 1) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damageRangeSq = damageRangeSq;
				this.damage = damage;
			}
		}
		
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damageRangeSq;
		
		public int damage;
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				// When the boxed argument is Runtime.undefined, the index is taken from the double
				// argument.
				int objNum1 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (((int) (__fn_float1) )) : (haxe.lang.Runtime.toInt(__fn_dyn1)));
				global::rambo.battle.entities.MapObject o = global::rambo.battle.State.instance.objects[objNum1];
				global::rambo.battle.entities.Building b = (((object) (o) ) as global::rambo.battle.entities.Building);
				if (((b == null) || (b.health <= 0))) {
					return this.damageRangeSq;
				}
				
				int px = this.hitPos_x;
				int py = this.hitPos_y;
				int minX = b.extMinX;
				int minY = b.extMinY;
				int maxX = b.extMaxX;
				int maxY = b.extMaxY;
				// Squared distance from the hit point to the nearest point of the building's
				// extent box, zero when the point lies inside. For example, point (10, 5) against
				// x 12..20 and y 0..8 gives 2*2 + 0 = 4.
				int distSq = 0;
				if ((px < minX)) {
					int d = (minX - px);
					distSq = (distSq + (d * d));
				}
				else if ((px > maxX)) {
					int d = (px - maxX);
					distSq = (distSq + (d * d));
				}
				
				if ((py < minY)) {
					int d = (minY - py);
					distSq = (distSq + (d * d));
				}
				else if ((py > maxY)) {
					int d = (py - maxY);
					distSq = (distSq + (d * d));
				}
				
				int dist = distSq;
				// The range check is inclusive, so a building exactly at the edge is damaged.
				if ((dist <= this.damageRangeSq)) {
					b.changeHealth(-this.damage, null);
				}
				
				// Returns the squared range unchanged.
				return this.damageRangeSq;
			}
		}
		
		
	}
}
