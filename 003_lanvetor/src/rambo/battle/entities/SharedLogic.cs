/*
 * Battle-simulation helpers for units, plus skill definitions that modify attacker stats. The
 * first group are function objects built on haxe.lang.Function. Unit code hands them to a loop
 * over indices into State.instance.defenders, objects or attackers, and they write their results
 * back through one-element arrays they share with the caller; some instead apply stored damage
 * later, when invoked with no arguments. UnitState lists the unit states by index. SkillDef holds
 * a list of SkillEffectDef. Each effect adjusts AttackerMods through applyAttacker, and the
 * UnitBoost and AbilBoost subclasses route that change into a per-stat mod hook.
 */
namespace rambo.battle.entities {
	/// <summary>
	/// Per-defender step of an explosion: damages one defender if its centre lies strictly inside
	/// the squared damage radius around the captured unit's position.
	/// </summary>
	public class Unit_explode_191__Fun : global::haxe.lang.Function {
		
		public Unit_explode_191__Fun(int[] rangeSq, int damageRangeSq, int damage, global::rambo.battle.entities.Unit _gthis) : base(1, 1) {
			this.rangeSq = rangeSq;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// One-element array shared with the caller; it holds the last squared distance computed
		/// here and is left unchanged for defenders already at zero health.
		/// </summary>
		public int[] rangeSq;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// The index arrives either as a raw number or as a dynamic value; when the dynamic
			// slot is the runtime's undefined marker, the float slot carries it.
			int i = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.Unit defender = global::rambo.battle.State.instance.defenders[i];
			// Dead defenders are skipped entirely, so they are neither measured nor damaged.
			if (( defender.health > 0 )) {
				int dx = ( defender.posX - this._gthis.posX );
				int dy = ( defender.posY - this._gthis.posY );
				// Squared Euclidean distance, which avoids a square root. Example: defender at
				// (13,14), unit at (10,10): dx=3, dy=4, so rangeSq is 25; with damageRangeSq 30
				// the defender is hit, with 25 it is not, because the test is strict.
				rangeSq[0] = ( ( dx * dx ) + ( dy * dy ) );
				if (( rangeSq[0] < this.damageRangeSq )) {
					// No source unit is passed with the damage.
					defender.changeHealth( - ( this.damage ), default(global::rambo.battle.entities.Unit) );
				}
				
			}
			
			// The same damageRangeSq is returned whether or not this defender was hit.
			return ((double) (this.damageRangeSq) );
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Per-object step of an explosion: measures the distance from the unit to a building's or
	/// mine's extents box, damages live buildings or triggers untriggered mines inside the damage
	/// radius, and leaves other objects alone.
	/// </summary>
	public class Unit_explode_202__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// queryRangeSq is only returned, while damageRangeSq decides the hit; the two are kept
		/// separate.
		/// </summary>
		public Unit_explode_202__Fun(int[] rangeSq, int queryRangeSq, int damageRangeSq, int damage, global::rambo.battle.entities.Unit _gthis) : base(1, 1) {
			this.rangeSq = rangeSq;
			this.queryRangeSq = queryRangeSq;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public int[] rangeSq;
		
		public int queryRangeSq;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int objectIndex = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.MapObject mapObject = global::rambo.battle.State.instance.objects[objectIndex];
			// The "as" cast yields null for objects that are not buildings, which sends them to
			// the mine branch below.
			global::rambo.battle.entities.Building victim = ( ((object) (mapObject) ) as global::rambo.battle.entities.Building );
			if (( ( victim != default(global::rambo.battle.entities.Building) ) && ( victim.health > 0 ) )) {
				int ux = this._gthis.posX;
				int uy = this._gthis.posY;
				int vx = victim.extMinX;
				int vy = victim.extMinY;
				int vx2 = victim.extMaxX;
				int vy2 = victim.extMaxY;
				// Squared distance from a point to an axis-aligned box: on each axis only the gap
				// to the nearer edge counts, and a coordinate within the box span adds nothing.
				// Example: unit (2,5), box x 4..8, y 3..6: x gap 2 adds 4, y is inside and adds 0,
				// so dSq is 4.
				int dSq = 0;
				if (( ux < vx )) {
					int dx = ( vx - ux );
					dSq = ( dSq + ( dx * dx ) );
				}
				else {
					if (( ux > vx2 )) {
						int dx1 = ( ux - vx2 );
						dSq = ( dSq + ( dx1 * dx1 ) );
					}
					
				}
				
				if (( uy < vy )) {
					int dy = ( vy - uy );
					dSq = ( dSq + ( dy * dy ) );
				}
				else {
					if (( uy > vy2 )) {
						int dy1 = ( uy - vy2 );
						dSq = ( dSq + ( dy1 * dy1 ) );
					}
					
				}
				
				// A unit inside the box gets dSq 0, which passes the strict test below whenever
				// damageRangeSq is positive.
				rangeSq[0] = dSq;
				if (( rangeSq[0] < this.damageRangeSq )) {
					victim.changeHealth( - ( this.damage ), default(global::rambo.battle.entities.Unit) );
				}
				
				return ((double) (this.queryRangeSq) );
			}
			else {
				// The object is fetched again for the mine test; the same index is used, so it is
				// the same object.
				global::rambo.battle.entities.MapObject mapObject1 = global::rambo.battle.State.instance.objects[objectIndex];
				global::rambo.battle.entities.Mine victim1 = ( ((object) (mapObject1) ) as global::rambo.battle.entities.Mine );
				// A mine that has already been triggered is skipped, so it cannot be set off a
				// second time.
				if (( ( victim1 != default(global::rambo.battle.entities.Mine) ) && ( ! (victim1.triggered) ) )) {
					int ux1 = this._gthis.posX;
					int uy1 = this._gthis.posY;
					int vx3 = victim1.extMinX;
					int vy3 = victim1.extMinY;
					int vx21 = victim1.extMaxX;
					int vy21 = victim1.extMaxY;
					int dSq1 = 0;
					if (( ux1 < vx3 )) {
						int dx2 = ( vx3 - ux1 );
						dSq1 = ( dSq1 + ( dx2 * dx2 ) );
					}
					else {
						if (( ux1 > vx21 )) {
							int dx3 = ( ux1 - vx21 );
							dSq1 = ( dSq1 + ( dx3 * dx3 ) );
						}
						
					}
					
					if (( uy1 < vy3 )) {
						int dy2 = ( vy3 - uy1 );
						dSq1 = ( dSq1 + ( dy2 * dy2 ) );
					}
					else {
						if (( uy1 > vy21 )) {
							int dy3 = ( uy1 - vy21 );
							dSq1 = ( dSq1 + ( dy3 * dy3 ) );
						}
						
					}
					
					// Same box-distance computation as for buildings, using the mine's extents.
					rangeSq[0] = dSq1;
					if (( rangeSq[0] < this.damageRangeSq )) {
						// A mine inside the radius is triggered instead of losing health.
						victim1.trigger();
					}
					
					return ((double) (this.queryRangeSq) );
				}
				else {
					// Objects that are neither live buildings nor untriggered mines leave rangeSq
					// as it was.
					return ((double) (this.queryRangeSq) );
				}
				
			}
			
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Same per-defender explosion step as Unit_explode_191__Fun: strict squared-radius test
	/// against defenders with positive health, then damage with no source unit.
	/// </summary>
	public class Unit_explode_219__Fun : global::haxe.lang.Function {
		
		public Unit_explode_219__Fun(int[] rangeSq, int damageRangeSq, int damage, global::rambo.battle.entities.Unit _gthis) : base(1, 1) {
			this.rangeSq = rangeSq;
			this.damageRangeSq = damageRangeSq;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public int[] rangeSq;
		
		public int damageRangeSq;
		
		public int damage;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int i = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.Unit defender = global::rambo.battle.State.instance.defenders[i];
			if (( defender.health > 0 )) {
				int dx = ( defender.posX - this._gthis.posX );
				int dy = ( defender.posY - this._gthis.posY );
				// Example: dx=-5, dy=0 gives 25, the same as dx=5, because both differences are
				// squared.
				rangeSq[0] = ( ( dx * dx ) + ( dy * dy ) );
				if (( rangeSq[0] < this.damageRangeSq )) {
					defender.changeHealth( - ( this.damage ), default(global::rambo.battle.entities.Unit) );
				}
				
			}
			
			// damageRangeSq is returned unchanged, hit or not.
			return ((double) (this.damageRangeSq) );
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Per-object step of obstacle search: tests whether the segment from the unit to the current
	/// sub-goal crosses an object's min/max box, works out where it first enters, and keeps the
	/// earliest such object in closest and closestHit.
	/// </summary>
	public class Unit_updateSubGoal_275__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// The sub-goal coordinates and the running best are one-element arrays, so the caller
		/// reads the chosen object and hit back after the loop.
		/// </summary>
		public Unit_updateSubGoal_275__Fun(int[] subGoalY, int[] subGoalX, global::rambo.battle.HitResult[] closestHit, global::rambo.battle.entities.MapObject[] closest, global::rambo.battle.entities.Unit _gthis) : base(1, 0) {
			this.subGoalY = subGoalY;
			this.subGoalX = subGoalX;
			this.closestHit = closestHit;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		public int[] subGoalY;
		
		public int[] subGoalX;
		
		public global::rambo.battle.HitResult[] closestHit;
		
		public global::rambo.battle.entities.MapObject[] closest;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			int i = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.MapObject mapObject = global::rambo.battle.State.instance.objects[i];
			// Objects whose stats give positive health but whose current building health is at or
			// below zero are skipped, so destroyed buildings do not block the path.
			if (( ( mapObject.stats.health > 0 ) && ( ( ((object) (mapObject) ) as global::rambo.battle.entities.Building ).health <= 0 ) )) {
				return false;
			}
			
			int ux = this._gthis.posX;
			int uy = this._gthis.posY;
			int tminx = mapObject.minX;
			int tminy = mapObject.minY;
			int tmaxx = mapObject.maxX;
			int tmaxy = mapObject.maxY;
			int dx = ( this.subGoalX[0] - ux );
			int dy = ( this.subGoalY[0] - uy );
			int mid_mss_tdx = ( tmaxx - tminx );
			int mid_mss_tdy = ( tmaxy - tminy );
			// Separating-axis test with every quantity doubled so that it stays in integers:
			// mid_mss_x is twice the offset between the segment midpoint and the box centre,
			// mid_mss_tdx is twice the box half-width, and abs_tdx is twice the segment
			// half-length on that axis.
			int mid_mss_x = ( ( ux * 2 ) + dx - ( tminx + tmaxx ) );
			int mid_mss_y = ( ( uy * 2 ) + dy - ( tminy + tmaxy ) );
			double abs_tdx = global::System.Math.Abs(((double) (dx) ));
			double abs_tdy = global::System.Math.Abs(((double) (dy) ));
			// The segment and box overlap only if they are not separated on x, on y or on the
			// segment's normal (the cross-product term). Example: unit (0,0), goal (10,0), box x
			// 4..6, y -1..1: the x test gives 0<12, the y test 0<2, the cross test 0<20, so the
			// code goes on.
			if (  ! (( ( ( ( global::System.Math.Abs(((double) (mid_mss_x) )) < (mid_mss_tdx + abs_tdx) ) && ( global::System.Math.Abs(((double) (mid_mss_y) )) < (mid_mss_tdy + abs_tdy) ) ) && ( global::System.Math.Abs(((double) ( ( dx * mid_mss_y ) - ( dy * mid_mss_x ) ) )) < ( ( mid_mss_tdx * abs_tdy ) + ( mid_mss_tdy * abs_tdx ) ) ) ) )) ) {
				return false;
			}
			
			int ux1 = this._gthis.posX;
			int uy1 = this._gthis.posY;
			int tminx1 = mapObject.minX;
			int tminy1 = mapObject.minY;
			int tmaxx1 = mapObject.maxX;
			int tmaxy1 = mapObject.maxY;
			// Slab setup: on each axis, lineX or lineY becomes the box edge nearest the unit when
			// the unit lies outside that span; overX or overY marks a unit already within the
			// span.
			bool overX = false;
			bool overY = false;
			int lineX = 0;
			int lineY = 0;
			int dx1 = ( this.subGoalX[0] - ux1 );
			int dy1 = ( this.subGoalY[0] - uy1 );
			if (( ux1 < tminx1 )) {
				lineX = tminx1;
			}
			else {
				if (( ux1 > tmaxx1 )) {
					lineX = tmaxx1;
				}
				else {
					lineX = 0;
					overX = true;
				}
				
			}
			
			if (( uy1 < tminy1 )) {
				lineY = tminy1;
			}
			else {
				if (( uy1 > tmaxy1 )) {
					lineY = tmaxy1;
				}
				else {
					lineY = 0;
					overY = true;
				}
				
			}
			
			global::rambo.battle.HitResult hit = default(global::rambo.battle.HitResult);
			// A unit inside the box on both axes is reported as inside without computing an entry
			// point.
			if (( overX && overY )) {
				hit = global::rambo.battle.HitResult.inside;
			}
			else {
				int ldx = 0;
				int ldy = 0;
				int ddx = 0;
				int ddy = 0;
				// The entry fraction along x is kept as the pair ldx/ddx, with ddx made positive
				// whatever the direction. An axis the unit is already within, or one with no
				// movement, gets -1/1 so that it never wins the comparison below.
				if (( ! (overX) && ( dx1 != 0 ) )) {
					if (( dx1 > 0 )) {
						ldx = ( lineX - ux1 );
						ddx = dx1;
					}
					else {
						ldx = - ( (lineX - ux1) );
						ddx = - ( (dx1) );
					}
					
				}
				else {
					ldx = -1;
					ddx = 1;
				}
				
				if (( ! (overY) && ( dy1 != 0 ) )) {
					if (( dy1 > 0 )) {
						ldy = ( lineY - uy1 );
						ddy = dy1;
					}
					else {
						ldy = - ( (lineY - uy1) );
						ddy = - ( (dy1) );
					}
					
				}
				else {
					ldy = -1;
					ddy = 1;
				}
				
				int t1;
				// Cross-multiplied ldx/ddx < ldy/ddy picks the later slab entry, the point where
				// the segment is inside both spans. Both denominators are positive, so the
				// inequality keeps its direction.
				if (( ( ldx * ddy ) < ( ldy * ddx ) )) {
					// The entry must fall within the segment, 0 <= ldy/ddy <= 1; otherwise the box
					// is beyond the goal or behind the unit.
					if (( ( ldy < 0 ) || ( ldy > ddy ) )) {
						hit = global::rambo.battle.HitResult.failed;
					}
					else {
						// t1 is ddy times the x coordinate at the entry point, so the range check
						// against the box edges stays in integers with no division.
						t1 = ( ( ux1 * ddy ) + ( ldy * dx1 ) );
						if (( ( t1 < ( tminx1 * ddy ) ) || ( t1 > ( tmaxx1 * ddy ) ) )) {
							hit = global::rambo.battle.HitResult.failed;
						}
						else {
							hit = new global::rambo.battle.HitResult(ldy, ddy, default(object));
						}
						
					}
					
				}
				else {
					// Example from above: ldx=4, ddx=10, ldy=-1, ddy=1; 4 < -10 is false, so x is
					// the entry axis and 4/10 lies within 0..1.
					if (( ( ldx < 0 ) || ( ldx > ddx ) )) {
						hit = global::rambo.battle.HitResult.failed;
					}
					else {
						// In the same example t1 = 0*10 + 4*0 = 0, which lies within -10..10, so
						// the hit is stored as 4 and 10: the segment enters the box 40% of the way
						// along.
						t1 = ( ( uy1 * ddx ) + ( ldx * dy1 ) );
						if (( ( t1 < ( tminy1 * ddx ) ) || ( t1 > ( tmaxy1 * ddx ) ) )) {
							hit = global::rambo.battle.HitResult.failed;
						}
						else {
							hit = new global::rambo.battle.HitResult(ldx, ddx, default(object));
						}
						
					}
					
				}
				
			}
			
			// Cross-multiplied comparison of the two fractions held in dt and dr, with no
			// division; a new object replaces the stored one only when its fraction is strictly
			// smaller.
			if (( ( hit.dt * this.closestHit[0].dr ) < ( hit.dr * this.closestHit[0].dt ) )) {
				this.closest[0] = mapObject;
				this.closestHit[0] = hit;
			}
			
			// Every path returns false; the result travels only through closest and closestHit.
			return false;
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Stores a building and a damage amount, and applies that damage when invoked with no
	/// arguments, so a shot can land after it is fired.
	/// </summary>
	public class Unit_makeShot_629__Fun : global::haxe.lang.Function {
		
		public Unit_makeShot_629__Fun(global::rambo.battle.entities.Building target, int damage) : base(0, 0) {
			this.target = target;
			this.damage = damage;
		}
		
		
		public global::rambo.battle.entities.Building target;
		
		public int damage;
		
		
		/// <summary>
		/// Health falls by damage at invocation time, with no source unit passed; the return value
		/// is null.
		/// </summary>
		public override object __hx_invoke0_o() {
			this.target.changeHealth( - ( this.damage ), default(global::rambo.battle.entities.Unit) );
			return default(object);
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Same deferred-damage object as Unit_makeShot_629__Fun, but aimed at a unit.
	/// </summary>
	public class Unit_makeShotAtUnit_642__Fun : global::haxe.lang.Function {
		
		public Unit_makeShotAtUnit_642__Fun(global::rambo.battle.entities.Unit target, int damage) : base(0, 0) {
			this.target = target;
			this.damage = damage;
		}
		
		
		public global::rambo.battle.entities.Unit target;
		
		public int damage;
		
		
		public override object __hx_invoke0_o() {
			this.target.changeHealth( - ( this.damage ), default(global::rambo.battle.entities.Unit) );
			return default(object);
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Per-attacker step of target selection: keeps the four nearest qualifying attackers, sorted
	/// nearest first, in closestRangeSq and closest. Both arrays need at least four slots.
	/// </summary>
	public class Unit_selectDefenderTarget_702__Fun : global::haxe.lang.Function {
		
		public Unit_selectDefenderTarget_702__Fun(int[] worstClosestRangeSq, int[] found, int[] closestRangeSq, int[] closest, global::rambo.battle.entities.Unit _gthis) : base(1, 1) {
			this.worstClosestRangeSq = worstClosestRangeSq;
			this.found = found;
			this.closestRangeSq = closestRangeSq;
			this.closest = closest;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// worstClosestRangeSq[0] mirrors closestRangeSq[3], the admission threshold; each exit
		/// returns its current value.
		/// </summary>
		public int[] worstClosestRangeSq;
		
		/// <summary>
		/// found[0] counts attackers inserted into the list, including ones later pushed out.
		/// </summary>
		public int[] found;
		
		public int[] closestRangeSq;
		
		public int[] closest;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int i = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.Unit attacker = global::rambo.battle.State.instance.attackers[i];
			if (global::haxe.lang.Runtime.eq(attacker, (default(global::rambo.battle.entities.Unit)))) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			
			// Dead, smoked (smokeCount above zero) and INACTIVE attackers are ignored, and so are
			// RETREATED ones.
			if (( ( ( attacker.health <= 0 ) || ( attacker.smokeCount > 0 ) ) || global::haxe.lang.Runtime.eq(attacker.state, global::rambo.battle.entities.UnitState.INACTIVE) )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			
			else if ((global::haxe.lang.Runtime.eq(attacker.state, global::rambo.battle.entities.UnitState.RETREATED))) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			
			// Aggro is measured from the unit's defenderPos, not its current position, so
			// attackers far from that spot are ignored even when they are close to the unit.
			int defenderDX = ( this._gthis.defenderPos.x - attacker.posX );
			int defenderDY = ( this._gthis.defenderPos.y - attacker.posY );
			int defenderRangeSq = ( ( defenderDX * defenderDX ) + ( defenderDY * defenderDY ) );
			int aggroRangeSq = ( (( (global::rambo.battle.UnitDef) (((object) (this._gthis._def) )) )).aggroRangeSq );
			if (( defenderRangeSq > aggroRangeSq )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			
			int dx = ( this._gthis.posX - attacker.posX );
			int dy = ( this._gthis.posY - attacker.posY );
			int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			int i1 = 3;
			// An attacker at or beyond the current fourth-best distance is rejected; ties with the
			// threshold do not enter.
			if (( rangeSq >= this.worstClosestRangeSq[0] )) {
				return ((double) (this.worstClosestRangeSq[0]) );
			}
			
			this.found[0]++;
			// Insertion sort: larger entries shift down one slot until the new distance finds its
			// place. Example: [4,9,16,25] with 10: 16 moves to slot 3, and 10 lands in slot 2,
			// giving [4,9,10,16] and a new threshold of 16.
			while (( ( i1 != 0 ) && ( rangeSq < this.closestRangeSq[( i1 - 1 )] ) )) {
				this.closestRangeSq[i1] = this.closestRangeSq[( i1 - 1 )];
				this.closest[i1] = this.closest[( i1 - 1 )];
				i1--;
			}
			
			this.closestRangeSq[i1] = rangeSq;
			// Stores the attacker's index, not the unit, so the caller resolves it through
			// State.instance.attackers.
			this.closest[i1] = i;
			this.worstClosestRangeSq[0] = this.closestRangeSq[3];
			return ((double) (this.worstClosestRangeSq[0]) );
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Per-defender step of retargeting: tracks the nearest defender with positive health that is
	/// not smoked or INACTIVE, measured from the unit's current position.
	/// </summary>
	public class Unit_refreshTarget_797__Fun : global::haxe.lang.Function {
		
		public Unit_refreshTarget_797__Fun(global::rambo.battle.entities.Unit[] newTarget, int[] closestRangeSq, global::rambo.battle.entities.Unit _gthis) : base(1, 1) {
			this.newTarget = newTarget;
			this.closestRangeSq = closestRangeSq;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// newTarget[0] and closestRangeSq[0] are the running best; the caller seeds the distance,
		/// and only strictly closer defenders replace it, so on ties the first one found stays.
		/// </summary>
		public global::rambo.battle.entities.Unit[] newTarget;
		
		public int[] closestRangeSq;
		
		public global::rambo.battle.entities.Unit _gthis;
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			int i = ( (  ( __fn_dyn1 == global::haxe.lang.Runtime.undefined )  ) ? ( ((int) (__fn_float1) )  ) : (global::haxe.lang.Runtime.toInt(__fn_dyn1)) );
			global::rambo.battle.entities.Unit defender = global::rambo.battle.State.instance.defenders[i];
			if (global::haxe.lang.Runtime.eq(defender, (default(global::rambo.battle.entities.Unit)))) {
				return ((double) (this.closestRangeSq[0]) );
			}
			
			if (( ( ( defender.health <= 0 ) || ( defender.smokeCount > 0 ) ) || global::haxe.lang.Runtime.eq(defender.state, global::rambo.battle.entities.UnitState.INACTIVE) )) {
				return ((double) (this.closestRangeSq[0]) );
			}
			
			int dx = ( this._gthis.posX - defender.posX );
			int dy = ( this._gthis.posY - defender.posY );
			int rangeSq = ( ( dx * dx ) + ( dy * dy ) );
			if (( rangeSq < this.closestRangeSq[0] )) {
				this.closestRangeSq[0] = rangeSq;
				this.newTarget[0] = defender;
			}
			
			// Returns the best squared distance found so far, whether or not it changed.
			return ((double) (this.closestRangeSq[0]) );
		}
		
	}
	
	
}


namespace rambo.battle.entities {
	/// <summary>
	/// Enumeration of unit states as index-backed Haxe enum values, with indices 0 to 8.
	/// </summary>
	public class UnitState : global::haxe.lang.Enum {
		
		public UnitState(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Tag names, ordered to match each constant's index; reordering either list would give
		/// getTag the wrong name.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"INACTIVE", "IDLE", "APPROACH", "APPROACH_UNIT", "ATTACK_WAIT", "ATTACK_UNIT_WAIT", "ATTACK", "ATTACK_UNIT", "RETREATED"};
		public static readonly global::rambo.battle.entities.UnitState INACTIVE = new global::rambo.battle.entities.UnitState(0);
		public static readonly global::rambo.battle.entities.UnitState IDLE = new global::rambo.battle.entities.UnitState(1);
		public static readonly global::rambo.battle.entities.UnitState APPROACH = new global::rambo.battle.entities.UnitState(2);
		public static readonly global::rambo.battle.entities.UnitState APPROACH_UNIT = new global::rambo.battle.entities.UnitState(3);
		public static readonly global::rambo.battle.entities.UnitState ATTACK_WAIT = new global::rambo.battle.entities.UnitState(4);
		public static readonly global::rambo.battle.entities.UnitState ATTACK_UNIT_WAIT = new global::rambo.battle.entities.UnitState(5);
		public static readonly global::rambo.battle.entities.UnitState ATTACK = new global::rambo.battle.entities.UnitState(6);
		public static readonly global::rambo.battle.entities.UnitState ATTACK_UNIT = new global::rambo.battle.entities.UnitState(7);
		public static readonly global::rambo.battle.entities.UnitState RETREATED = new global::rambo.battle.entities.UnitState(8);
		
		public override string getTag() {
			// Looks up the name by this value's index in __hx_constructs.
			return global::rambo.battle.entities.UnitState.__hx_constructs[this.index];
		}
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// Skill definition holding an array of effects, with Haxe serialization and reflective field
	/// access.
	/// </summary>
	public class SkillDef : global::haxe.lang.HxObject {
		
		/// <summary>
		/// The EmptyObject constructor skips field initialization; subclass constructors rely on it
		/// before they run their own initializer.
		/// </summary>
		public SkillDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SkillDef(global::rambo.battle.skills.SkillEffectDef[] effects) {
			global::rambo.battle.skills.SkillDef.__hx_ctor_rambo_battle_skills_SkillDef(this, effects);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_SkillDef(global::rambo.battle.skills.SkillDef __hx_this, global::rambo.battle.skills.SkillEffectDef[] effects) {
			__hx_this.effects = effects;
		}
		
		
		public global::rambo.battle.skills.SkillEffectDef[] effects;
		
		public virtual void hxSerialize(global::haxe.Serializer s) {
			// Writes a single value: the effects as a Haxe Array, or null when there are none.
			s.serialize(( (  ( this.effects == default(global::rambo.battle.skills.SkillEffectDef[]) )  ) ? ( default(object) ) : ( ((object) (global::haxe.ds._Vector.Vector_Impl_.toArray<global::rambo.battle.skills.SkillEffectDef>(this.effects)) ) ) ));
		}
		
		
		public virtual void hxUnserialize(global::haxe.Unserializer s) {
			// Reads back the single value hxSerialize wrote and copies it element by element into
			// a typed array; a null array leaves effects null.
			global::haxe.root.Array a = ((global::haxe.root.Array) (s.unserialize()) );
			global::rambo.battle.skills.SkillEffectDef[] result = default(global::rambo.battle.skills.SkillEffectDef[]);
			if (( a != default(global::haxe.root.Array) )) {
				result = new global::rambo.battle.skills.SkillEffectDef[a.length];
				int i = 0;
				while (( i < a.length )) {
					result[i] = ((global::rambo.battle.skills.SkillEffectDef) (a.__get(i)) );
					i++;
				}
				
			}
			
			this.effects = result;
		}
		
		
		/// <summary>
		/// Reflective write keyed by the field-name hash; the one case handled here sets effects,
		/// and other names go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 776725698:
				{
					this.effects = ((global::rambo.battle.skills.SkillEffectDef[]) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reflective read: method names return bound closures, effects returns the array, and
		/// anything else falls through to the base.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 112843575:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxUnserialize", 112843575)) );
				}
				
				
				case 336134320:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "hxSerialize", 336134320)) );
				}
				
				
				case 776725698:
				{
					return this.effects;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic method calls take their arguments from dynargs and return null after the call.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 112843575:
				{
					this.hxUnserialize(((global::haxe.Unserializer) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 336134320:
				{
					this.hxSerialize(((global::haxe.Serializer) (dynargs.__get(0)) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's field name before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("effects");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// Base skill effect whose four hooks are all empty, so a subclass overrides only the hooks it
	/// needs and the rest do nothing.
	/// </summary>
	public class SkillEffectDef : global::haxe.lang.HxObject {
		
		public SkillEffectDef(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public SkillEffectDef() {
			global::rambo.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_SkillEffectDef(global::rambo.battle.skills.SkillEffectDef __hx_this) {
		}
		
		
		/// <summary>
		/// Empty in this class; no subclass in this file overrides it.
		/// </summary>
		public virtual void init(string name, global::rambo.battle.Defs defs) {
		}
		
		
		/// <summary>
		/// Called with a squad index, the skill's power and the attacker modifiers to adjust.
		/// </summary>
		public virtual void applyAttacker(int squadId, int power, global::rambo.battle.AttackerMods mods) {
		}
		
		
		public virtual void applyDefender(int posX, int posY, int power) {
		}
		
		
		public virtual void applySelf(global::rambo.battle.entities.Unit hero, int power) {
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 908037146:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applySelf", 908037146)) );
				}
				
				
				case 952296625:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyDefender", 952296625)) );
				}
				
				
				case 1091712451:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyAttacker", 1091712451)) );
				}
				
				
				case 1169898256:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "init", 1169898256)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Converts dynamic arguments to int or cast types before calling the matching hook.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 908037146:
				{
					this.applySelf(((global::rambo.battle.entities.Unit) (dynargs.__get(0)) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				
				case 952296625:
				{
					this.applyDefender(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
					break;
				}
				
				
				case 1091712451:
				{
					this.applyAttacker(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((global::rambo.battle.AttackerMods) (dynargs.__get(2)) ));
					break;
				}
				
				
				case 1169898256:
				{
					this.init(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((global::rambo.battle.Defs) (dynargs.__get(1)) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// Effect that adds power to the attackers' energy gain bonus.
	/// </summary>
	public class EnergyGainIncrease : global::rambo.battle.skills.SkillEffectDef {
		
		/// <summary>
		/// Both constructors pass EMPTY to the base and then run this class's initializer, which
		/// chains to the parent initializer.
		/// </summary>
		public EnergyGainIncrease(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public EnergyGainIncrease() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.EnergyGainIncrease.__hx_ctor_rambo_battle_skills_EnergyGainIncrease(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_EnergyGainIncrease(global::rambo.battle.skills.EnergyGainIncrease __hx_this) {
			global::rambo.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public override void applyAttacker(int squadId, int power, global::rambo.battle.AttackerMods mods) {
			// Example: bonus 5 with power 3 becomes 8; repeated applications add up.
			mods.energyGainBonus = ( mods.energyGainBonus + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1091712451:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyAttacker", 1091712451)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// Effect that changes unit stats in the attacker squads, with filters for the target squads,
	/// unit type and heroes; the actual stat change is left to mod.
	/// </summary>
	public class UnitBoost : global::rambo.battle.skills.SkillEffectDef {
		
		public UnitBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoost() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoost(global::rambo.battle.skills.UnitBoost __hx_this) {
			// The defaults are no hero, not global and unitId null, which on its own matches every
			// unit type.
			__hx_this.hero = false;
			__hx_this.@global = false;
			__hx_this.unitId = default(string);
			global::rambo.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public string unitId;
		
		public bool @global;
		
		public bool hero;
		
		public override void applyAttacker(int squadId, int power, global::rambo.battle.AttackerMods mods) {
			// With global set, every squad in mods.squads is modified; otherwise only
			// squads[squadId].
			if (this.@global) {
				{
					int _g = 0;
					global::rambo.battle.SquadStats[] _g1 = mods.squads;
					while (( _g < ((global::System.Array) (_g1) ).Length )) {
						global::rambo.battle.SquadStats squad = ( _g1[_g] );
						++_g;
						// Squads without a regular unit skip the unit part but can still have
						// their hero boosted.
						if (( squad.unit != default(global::rambo.battle.UnitStats) )) {
							// A null unitId matches any unit; otherwise the unit's def.name must
							// equal it exactly.
							if (( string.Equals(this.unitId, default(string)) || string.Equals(this.unitId, squad.unit.def.name) )) {
								this.mod(squad.unit, power);
							}
							
						}
						
						// Heroes are boosted only when hero is set, and without the unitId check.
						if (( this.hero && ( squad.hero != default(global::rambo.battle.UnitStats) ) )) {
							this.mod(squad.hero, power);
						}
						
					}
					
				}
				
			}
			else {
				if (( mods.squads[squadId].unit != default(global::rambo.battle.UnitStats) )) {
					if (( string.Equals(this.unitId, default(string)) || string.Equals(this.unitId, mods.squads[squadId].unit.def.name) )) {
						this.mod(mods.squads[squadId].unit, power);
					}
					
				}
				
				if (( this.hero && ( mods.squads[squadId].hero != default(global::rambo.battle.UnitStats) ) )) {
					this.mod(mods.squads[squadId].hero, power);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Empty hook; each stat-specific subclass overrides it.
		/// </summary>
		public virtual void mod(global::rambo.battle.UnitStats stats, int power) {
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1670689663:
				{
					this.unitId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				case 665989475:
				{
					this.@global = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				case 1158363130:
				{
					this.hero = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1670689663:
				{
					return this.unitId;
				}
				
				
				case 665989475:
				{
					return this.@global;
				}
				
				
				case 1158363130:
				{
					return this.hero;
				}
				
				
				case 1091712451:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyAttacker", 1091712451)) );
				}
				
				
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 5445314:
				{
					this.mod(((global::rambo.battle.UnitStats) (dynargs.__get(0)) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				
				case 1091712451:
				{
					// Dynamic calls to applyAttacker go through Runtime.slowCallField instead of
					// being dispatched here directly.
					return global::haxe.lang.Runtime.slowCallField(this, @field, dynargs);
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Field names are pushed in reverse order of declaration before the base class adds its
		/// own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("hero");
			baseArr.push("global");
			baseArr.push("unitId");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that adds power to damage.
	/// </summary>
	public class UnitBoostDamage : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostDamage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostDamage() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostDamage.__hx_ctor_rambo_battle_skills_UnitBoostDamage(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostDamage(global::rambo.battle.skills.UnitBoostDamage __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			stats.damage = ( stats.damage + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that adds power to heal.
	/// </summary>
	public class UnitBoostHeal : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostHeal(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostHeal() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostHeal.__hx_ctor_rambo_battle_skills_UnitBoostHeal(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostHeal(global::rambo.battle.skills.UnitBoostHeal __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			stats.heal = ( stats.heal + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that adds power to health.
	/// </summary>
	public class UnitBoostHealth : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostHealth(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostHealth() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostHealth.__hx_ctor_rambo_battle_skills_UnitBoostHealth(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostHealth(global::rambo.battle.skills.UnitBoostHealth __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			stats.health = ( stats.health + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that adds power to speed.
	/// </summary>
	public class UnitBoostSpeed : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostSpeed(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostSpeed() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostSpeed.__hx_ctor_rambo_battle_skills_UnitBoostSpeed(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostSpeed(global::rambo.battle.skills.UnitBoostSpeed __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			stats.speed = ( stats.speed + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that adds the same power to the three timing stats.
	/// </summary>
	public class UnitBoostAttackSpeed : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostAttackSpeed(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostAttackSpeed() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostAttackSpeed.__hx_ctor_rambo_battle_skills_UnitBoostAttackSpeed(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostAttackSpeed(global::rambo.battle.skills.UnitBoostAttackSpeed __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			// shotDelay, period and burstReload all shift by the same amount.
			stats.shotDelay = ( stats.shotDelay + power );
			stats.period = ( stats.period + power );
			stats.burstReload = ( stats.burstReload + power );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// UnitBoost that raises mine armour and caps it at 100.
	/// </summary>
	public class UnitBoostMineArmour : global::rambo.battle.skills.UnitBoost {
		
		public UnitBoostMineArmour(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public UnitBoostMineArmour() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.UnitBoostMineArmour.__hx_ctor_rambo_battle_skills_UnitBoostMineArmour(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_UnitBoostMineArmour(global::rambo.battle.skills.UnitBoostMineArmour __hx_this) {
			global::rambo.battle.skills.UnitBoost.__hx_ctor_rambo_battle_skills_UnitBoost(__hx_this);
		}
		
		
		public override void mod(global::rambo.battle.UnitStats stats, int power) {
			int a = ( stats.mineArmour + power );
			// Only an upper bound is applied. Example: 90 + 25 = 115 becomes 100, while a negative
			// power can take the value below zero.
			stats.mineArmour = ( (  ( a < 100 )  ) ? ( a ) : ( 100 ) );
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
	}
	
	
}


namespace rambo.battle.skills {
	/// <summary>
	/// Effect that changes ability stats, either for one named ability or, when abil is null, for
	/// every ability in mods.abils.
	/// </summary>
	public class AbilBoost : global::rambo.battle.skills.SkillEffectDef {
		
		public AbilBoost(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public AbilBoost() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::rambo.battle.skills.AbilBoost.__hx_ctor_rambo_battle_skills_AbilBoost(this);
		}
		
		
		public static void __hx_ctor_rambo_battle_skills_AbilBoost(global::rambo.battle.skills.AbilBoost __hx_this) {
			__hx_this.abil = default(string);
			global::rambo.battle.skills.SkillEffectDef.__hx_ctor_rambo_battle_skills_SkillEffectDef(__hx_this);
		}
		
		
		public string abil;
		
		public override void applyAttacker(int squadId, int power, global::rambo.battle.AttackerMods mods) {
			if (string.Equals(this.abil, default(string))) {
				// With no name, the map's value iterator is driven through dynamic hasNext and
				// next calls, and every ability is passed to mod.
				object it = new global::haxe.ds._StringMap.StringMapValueIterator(mods.abils);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, default(global::haxe.root.Array)))) {
					this.mod(((global::rambo.battle.AbilStats) (((global::rambo.battle.AbilStats) (global::haxe.lang.Runtime.callField(it, "next", 1224901875, default(global::haxe.root.Array))) )) ), power);
				}
				
			}
			else {
				// A named ability missing from the map is skipped silently.
				global::rambo.battle.AbilStats s = ((global::rambo.battle.AbilStats) (mods.abils.@get(this.abil)) );
				if (( s != default(global::rambo.battle.AbilStats) )) {
					this.mod(s, power);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Empty hook for subclasses; none appears in this file.
		/// </summary>
		public virtual void mod(global::rambo.battle.AbilStats stats, int power) {
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1080584964:
				{
					this.abil = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1080584964:
				{
					return this.abil;
				}
				
				
				case 1091712451:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "applyAttacker", 1091712451)) );
				}
				
				
				case 5445314:
				{
					return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(this, "mod", 5445314)) );
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 5445314:
				{
					this.mod(((global::rambo.battle.AbilStats) (dynargs.__get(0)) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				
				case 1091712451:
				{
					return global::haxe.lang.Runtime.slowCallField(this, @field, dynargs);
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("abil");
			base.__hx_getFields(baseArr);
		}
		
		
	}
	
	
}
