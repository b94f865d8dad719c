namespace rambo.battle {
	/// <summary>
	/// Spatial index over unit positions, with the same nodes and query contract as the map object
	/// tree: a query visits, nearest box first, the index of each unit whose leaf lies within range;
	/// the callback returns the range to go on with, and a negative range stops the query. Units
	/// move every step, so the tree is rebuilt when the set changes and otherwise only refined.
	/// </summary>
	public class KDTree_rambo_battle_entities_Unit : global::haxe.lang.HxObject {
		
		public KDTree_rambo_battle_entities_Unit(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public KDTree_rambo_battle_entities_Unit(object leafSize) {
			global::rambo.battle.KDTree_rambo_battle_entities_Unit.__hx_ctor_rambo_battle_KDTree_rambo_battle_entities_Unit(this, leafSize);
		}
		
		
		public static void __hx_ctor_rambo_battle_KDTree_rambo_battle_entities_Unit(global::rambo.battle.KDTree_rambo_battle_entities_Unit __hx_this, object leafSize) {
			__hx_this.leafSize = ( (leafSize == null) ) ? (8) : (global::haxe.lang.Runtime.toInt(leafSize));
			__hx_this.ids = new int[]{};
			__hx_this.tree = new global::rambo.battle.BVHNode[]{};
		}
		
		
		public int leafSize;
		
		public int[] ids;
		
		public global::rambo.battle.BVHNode[] tree;
		
		/// <summary>
		/// Indexes the first count units of the array; the callbacks get indices into it.
		/// </summary>
		public virtual void build(global::rambo.battle.entities.Unit[] units, int count) {
			this.ids = new int[count];
			int i = 0;
			while (( i < count )) {
				this.ids[i] = i;
				++i;
			}
			
			this.tree = new global::rambo.battle.BVHNode[( (count > 0) ) ? (( ( 2 * count ) - 1 )) : (0)];
			if (( count > 0 )) {
				this._build(units, 0, count, 0);
			}
			
		}
		
		
		/// <summary>
		/// Splits at the middle of the longer side of the node's box, the same way as the map object
		/// tree, until a node holds leafSize units or fewer.
		/// </summary>
		public virtual int _build(global::rambo.battle.entities.Unit[] units, int begin, int end, int node) {
			global::rambo.battle.BVHNode n = this.tree[node] = new global::rambo.battle.BVHNode();
			n.begin = begin;
			n.end = end;
			this.fit(units, n);
			if (( ( end - begin ) > this.leafSize )) {
				bool splitByX = ( ( n.maxX - n.minX ) > ( n.maxY - n.minY ) );
				double splitPos = ( ((double) (( (splitByX) ? (( n.maxX + n.minX )) : (( n.maxY + n.minY )) )) ) / 2.0 );
				int left = begin;
				int right = ( end - 1 );
				while (true) {
					while (( ( left <= right ) && ( ( (splitByX) ? (units[this.ids[left]].posX) : (units[this.ids[left]].posY) ) < splitPos ) )) {
						++left;
					}
					
					while (( ( right >= left ) && ( ( (splitByX) ? (units[this.ids[right]].posX) : (units[this.ids[right]].posY) ) >= splitPos ) )) {
						--right;
					}
					
					if (( left > right )) {
						break;
					}
					
					int swap = this.ids[left];
					this.ids[left] = this.ids[right];
					this.ids[right] = swap;
					++left;
					--right;
				}
				
				int splitSize = ( left - begin );
				// All units on one side (for example all on one point): split off one unit so the
				// tree still shrinks.
				if (( splitSize == 0 )) {
					++splitSize;
					++left;
				}
				else if (( splitSize == ( end - begin ) )) {
					--splitSize;
					--left;
				}
				
				n.left = ( node + 1 );
				n.right = ( ( node + 1 ) + ( ( 2 * splitSize ) - 1 ) );
				this._build(units, begin, left, n.left);
				this._build(units, left, end, n.right);
			}
			
			return node;
		}
		
		
		public virtual void fit(global::rambo.battle.entities.Unit[] units, global::rambo.battle.BVHNode n) {
			global::rambo.battle.entities.Unit u = units[this.ids[n.begin]];
			n.minX = n.maxX = u.posX;
			n.minY = n.maxY = u.posY;
			int i = ( n.begin + 1 );
			while (( i < n.end )) {
				u = units[this.ids[i++]];
				if (( u.posX < n.minX )) {
					n.minX = u.posX;
				}
				
				if (( u.posX > n.maxX )) {
					n.maxX = u.posX;
				}
				
				if (( u.posY < n.minY )) {
					n.minY = u.posY;
				}
				
				if (( u.posY > n.maxY )) {
					n.maxY = u.posY;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Keeps the partition and refits every box to where the units are now. Children come after
		/// their parent in the tree, so walking it backwards refits children first.
		/// </summary>
		public virtual void refine(global::rambo.battle.entities.Unit[] units) {
			int node = ( this.tree.Length - 1 );
			while (( node >= 0 )) {
				global::rambo.battle.BVHNode n = this.tree[node--];
				// Slots below leaves stay empty: a leaf holds up to leafSize units.
				if (( n == null )) {
					continue;
				}
				
				if (( ( n.end - n.begin ) <= this.leafSize )) {
					this.fit(units, n);
				}
				else {
					global::rambo.battle.BVHNode l = this.tree[n.left];
					global::rambo.battle.BVHNode r = this.tree[n.right];
					n.minX = global::System.Math.Min(l.minX, r.minX);
					n.maxX = global::System.Math.Max(l.maxX, r.maxX);
					n.minY = global::System.Math.Min(l.minY, r.minY);
					n.maxY = global::System.Math.Max(l.maxY, r.maxY);
				}
				
			}
			
		}
		
		
		public virtual int query(int posX, int posY, int rangeSq, global::haxe.lang.Function callback) {
			if (( this.ids.Length <= 0 )) {
				return rangeSq;
			}
			
			return this._query(posX, posY, rangeSq, this.tree[0], callback, null);
		}
		
		
		/// <summary>
		/// Like query, but a child node is entered only if nodeTest accepts it.
		/// </summary>
		public virtual int queryExt(int posX, int posY, int rangeSq, global::haxe.lang.Function callback, global::haxe.lang.Function nodeTest) {
			if (( this.ids.Length <= 0 )) {
				return rangeSq;
			}
			
			return this._query(posX, posY, rangeSq, this.tree[0], callback, nodeTest);
		}
		
		
		/// <summary>
		/// Calls back with the index of each unit in a leaf whose box, grown by radius on every side,
		/// the segment from pos0 to pos1 crosses. Returns true as soon as a callback returns true.
		/// </summary>
		public virtual bool raycast(int pos0X, int pos0Y, int pos1X, int pos1Y, int radius, global::haxe.lang.Function callback) {
			if (( this.ids.Length <= 0 )) {
				return false;
			}
			
			return this._raycast(pos0X, pos0Y, pos1X, pos1Y, radius, this.tree[0], callback);
		}
		
		
		public virtual bool _raycast(int pos0X, int pos0Y, int pos1X, int pos1Y, int radius, global::rambo.battle.BVHNode n, global::haxe.lang.Function callback) {
			if (!(global::rambo.battle.KDTree_rambo_battle_entities_Unit.segmentHitsBox(pos0X, pos0Y, pos1X, pos1Y, ( n.minX - radius ), ( n.minY - radius ), ( n.maxX + radius ), ( n.maxY + radius )))) {
				return false;
			}
			
			if (( ( n.end - n.begin ) <= this.leafSize )) {
				int i = n.begin;
				while (( i < n.end )) {
					if (global::haxe.lang.Runtime.toBool(callback.__hx_invoke1_o(((double) (this.ids[i++]) ), global::haxe.lang.Runtime.undefined))) {
						return true;
					}
					
				}
				
				return false;
			}
			
			if (this._raycast(pos0X, pos0Y, pos1X, pos1Y, radius, this.tree[n.left], callback)) {
				return true;
			}
			
			return this._raycast(pos0X, pos0Y, pos1X, pos1Y, radius, this.tree[n.right], callback);
		}
		
		
		/// <summary>
		/// Slab test: clips the segment's parameter range [0, 1] against the box on each axis.
		/// </summary>
		public static bool segmentHitsBox(int x0, int y0, int x1, int y1, int minX, int minY, int maxX, int maxY) {
			double t0 = 0.0;
			double t1 = 1.0;
			double[] p = new double[]{((double) (x0) ), ((double) (y0) )};
			double[] d = new double[]{((double) (( x1 - x0 )) ), ((double) (( y1 - y0 )) )};
			double[] lo = new double[]{((double) (minX) ), ((double) (minY) )};
			double[] hi = new double[]{((double) (maxX) ), ((double) (maxY) )};
			int a = 0;
			while (( a < 2 )) {
				if (( d[a] == 0.0 )) {
					if (( ( p[a] < lo[a] ) || ( p[a] > hi[a] ) )) {
						return false;
					}
					
				}
				else {
					double ta = ( ( lo[a] - p[a] ) / d[a] );
					double tb = ( ( hi[a] - p[a] ) / d[a] );
					if (( ta > tb )) {
						double t = ta;
						ta = tb;
						tb = t;
					}
					
					if (( ta > t0 )) {
						t0 = ta;
					}
					
					if (( tb < t1 )) {
						t1 = tb;
					}
					
					if (( t0 > t1 )) {
						return false;
					}
					
				}
				
				++a;
			}
			
			return true;
		}
		
		
		public static int distSq(int posX, int posY, global::rambo.battle.BVHNode n) {
			int dx = ( (posX < n.minX) ) ? (( n.minX - posX )) : (( (posX > n.maxX) ) ? (( posX - n.maxX )) : (0));
			int dy = ( (posY < n.minY) ) ? (( n.minY - posY )) : (( (posY > n.maxY) ) ? (( posY - n.maxY )) : (0));
			return ( ( dx * dx ) + ( dy * dy ) );
		}
		
		
		public virtual int _query(int posX, int posY, int rangeSq, global::rambo.battle.BVHNode n, global::haxe.lang.Function callback, global::haxe.lang.Function nodeTest) {
			if (( ( n.end - n.begin ) <= this.leafSize )) {
				int i = n.begin;
				while (( i < n.end )) {
					rangeSq = ((int) (callback.__hx_invoke1_f(((double) (this.ids[i++]) ), global::haxe.lang.Runtime.undefined)) );
					if (( rangeSq < 0 )) {
						return rangeSq;
					}
					
				}
				
				return rangeSq;
			}
			
			global::rambo.battle.BVHNode near = this.tree[n.left];
			global::rambo.battle.BVHNode far = this.tree[n.right];
			int nearSq = global::rambo.battle.KDTree_rambo_battle_entities_Unit.distSq(posX, posY, near);
			int farSq = global::rambo.battle.KDTree_rambo_battle_entities_Unit.distSq(posX, posY, far);
			if (( farSq <= nearSq )) {
				global::rambo.battle.BVHNode t = near;
				near = far;
				far = t;
				int tq = nearSq;
				nearSq = farSq;
				farSq = tq;
			}
			
			if (( nearSq <= rangeSq )) {
				if (( ( nodeTest == null ) || global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(0.0, near)) )) {
					rangeSq = this._query(posX, posY, rangeSq, near, callback, nodeTest);
				}
				
				if (( ( ( farSq <= rangeSq ) && ( rangeSq >= 0 ) ) && ( ( nodeTest == null ) || global::haxe.lang.Runtime.toBool(nodeTest.__hx_invoke1_o(0.0, far)) ) )) {
					rangeSq = this._query(posX, posY, rangeSq, far, callback, nodeTest);
				}
				
			}
			
			return rangeSq;
		}
		
	}
}
