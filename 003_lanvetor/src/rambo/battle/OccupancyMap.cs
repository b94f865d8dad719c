namespace rambo.battle {
	/// <summary>
	/// Which map cells are taken, for placing units. One counter per map cell (8 sub-units), so
	/// reservations that overlap add up and release one at a time. The grid covers the map
	/// contour's box; points outside it are never reported taken.
	/// </summary>
	public class OccupancyMap : global::haxe.lang.HxObject {
		
		public OccupancyMap(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public OccupancyMap(global::rambo.battle.MapDef map) {
			global::rambo.battle.OccupancyMap.__hx_ctor_rambo_battle_OccupancyMap(this, map);
		}
		
		
		/// <summary>
		/// Needs the map's contour initialised (Defs.init), which gives its box in sub-units.
		/// </summary>
		public static void __hx_ctor_rambo_battle_OccupancyMap(global::rambo.battle.OccupancyMap __hx_this, global::rambo.battle.MapDef map) {
			__hx_this.originX = ( map.contour.min.x >> 3 );
			__hx_this.originY = ( map.contour.min.y >> 3 );
			__hx_this.width = ( ( ( map.contour.max.x >> 3 ) - __hx_this.originX ) + 1 );
			__hx_this.height = ( ( ( map.contour.max.y >> 3 ) - __hx_this.originY ) + 1 );
			__hx_this.cells = new int[( __hx_this.width * __hx_this.height )];
		}
		
		
		public int originX;
		
		public int originY;
		
		public int width;
		
		public int height;
		
		public int[] cells;
		
		/// <summary>
		/// Adds delta to the counter of grid cell (cx, cy) in map cells; cells off the grid are
		/// skipped.
		/// </summary>
		public virtual void add(int cx, int cy, int delta) {
			int gx = ( cx - this.originX );
			int gy = ( cy - this.originY );
			if (( ( ( ( gx < 0 ) || ( gy < 0 ) ) || ( gx >= this.width ) ) || ( gy >= this.height ) )) {
				return;
			}
			
			this.cells[( ( gy * this.width ) + gx )] += delta;
		}
		
		
		public virtual int count(int cx, int cy) {
			int gx = ( cx - this.originX );
			int gy = ( cy - this.originY );
			if (( ( ( ( gx < 0 ) || ( gy < 0 ) ) || ( gx >= this.width ) ) || ( gy >= this.height ) )) {
				return 0;
			}
			
			return this.cells[( ( gy * this.width ) + gx )];
		}
		
		
		/// <summary>
		/// Reserves the size x size cells around the point (in sub-units); size 1 is the point's
		/// own cell.
		/// </summary>
		public virtual void occupyPoint(int x, int y, int size) {
			this.addSquare(x, y, size, 1);
		}
		
		
		public virtual void releasePoint(int x, int y, int size) {
			this.addSquare(x, y, size, -1);
		}
		
		
		public virtual void addSquare(int x, int y, int size, int delta) {
			int s = ( (size < 1) ) ? (1) : (size);
			int cx0 = ( ( x >> 3 ) - ( ( s - 1 ) >> 1 ) );
			int cy0 = ( ( y >> 3 ) - ( ( s - 1 ) >> 1 ) );
			int i = 0;
			while (( i < s )) {
				int j = 0;
				while (( j < s )) {
					this.add(( cx0 + i ), ( cy0 + j ), delta);
					++j;
				}
				
				++i;
			}
			
		}
		
		
		/// <summary>
		/// Reserves every cell the box from (minX, minY) to (maxX, maxY), in sub-units, reaches into.
		/// A box whose minimum passes its maximum reserves nothing.
		/// </summary>
		public virtual void occupyRect(int minX, int minY, int maxX, int maxY) {
			this.addRect(minX, minY, maxX, maxY, 1);
		}
		
		
		public virtual void releaseRect(int minX, int minY, int maxX, int maxY) {
			this.addRect(minX, minY, maxX, maxY, -1);
		}
		
		
		public virtual void addRect(int minX, int minY, int maxX, int maxY, int delta) {
			if (( ( minX >= maxX ) || ( minY >= maxY ) )) {
				return;
			}
			
			int cx = ( minX >> 3 );
			int cx1 = ( ( maxX - 1 ) >> 3 );
			int cy1 = ( ( maxY - 1 ) >> 3 );
			while (( cx <= cx1 )) {
				int cy = ( minY >> 3 );
				while (( cy <= cy1 )) {
					this.add(cx, cy, delta);
					++cy;
				}
				
				++cx;
			}
			
		}
		
		
		/// <summary>
		/// True when the cell of the point (in sub-units) is free.
		/// </summary>
		public virtual bool checkCell(int x, int y) {
			return ( this.count(( x >> 3 ), ( y >> 3 )) <= 0 );
		}
		
		
		/// <summary>
		/// Finds a free cell for a unit at (fromX, fromY) going to (x, y) and returns its centre in
		/// sub-units. With a positive range the unit wants to stand within range of (x, y): the search
		/// starts where the line from (x, y) towards the unit is range long and keeps to cells within
		/// range. With a negative range the search starts at (x, y) itself and keeps to cells within
		/// -range of it. Cells are searched in growing square rings; within the first ring that has a
		/// free cell, the one nearest the start wins (earlier in ring order on a tie). Without any
		/// free cell the start point is returned.
		/// </summary>
		public virtual global::rambo.battle.Vec2 findSpaceAt(int fromX, int fromY, int range, int x, int y) {
			int startX = x;
			int startY = y;
			int limit = ( (range < 0) ) ? ( -(range) ) : (range);
			if (( range > 0 )) {
				int dx = ( fromX - x );
				int dy = ( fromY - y );
				int dist = ((int) (global::System.Math.Sqrt(((double) (( ( dx * dx ) + ( dy * dy ) )) ))) );
				if (( dist > range )) {
					startX = ( x + ( ( dx * range ) / dist ) );
					startY = ( y + ( ( dy * range ) / dist ) );
				}
				else {
					startX = fromX;
					startY = fromY;
				}
				
			}
			
			int limitSq = ( limit * limit );
			int scx = ( startX >> 3 );
			int scy = ( startY >> 3 );
			int maxRing = ( ( limit >> 3 ) + 1 );
			int ring = 0;
			while (( ring <= maxRing )) {
				global::rambo.battle.Vec2 best = null;
				int bestDist = 0;
				int i = -(ring);
				while (( i <= ring )) {
					int j = -(ring);
					while (( j <= ring )) {
						// Only the ring's border: inner cells were searched before.
						if (( ( ( ( i == -(ring) ) || ( i == ring ) ) || ( j == -(ring) ) ) || ( j == ring ) )) {
							int cx = ( scx + i );
							int cy = ( scy + j );
							int px = ( ( cx * 8 ) + 4 );
							int py = ( ( cy * 8 ) + 4 );
							int ox = ( px - x );
							int oy = ( py - y );
							if (( ( this.count(cx, cy) <= 0 ) && ( ( ( ox * ox ) + ( oy * oy ) ) <= limitSq ) )) {
								int sx = ( px - startX );
								int sy = ( py - startY );
								int d = ( ( sx * sx ) + ( sy * sy ) );
								if (( ( best == null ) || ( d < bestDist ) )) {
									best = new global::rambo.battle.Vec2(px, py);
									bestDist = d;
								}
								
							}
							
						}
						
						++j;
					}
					
					++i;
				}
				
				if (( best != null )) {
					return best;
				}
				
				++ring;
			}
			
			return new global::rambo.battle.Vec2(startX, startY);
		}
		
	}
}
