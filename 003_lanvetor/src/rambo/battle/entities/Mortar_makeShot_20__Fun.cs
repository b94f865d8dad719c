using rambo.battle.entities;


namespace rambo.battle.entities {
	/// <summary>
	/// Impact event queued by Mortar.makeShot. It keeps the hit point and damage from firing and
	/// reads damageRangeSq from the mortar when it runs.
	/// </summary>
	public class Mortar_makeShot_20__Fun : haxe.lang.Function {
		public    Mortar_makeShot_20__Fun(int hitPos_y, int hitPos_x, int damage, Mortar _gthis) : base(0, 0) {
			unchecked {
				#line 88 "mod_Battle.hx"
				this.hitPos_y = hitPos_y;
				#line 88 "mod_Battle.hx"
				this.hitPos_x = hitPos_x;
				#line 88 "mod_Battle.hx"
				this.damage = damage;
				#line 88 "mod_Battle.hx"
				this._gthis = _gthis;
			}
		}
		
		
		public override   object __hx_invoke0_o() {
			unchecked {
				#line 89 "mod_Battle.hx"
				int damageRangeSq = ((MapObjectDef) (((MapObjectDef) (this._gthis._def) )) ).damageRangeSq;
				#line 90 "mod_Battle.hx"
				State.instance.attackersBVH.query(this.hitPos_x, this.hitPos_y, damageRangeSq, ((haxe.lang.Function) (new Mortar_makeShot_22__Fun(this.hitPos_y, this.hitPos_x, damageRangeSq, this.damage)) ));
				return default(object);
			}
		}
		
		
		public  int hitPos_y;
		
		public  int hitPos_x;
		
		public  int damage;
		
		public  Mortar _gthis;
		
	}
}
