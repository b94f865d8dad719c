using rambo.battle.entities;


namespace rambo.battle.entities {
	/// <summary>
	/// Blast that runs shotDelay after triggering. It uses the mine's position and reads
	/// damageRangeSq at that moment. ObjectDestroy is sent after the damage pass.
	/// </summary>
	public class Mine_trigger_54__Fun : haxe.lang.Function {
		public    Mine_trigger_54__Fun(Mine _gthis) : base(0, 0) {
			unchecked {
				this._gthis = _gthis;
			}
		}
		
		
		public override   object __hx_invoke0_o() {
			unchecked {
				#line 44 "mod_Battle.hx"
				rambo.battle.entities.Mine _gthis = this._gthis;
				int damageRangeSq = ((MapObjectDef) (((MapObjectDef) (_gthis._def) )) ).damageRangeSq;
				State.instance.attackersBVH.query(_gthis.posX, _gthis.posY, damageRangeSq, ((haxe.lang.Function) (new Mine_trigger_56__Fun(damageRangeSq, _gthis)) ));
				if (((State.instance.eventHandler != default(IEventHandler)))) {
					#line 60 "mod_Battle.hx"
					State.instance.eventHandler.ObjectDestroy(_gthis.id);
				}
				
				return default(object);
			}
		}
		
		
		public  Mine _gthis;
		
	}
}
