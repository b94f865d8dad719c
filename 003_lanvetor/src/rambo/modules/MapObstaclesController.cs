/*
 * Builds an integer grid over the bounding box of a polygon contour and answers where a square of
 * a given size can be placed near a point. The constructor measures the box, which always includes
 * the origin. initialize then fills each column: cells that ptInPoly accepts hold how large a free
 * square can start there, capped at 8. Other cells hold 0 and shrink their neighbours through
 * addItemToWorldMap. getNearestFreeRect reads those values, searching square rings outward from a
 * clamped start cell, and reports hits through a small closure that writes into a one-slot array
 * it shares with the caller. World coordinates become grid indices by adding _zeroX and _zeroY.
 */
using System;
using System.Linq;


namespace rambo.modules
{
	public class MapObstaclesController : haxe.lang.HxObject
	{
		/// <summary>
		/// Runtime-only constructor that sets no field and does not run initialize, so _worldMap
		/// stays null until something assigns it.
		/// </summary>
		public MapObstaclesController(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapObstaclesController(global::haxe.root.Array<object> contour)
		{
			global::rambo.modules.MapObstaclesController.__hx_ctor_rambo_modules_MapObstaclesController(this, contour);
		}
		
		
		/// <summary>
		/// Minima and maxima start at 0, so the box always contains the origin: points
		/// (3,2),(9,2),(9,7) give minX 0, maxX 9, width 9 and _zeroX 0. Width is max minus min, so
		/// the column at maxX and the row at maxY get no cell. An empty contour yields a 0 by 0
		/// grid.
		/// </summary>
		public static   void __hx_ctor_rambo_modules_MapObstaclesController(global::rambo.modules.MapObstaclesController __hx_this, global::haxe.root.Array<object> contour)
		{
			int minY = ((int) (0) );
			int minX = ((int) (0) );
			minY = ((int) (0) );
			int maxY = ((int) (0) );
			int maxX = ((int) (0) );
			maxY = ((int) (0) );
			{
				int _g_current = ((int) (0) );
				while (_g_current < contour.length)
				{
					object _g1_value = contour[_g_current];
					_g_current++;
					if ((((int) (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "x", 120, true)) )) ), ((object) (minX) ))) ) < 0))
					{
						minX = ((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "x", 120, true)) );
					}
					
					if ((((int) (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "y", 121, true)) )) ), ((object) (minY) ))) ) < 0))
					{
						minY = ((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "y", 121, true)) );
					}
					
					if ((((int) (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "x", 120, true)) )) ), ((object) (maxX) ))) ) > 0))
					{
						maxX = ((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "x", 120, true)) );
					}
					
					if ((((int) (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "y", 121, true)) )) ), ((object) (maxY) ))) ) > 0))
					{
						maxY = ((int) (global::haxe.lang.Runtime.getField_f(_g1_value, "y", 121, true)) );
					}
					
				}
				
			}
			
			// Offsets turn a world coordinate into an index (index = world + zero) and back (world
			// = index - zero); with minX -5, world x -5 lands in column 0.
			__hx_this._mapWidth = maxX - minX;
			__hx_this._mapHeight = maxY - minY;
			__hx_this._zeroX = - minX;
			__hx_this._zeroY = - minY;
			// The grid must exist before initialize, which stores each column into it by index.
			__hx_this._worldMap = new global::haxe.root.Array<object>(new object[]{});
			__hx_this.initialize(contour);
		}
		
		
		/// <summary>
		/// Never negative, since minX is at most 0.
		/// </summary>
		public int _zeroX;
		
		public int _zeroY;
		
		public int _mapWidth;
		
		public int _mapHeight;
		
		/// <summary>
		/// Column-major: _worldMap[x][y] is the side of the largest free square whose lowest-x,
		/// lowest-y corner is that cell, 0 where blocked; initialize caps values at 8 and later
		/// writes only lower them.
		/// </summary>
		public global::haxe.root.Array<object> _worldMap;
		
		/// <summary>
		/// Must run once, after the size and offsets are set. An accepted cell gets min(width - i,
		/// height - h, 8), so column 97 of a 100-wide grid holds at most 3. Rejected cells are set
		/// to 0 and collected as world points, which are blocked only after the whole grid is
		/// built.
		/// </summary>
		public virtual   void initialize(global::haxe.root.Array<object> contour)
		{
			global::rambo.modules.MapObstaclesController _gthis = this;
			global::haxe.root.Array<object> inContourPoints = new global::haxe.root.Array<object>(new object[]{});
			{
				int _g = 0;
				int _g1 = this._mapWidth;
				while (_g < _g1)
				{
					int i = _g++;
					this._worldMap[i] = new global::haxe.root.Array<object>(new object[]{});
					{
						int _g2 = 0;
						int _g3 = _gthis._mapHeight;
						while (_g2 < _g3)
						{
							int h = _g2++;
							int currentX = ((int) (((int) ((i - _gthis._zeroX)) )) );
							int currentY = ((int) (((int) ((h - _gthis._zeroY)) )) );
							if (_gthis.ptInPoly(currentX, currentY, ((global::haxe.root.Array<object>) (contour) )))
							{
								((global::haxe.root.Array<object>) (this._worldMap[i]) )[h] = ((int) (((int) (global::System.Math.Min(global::System.Math.Min((double) (_gthis._mapWidth - i), (double) (_gthis._mapHeight - h)), 8))) ));
							}
							else
							{
								// Stored in world coordinates because addItemToWorldMap adds the
								// offsets back.
								inContourPoints.push(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (currentX) ), ((double) (currentY) )}));
								((global::haxe.root.Array<object>) (this._worldMap[i]) )[h] = 0;
							}
							
						}
						
					}
					
				}
				
			}
			
			{
				// Each rejected cell is treated as a 1-wide obstacle, which lowers the cells up to
				// 8 before it in x and y so that no square starting there can cover it.
				int _g4_current = ((int) (0) );
				while (_g4_current < inContourPoints.length)
				{
					object _g5_value = inContourPoints[_g4_current];
					_g4_current++;
					this.addItemToWorldMap(((int) (global::haxe.lang.Runtime.getField_f(_g5_value, "x", 120, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(_g5_value, "y", 121, true)) ), 1);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Half-plane test: true only if the point lies on the non-negative side of every edge from
		/// point j to point i, where j wraps to the last point when i is 0. This matches the inside
		/// of a convex contour listed in the orientation that makes these values non-negative. For
		/// the square (0,0),(0,4),(4,4),(4,0), point (2,2) passes all four edges. An empty contour
		/// returns true.
		/// </summary>
		public virtual   bool ptInPoly(int x, int y, global::haxe.root.Array<object> contour)
		{
			int nPoints = contour.length;
			int _g = 0;
			int _g1 = nPoints;
			while (_g < _g1)
			{
				int i = _g++;
				int j = ((int) (((int) ((((i + nPoints) - 1)) % nPoints)) ));
				int edgeX = ((int) (global::haxe.lang.Runtime.getField_f(contour[i], "x", 120, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(contour[j], "x", 120, true)) );
				int edgeY = ((int) (global::haxe.lang.Runtime.getField_f(contour[i], "y", 121, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(contour[j], "y", 121, true)) );
				// The +1 terms, chosen by edge direction, settle points lying exactly on an edge.
				// In the square above, (0,2) on the left edge gives 0 and is kept, while (4,2) on
				// the right edge gives -4 and is rejected, so a shared border counts for one side
				// only.
				if ((((x + ((( - edgeY) > 0) ? 1 : 0)) - ((int) (global::haxe.lang.Runtime.getField_f(contour[j], "x", 120, true)) )) * edgeY) - (((y + ((edgeX > 0) ? 1 : 0)) - ((int) (global::haxe.lang.Runtime.getField_f(contour[j], "y", 121, true)) )) * edgeX) < 0)
				{
					return false;
				}
				
			}
			
			return true;
		}
		
		
		/// <summary>
		/// Marks a size-wide square whose low corner is at a world point as blocked. Offsets i and
		/// j run from -8 to size - 1. Cells where both offsets are non-negative lie inside the item
		/// and become 0. Other cells become min(old, max(-i, -j)), the largest square that can
		/// start there without reaching the item. With size 1, offset (-3, 0) keeps at most 3 and
		/// (-3, -5) at most 5. Going back 8 cells is enough because no value exceeds 8.
		/// </summary>
		public virtual   void addItemToWorldMap(int pointX, int pointY, int size)
		{
			if (size <= 0)
			{
				return ;
			}
			
			int currentX = ((int) (((int) ((pointX + this._zeroX)) )) );
			int currentY = ((int) (((int) ((pointY + this._zeroY)) )) );
			{
				int _g = ((int) (- 8) );
				int _g1 = size;
				while (_g < _g1)
				{
					int i = _g++;
					{
						int _g2 = ((int) (- 8) );
						int _g3 = size;
						while (_g2 < _g3)
						{
							int j = _g2++;
							int tmpX = ((int) (((int) ((i + currentX)) )) );
							int tmpY = ((int) (((int) ((j + currentY)) )) );
							// Cells before the grid and cells past the far edge are skipped.
							if (tmpX < 0 || tmpY < 0 || tmpX >= this._mapWidth || tmpY >= this._mapHeight)
							{
								continue;
							}
							
							((global::haxe.root.Array<object>) (this._worldMap[tmpX]) )[tmpY] = ((int) (((int) (global::System.Math.Min(((double) (global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[tmpX]) )[tmpY])) ), (i >= 0 && j >= 0) ? 0 : global::System.Math.Max((double) (- i), (double) (- j)))) )) );
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns a cell near (x, y), in world coordinates, whose stored value is at least size,
		/// or null if the scan finds none. The start cell is the point's grid cell, clamped to at
		/// least 0 and at most width - size (and height - size). For example, width 20, size 4 and
		/// grid x 18 give 16. If that cell fits it is returned; otherwise square rings of growing
		/// radius around it are scanned and the first fitting cell wins.
		/// </summary>
		public virtual   object getNearestFreeRect(int x, int y, int size)
		{
			// The search range is the larger grid dimension, so the rings can reach every cell.
			int maxDistance = ((int) (((int) (global::System.Math.Max(((double) (this._mapWidth) ), ((double) (this._mapHeight)))) )) );
			int currentX = ((int) (((int) ((x + this._zeroX)) )) );
			int currentY = ((int) (((int) ((y + this._zeroY)) )) );
			int zeroTmpX = ((int) (currentX) );
			int zeroTmpY = ((int) (currentY) );
			if (currentX < 0)
			{
				zeroTmpX = 0;
			}
			
			if (currentY < 0)
			{
				zeroTmpY = 0;
			}
			
			if (zeroTmpX + size >= this._mapWidth)
			{
				zeroTmpX = this._mapWidth - size;
			}
			
			if (zeroTmpY + size >= this._mapHeight)
			{
				zeroTmpY = this._mapHeight - size;
			}
			
			// One slot shared with the closure; it stays null until a fitting cell is stored, so a
			// scan with no hit returns null.
			object[] currentPoint = new object[]{null};
			global::haxe.lang.Function validateRect = new global::rambo.modules.MapObstaclesController_getNearestFreeRect_128__Fun(((object[]) (currentPoint) ));
			bool tmp;
			// A size larger than the grid makes the clamped start negative, so this check fails
			// and only the ring scan can find a cell.
			if (zeroTmpX >= 0 && zeroTmpY >= 0 && zeroTmpX < this._worldMap.length && zeroTmpY < ((global::haxe.root.Array<object>) (this._worldMap[zeroTmpX]) ).length)
			{
				bool fits = global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[zeroTmpX]) )[zeroTmpY]) >= size;
				if (fits)
				{
					// The hit is turned back into world coordinates by subtracting the offsets
					// before it is stored.
					validateRect.__hx_invoke1_o(((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (zeroTmpX - this._zeroX) ), ((double) (zeroTmpY - this._zeroY) )}));
				}
				
				tmp = fits;
			}
			else
			{
				tmp = false;
			}
			
			if (! (tmp))
			{
				{
					int _g = 1;
					while (_g < maxDistance)
					{
						int ring = _g++;
						{
							// Each pass checks one cell on each side of the ring: top row, right
							// column, bottom row, left column. step runs 0, -1, 1, -2, ... while
							// below ring, covering -ring to ring - 1 from the middle outward. For
							// ring 1 that is 0 and -1, which gives the 8 cells around the start,
							// each corner once.
							int step = 0;
							while (step < ring)
							{
								int stepTmpX = ((int) (((int) ((zeroTmpX + step)) )) );
								int stepTmpY = ((int) (((int) ((zeroTmpY - ring)) )) );
								bool tmp1;
								if (stepTmpX >= 0 && stepTmpY >= 0 && stepTmpX < this._worldMap.length && stepTmpY < ((global::haxe.root.Array<object>) (this._worldMap[stepTmpX]) ).length)
								{
									bool fits1 = global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[stepTmpX]) )[stepTmpY]) >= size;
									if (fits1)
									{
										validateRect.__hx_invoke1_o(((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (stepTmpX - this._zeroX) ), ((double) (stepTmpY - this._zeroY) )}));
									}
									
									tmp1 = fits1;
								}
								else
								{
									tmp1 = false;
								}
								
								if (tmp1)
								{
									// Returning on the first hit means cells nearer the middle of
									// a side, and earlier sides, win within a ring.
									return ((object) ((object) (currentPoint[0])) );
								}
								
								int stepTmpX1 = ((int) (((int) ((zeroTmpX + ring)) )) );
								int stepTmpY1 = ((int) (((int) ((zeroTmpY + step)) )) );
								bool tmp2;
								if (stepTmpX1 >= 0 && stepTmpY1 >= 0 && stepTmpX1 < this._worldMap.length && stepTmpY1 < ((global::haxe.root.Array<object>) (this._worldMap[stepTmpX1]) ).length)
								{
									bool fits2 = global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[stepTmpX1]) )[stepTmpY1]) >= size;
									if (fits2)
									{
										validateRect.__hx_invoke1_o(((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (stepTmpX1 - this._zeroX) ), ((double) (stepTmpY1 - this._zeroY) )}));
									}
									
									tmp2 = fits2;
								}
								else
								{
									tmp2 = false;
								}
								
								if (tmp2)
								{
									return ((object) ((object) (currentPoint[0])) );
								}
								
								int stepTmpX2 = ((int) (((int) ((zeroTmpX - step)) )) );
								int stepTmpY2 = ((int) (((int) ((zeroTmpY + ring)) )) );
								bool tmp3;
								if (stepTmpX2 >= 0 && stepTmpY2 >= 0 && stepTmpX2 < this._worldMap.length && stepTmpY2 < ((global::haxe.root.Array<object>) (this._worldMap[stepTmpX2]) ).length)
								{
									bool fits3 = global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[stepTmpX2]) )[stepTmpY2]) >= size;
									if (fits3)
									{
										validateRect.__hx_invoke1_o(((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (stepTmpX2 - this._zeroX) ), ((double) (stepTmpY2 - this._zeroY) )}));
									}
									
									tmp3 = fits3;
								}
								else
								{
									tmp3 = false;
								}
								
								if (tmp3)
								{
									return ((object) ((object) (currentPoint[0])) );
								}
								
								int stepTmpX3 = ((int) (((int) ((zeroTmpX - ring)) )) );
								int stepTmpY3 = ((int) (((int) ((zeroTmpY - step)) )) );
								bool tmp4;
								if (stepTmpX3 >= 0 && stepTmpY3 >= 0 && stepTmpX3 < this._worldMap.length && stepTmpY3 < ((global::haxe.root.Array<object>) (this._worldMap[stepTmpX3]) ).length)
								{
									bool fits4 = global::haxe.lang.Runtime.toInt(((global::haxe.root.Array<object>) (this._worldMap[stepTmpX3]) )[stepTmpY3]) >= size;
									if (fits4)
									{
										validateRect.__hx_invoke1_o(((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (stepTmpX3 - this._zeroX) ), ((double) (stepTmpY3 - this._zeroY) )}));
									}
									
									tmp4 = fits4;
								}
								else
								{
									tmp4 = false;
								}
								
								if (tmp4)
								{
									return ((object) ((object) (currentPoint[0])) );
								}
								
								// Next step is -(step + 1) when step >= 0, otherwise -step: from 0
								// this yields -1, then 1, then -2.
								int xq = ((int) (- 1) );
								int w = ((int) (step) );
								int shift;
								if (step >= 0)
								{
									shift = 1;
								}
								else
								{
									shift = 0;
								}
								
								step = ((int) (((int) ((xq * ((w + shift)))) )) );
							}
							
						}
						
					}
					
				}
				
			}
			
			// Reached after a start-cell hit or a scan with no hit, so the slot holds the start
			// point or null.
			return ((object) ((object) (currentPoint[0])) );
		}
		
		
		/// <summary>
		/// Runtime setter keyed by the hash of the field name; numbers go through Runtime.toInt and
		/// unknown hashes go to the base class. Writing these fields does not rebuild the grid.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 1814127305:
				{
					this._worldMap = ((global::haxe.root.Array<object>) (@value) );
					return @value;
				}
				
				
				case 1087233892:
				{
					this._mapHeight = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
					return @value;
				}
				
				
				case 154869033:
				{
					this._mapWidth = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
					return @value;
				}
				
				
				case 2112060274:
				{
					this._zeroY = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
					return @value;
				}
				
				
				case 2112060273:
				{
					this._zeroX = ((int) (global::haxe.lang.Runtime.toInt(@value)) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Numeric variant: _worldMap has no case because it is not a number, and doubles are
		/// truncated by the int cast.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double @value, bool handleProperties)
		{
			switch (hash)
			{
				case 1087233892:
				{
					this._mapHeight = ((int) (@value) );
					return @value;
				}
				
				
				case 154869033:
				{
					this._mapWidth = ((int) (@value) );
					return @value;
				}
				
				
				case 2112060274:
				{
					this._zeroY = ((int) (@value) );
					return @value;
				}
				
				
				case 2112060273:
				{
					this._zeroX = ((int) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method hashes return a Closure bound to this instance; field hashes return the current
		/// value.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1902829176:
				{
					return new global::haxe.lang.Closure(this, "getNearestFreeRect", 1902829176);
				}
				
				
				case 448109817:
				{
					return new global::haxe.lang.Closure(this, "addItemToWorldMap", 448109817);
				}
				
				
				case 421694965:
				{
					return new global::haxe.lang.Closure(this, "ptInPoly", 421694965);
				}
				
				
				case 1824207184:
				{
					return new global::haxe.lang.Closure(this, "initialize", 1824207184);
				}
				
				
				case 1814127305:
				{
					return this._worldMap;
				}
				
				
				case 1087233892:
				{
					return this._mapHeight;
				}
				
				
				case 154869033:
				{
					return this._mapWidth;
				}
				
				
				case 2112060274:
				{
					return this._zeroY;
				}
				
				
				case 2112060273:
				{
					return this._zeroX;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			switch (hash)
			{
				case 1087233892:
				{
					return ((double) (this._mapHeight) );
				}
				
				
				case 154869033:
				{
					return ((double) (this._mapWidth) );
				}
				
				
				case 2112060274:
				{
					return ((double) (this._zeroY) );
				}
				
				
				case 2112060273:
				{
					return ((double) (this._zeroX) );
				}
				
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Arguments are taken from dynargs by position and converted to int where the method needs
		/// one; the void methods fall through to return null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array<object> dynargs)
		{
			switch (hash)
			{
				case 1902829176:
				{
					return this.getNearestFreeRect(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
				}
				
				
				case 448109817:
				{
					this.addItemToWorldMap(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ));
					break;
				}
				
				
				case 421694965:
				{
					return this.ptInPoly(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((global::haxe.root.Array<object>) (dynargs[2]) ));
				}
				
				
				case 1824207184:
				{
					this.initialize(((global::haxe.root.Array<object>) (dynargs[0]) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// This class's field names are pushed before the base class adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("_worldMap");
			baseArr.push("_mapHeight");
			baseArr.push("_mapWidth");
			baseArr.push("_zeroY");
			baseArr.push("_zeroX");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace rambo.modules
{
	/// <summary>
	/// Closure used by getNearestFreeRect: each call overwrites slot 0 of the array it shares with
	/// the caller and returns null.
	/// </summary>
	public class MapObstaclesController_getNearestFreeRect_128__Fun : haxe.lang.Function
	{
		public MapObstaclesController_getNearestFreeRect_128__Fun(object[] currentPoint) : base(1, 0)
		{
			this.currentPoint = currentPoint;
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// When the dynamic argument is Runtime.undefined the boxed double is stored instead;
			// getNearestFreeRect always passes a point object.
			object p = ( (object) (__fn_float1) );
			if (__fn_dyn1 != global::haxe.lang.Runtime.undefined)
			{
				p = __fn_dyn1;
			}
			
			this.currentPoint[0] = p;
			return default(object);
		}
		
		
		public object[] currentPoint;
		
	}
}
