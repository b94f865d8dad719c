using rambo.battle.entities;

using System;

namespace rambo.battle.entities {
	public class Shotgunner : Unit {
		public    Shotgunner(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				{
				}
				
			}
		}
		
		
		public    Shotgunner(UnitDef def, int level, int posX, int posY, int squadId, int id, UnitLevelDef levelDef) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				rambo.battle.entities.Shotgunner.__hx_ctor_rambo_battle_entities_Shotgunner(this, def, level, posX, posY, squadId, id, levelDef);
			}
		}
		
		
		public static   void __hx_ctor_rambo_battle_entities_Shotgunner(rambo.battle.entities.Shotgunner __hx_this, UnitDef def, int level, int posX, int posY, int squadId, int id, UnitLevelDef levelDef) {
			unchecked {
				Unit.__hx_ctor_rambo_battle_entities_Unit(__hx_this, def, level, posX, posY, squadId, id, levelDef);
			}
		}
		
		
		public override   void makeShot() {
			unchecked {
				Vec2 sightVec = new Vec2(this.posX, this.posY);
				Vec2 unitDir = new Vec2((this.target.posX - sightVec.x), (this.target.posY - sightVec.y));
				int length = ((int) (global::System.Math.Sqrt(((double) (((unitDir.x * unitDir.x) + (unitDir.y * unitDir.y))) ))) );
				// A target on the shooter's own position gives length 0; using 1 avoids dividing
				// by zero.
				if ((length == 0)) {
					length = 1;
				}
				int damageDist = ((UnitDef) (this._def) ).damageDist;
				unitDir.x *= damageDist;
				unitDir.y *= damageDist;
				Vec2 scaledDir = unitDir;
				// scaledDir is the target direction stretched to damageDist: a target offset of
				// (30, 40) has length 50, so damageDist 100 gives (60, 80), and hitPos lies that
				// far ahead.
				scaledDir.x = scaledDir.x / length;
				scaledDir.y = scaledDir.y / length;
				Vec2 hitPos = new Vec2((scaledDir.x + sightVec.x), (scaledDir.y + sightVec.y));
				// This is half the cone angle, wrapped into 0..359. The table is read directly up
				// to 180 and mirrored with a sign flip above that, and the +90 lookup below gives
				// the other coordinate.
				int index = ((((((UnitDef) (this._def) ).damageAngle >> 1) % 360) + 360) % 360);
				int sin = default(int);
				if ((index > 180)) {
					sin = -(MathUtils.sinTable[360 - index]);
				}
				else {
					sin = MathUtils.sinTable[index];
				}
				
				int index3 = (((((((UnitDef) (this._def) ).damageAngle >> 1) + 90) % 360) + 360) % 360);
				int cos = default(int);
				if ((index3 > 180)) {
					cos = -(MathUtils.sinTable[360 - index3]);
				}
				else {
					cos = MathUtils.sinTable[index3];
				}
				
				int sinX = ((unitDir.x * sin) / 1048576);
				int sinY = ((unitDir.y * sin) / 1048576);
				int cosX = ((unitDir.x * cos) / 1048576);
				int cosY = ((unitDir.y * cos) / 1048576);
				int damageDistSq = ((int) ((((int) (damageDist) ) * ((int) (damageDist) ))) );
				int damage = this.stats.damage;
				// A negative squadId selects the attacker tree and array; any other value selects
				// the defender ones.
				KDTree_rambo_battle_entities_Unit bvh = ((((int) (this.squadId) ) < 0)) ? State.instance.attackersBVH : State.instance.defendersBVH;
				Unit[] units = ((((int) (this.squadId) ) < 0)) ? State.instance.attackers : State.instance.defenders;
				// Cone points in order: the shooter, the aim vector turned one way by the half
				// angle, hitPos, and the aim vector turned the other way.
				haxe.root.Array cone = new haxe.root.Array(new object[]{sightVec, new Vec2((sightVec.x + (cosX - sinY)), (sightVec.y + (sinX + cosY))), hitPos, new Vec2((sightVec.x + (cosX + sinY)), (sightVec.y + (-(sinX) + cosY)))});
				if (((int) (this.squadId) ) >= 0) {
					State.instance.objBVH.queryExt(((int) (hitPos.x) ), ((int) (hitPos.y) ), damageDistSq, ((haxe.lang.Function) (new Shotgunner_makeShot_39__Fun(hitPos, damageDistSq, damage, cone)) ), ((haxe.lang.Function) (new Shotgunner_makeShot_48__Fun(cone)) ));
				}
				
				// The second callback tests a tree node's bounds against the cone and is passed to
				// queryExt with the per-unit callback.
				bvh.queryExt(((int) (hitPos.x) ), ((int) (hitPos.y) ), damageDistSq, ((haxe.lang.Function) (new Shotgunner_makeShot_53__Fun(units, damageDistSq, damage, cone)) ), ((haxe.lang.Function) (new Shotgunner_makeShot_61__Fun(cone)) ));
				base.makeShot();
			}
		}
		
		
		public override   void makeShotAtUnit() {
			unchecked {
				this.makeShot();
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				switch (hash) {
					case 1400943935:
					{
						return new haxe.lang.Closure(this, "makeShotAtUnit", hash);
					}
					
					
					case 1123076616:
					{
						return new haxe.lang.Closure(this, "makeShot", hash);
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#line default
			}
		}
		
	}
}
