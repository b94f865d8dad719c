using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	/// <summary>
	/// Node test for the object tree query: true when the node's box overlaps the cone.
	/// </summary>
	public class Shotgunner_makeShot_48__Fun : haxe.lang.Function {
		public    Shotgunner_makeShot_48__Fun(haxe.root.Array cone) : base(1, 0) {
			unchecked {
				this.cone = cone;
			}
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				BVHNode bvhNode = __fn_dyn1 == haxe.lang.Runtime.undefined ? ((BVHNode) ((object) (__fn_float1)) ) : ((BVHNode) __fn_dyn1 );
				return MathUtils.intersectRectPoly(bvhNode.minX, bvhNode.minY, bvhNode.maxX, bvhNode.maxY, ((haxe.root.Array) (this.cone) ));
			}
		}
		
		
		public  haxe.root.Array cone;
		
	}
}
