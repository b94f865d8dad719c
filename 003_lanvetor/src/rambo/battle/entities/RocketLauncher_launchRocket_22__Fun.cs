using rambo.battle.entities;


namespace rambo.battle.entities {
	public class RocketLauncher_launchRocket_22__Fun : haxe.lang.Function {
		public    RocketLauncher_launchRocket_22__Fun(int hitPos_y, int hitPos_x, int damage, RocketLauncher _gthis) : base(0, 0) {
			unchecked {
				this.hitPos_y = hitPos_y;
				this.hitPos_x = hitPos_x;
				this.damage = damage;
				this._gthis = _gthis;
			}
		}
		
		
		public override   object __hx_invoke0_o() {
			unchecked {
				int damageRangeSq = ((MapObjectDef) (((MapObjectDef) (this._gthis._def) )) ).damageRangeSq;
				State.instance.attackersBVH.query(this.hitPos_x, this.hitPos_y, damageRangeSq, ((haxe.lang.Function) (new RocketLauncher_launchRocket_24__Fun(this.hitPos_y, this.hitPos_x, damageRangeSq, this.damage)) ));
				return default(object);
			}
		}
		
		
		public  int hitPos_y;
		
		public  int hitPos_x;
		
		public  int damage;
		
		public  RocketLauncher _gthis;
		
	}
}
