namespace rambo.battle {
	/// <summary>
	/// Integer geometry for the simulation, so every platform computes the same battle.
	/// </summary>
	public class MathUtils : global::haxe.lang.HxObject {
		
		public MathUtils(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public MathUtils() {
			global::rambo.battle.MathUtils.__hx_ctor_rambo_battle_MathUtils(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_MathUtils(global::rambo.battle.MathUtils __hx_this) {
		}
		
		
		/// <summary>
		/// Sine of each whole degree from 0 to 180, in fixed point scaled by 2^20 (1048576). Angles
		/// past 180 use sin(360 - n) = -sin(n), and cosines are sin(n + 90).
		/// </summary>
		public static int[] sinTable = new int[]{
			0, 18300, 36595, 54878, 73145, 91389, 109606, 127789, 145934, 164033,
			182083, 200078, 218011, 235878, 253673, 271391, 289027, 306574, 324028, 341383,
			358634, 375776, 392803, 409711, 426494, 443147, 459665, 476044, 492277, 508360,
			524288, 540057, 555661, 571095, 586356, 601438, 616338, 631049, 645568, 659890,
			674012, 687928, 701634, 715127, 728402, 741455, 754282, 766880, 779244, 791370,
			803256, 814897, 826289, 837430, 848316, 858943, 869309, 879410, 889243, 898805,
			908093, 917105, 925838, 934288, 942454, 950333, 957922, 965219, 972223, 978930,
			985339, 991448, 997255, 1002758, 1007956, 1012847, 1017429, 1021701, 1025662, 1029311,
			1032646, 1035666, 1038371, 1040760, 1042832, 1044586, 1046022, 1047139, 1047937, 1048416,
			1048576, 1048416, 1047937, 1047139, 1046022, 1044586, 1042832, 1040760, 1038371, 1035666,
			1032646, 1029311, 1025662, 1021701, 1017429, 1012847, 1007956, 1002758, 997255, 991448,
			985339, 978930, 972223, 965219, 957922, 950333, 942454, 934288, 925838, 917105,
			908093, 898805, 889243, 879410, 869309, 858943, 848316, 837430, 826289, 814897,
			803256, 791370, 779244, 766880, 754282, 741455, 728402, 715127, 701634, 687928,
			674012, 659890, 645568, 631049, 616338, 601438, 586356, 571095, 555661, 540057,
			524288, 508360, 492277, 476044, 459665, 443147, 426494, 409711, 392803, 375776,
			358634, 341383, 324028, 306574, 289027, 271391, 253673, 235878, 218011, 200078,
			182083, 164033, 145934, 127789, 109606, 91389, 73145, 54878, 36595, 18300,
			0
		};
		
		/// <summary>
		/// Even-odd test of the point against the polygon's vertices (Vec2, in order). A point on a
		/// left or bottom edge counts as inside, one on a right or top edge as outside.
		/// </summary>
		public static bool ptInPoly(int x, int y, global::haxe.root.Array verts) {
			bool inside = false;
			int n = verts.length;
			int j = ( n - 1 );
			int i = 0;
			while (( i < n )) {
				global::rambo.battle.Vec2 a = ((global::rambo.battle.Vec2) (verts.__get(i)) );
				global::rambo.battle.Vec2 b = ((global::rambo.battle.Vec2) (verts.__get(j)) );
				if (( ( a.y > y ) != ( b.y > y ) )) {
					// The edge crosses the horizontal line through the point; compare the crossing's
					// x with the point's, multiplied out so no division is needed.
					long lhs = ( ((long) (( x - a.x )) ) * ((long) (( b.y - a.y )) ) );
					long rhs = ( ((long) (( b.x - a.x )) ) * ((long) (( y - a.y )) ) );
					if (( ( b.y > a.y ) ? ( lhs < rhs ) : ( lhs > rhs ) )) {
						inside = !(inside);
					}
					
				}
				
				j = i++;
			}
			
			return inside;
		}
		
		
		/// <summary>
		/// True when the box and the convex polygon overlap, touching included. Uses separating axes:
		/// the two box axes and the normal of each polygon edge.
		/// </summary>
		public static bool intersectRectPoly(int minX, int minY, int maxX, int maxY, global::haxe.root.Array poly) {
			int n = poly.length;
			if (( n == 0 )) {
				return false;
			}
			
			int pminX = 2147483647;
			int pmaxX = -2147483648;
			int pminY = 2147483647;
			int pmaxY = -2147483648;
			int k = 0;
			while (( k < n )) {
				global::rambo.battle.Vec2 p = ((global::rambo.battle.Vec2) (poly.__get(k++)) );
				if (( p.x < pminX )) {
					pminX = p.x;
				}
				
				if (( p.x > pmaxX )) {
					pmaxX = p.x;
				}
				
				if (( p.y < pminY )) {
					pminY = p.y;
				}
				
				if (( p.y > pmaxY )) {
					pmaxY = p.y;
				}
				
			}
			
			if (( ( ( ( pmaxX < minX ) || ( pminX > maxX ) ) || ( pmaxY < minY ) ) || ( pminY > maxY ) )) {
				return false;
			}
			
			int i = 0;
			while (( i < n )) {
				global::rambo.battle.Vec2 a = ((global::rambo.battle.Vec2) (poly.__get(i)) );
				global::rambo.battle.Vec2 b = ((global::rambo.battle.Vec2) (poly.__get(( ( i + 1 ) % n ))) );
				++i;
				long nx = ((long) (( b.y - a.y )) );
				long ny = ((long) (( a.x - b.x )) );
				long polyMin = 9223372036854775807L;
				long polyMax = -9223372036854775807L;
				int m = 0;
				while (( m < n )) {
					global::rambo.battle.Vec2 q = ((global::rambo.battle.Vec2) (poly.__get(m++)) );
					long d = ( ( nx * q.x ) + ( ny * q.y ) );
					if (( d < polyMin )) {
						polyMin = d;
					}
					
					if (( d > polyMax )) {
						polyMax = d;
					}
					
				}
				
				long c0 = ( ( nx * minX ) + ( ny * minY ) );
				long c1 = ( ( nx * maxX ) + ( ny * minY ) );
				long c2 = ( ( nx * minX ) + ( ny * maxY ) );
				long c3 = ( ( nx * maxX ) + ( ny * maxY ) );
				long rectMin = global::System.Math.Min(global::System.Math.Min(c0, c1), global::System.Math.Min(c2, c3));
				long rectMax = global::System.Math.Max(global::System.Math.Max(c0, c1), global::System.Math.Max(c2, c3));
				if (( ( rectMax < polyMin ) || ( rectMin > polyMax ) )) {
					return false;
				}
				
			}
			
			return true;
		}
		
	}
}
