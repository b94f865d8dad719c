using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Shotgunner_makeShot_39__Fun : haxe.lang.Function {
		public    Shotgunner_makeShot_39__Fun(Vec2 hitPos, int damageDistSq, int damage, haxe.root.Array cone) : base(1, 1) {
			unchecked {
				this.hitPos = hitPos;
				this.damageDistSq = damageDistSq;
				this.damage = damage;
				this.cone = cone;
			}
		}
		
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			unchecked {
				int index = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((int) (__fn_float1)) : ((int) (haxe.lang.Runtime.toInt(__fn_dyn1)));
				MapObject obj1 = State.instance.objects[index];
				// The as cast yields null for any object that is not a Building, and the next
				// check skips it.
				Building other = ((object) (obj1) ) as Building;
				if ((((other == default(Building))) || (other.health <= 0))) {
					return ((double) (this.damageDistSq) );
				}
				
				int dx = hitPos.x;
				int dy = hitPos.y;
				int minX = other.extMinX;
				int minY = other.extMinY;
				int maxX = other.extMaxX;
				int maxY = other.extMaxY;
				int distSq = 0;
				if ((dx < minX)) {
					int tmp = minX - dx;
					distSq += tmp * tmp;
				}
				else if ((dx > maxX)) {
					int tmp1 = dx - maxX;
					distSq += tmp1 * tmp1;
				}
				
				if ((dy < minY)) {
					int tmp2 = minY - dy;
					distSq += tmp2 * tmp2;
				}
				else if ((dy > maxY)) {
					int tmp3 = dy - maxY;
					distSq += tmp3 * tmp3;
				}
				
				// The hit test uses minX through maxY rather than the ext bounds, and the cone
				// alone decides it.
				if (MathUtils.intersectRectPoly(other.minX, other.minY, other.maxX, other.maxY, this.cone)) {
					other.changeHealth(-(this.damage), default(Unit));
				}
				
				// Returns damageDistSq whether or not the building was hit.
				return ((double) (this.damageDistSq) );
			}
		}
		
		
		public  Vec2 hitPos;
		
		public  int damageDistSq;
		
		public  int damage;
		
		public  haxe.root.Array cone;
		
	}
}
