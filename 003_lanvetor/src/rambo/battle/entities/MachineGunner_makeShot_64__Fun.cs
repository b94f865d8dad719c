/*
 * Timeout action for a gunner's shot on arrival. It damages the unit recorded at firing time,
 * failing that the recorded building, and only when neither was found reports a miss at the
 * landing point divided by 8. Both targets were fixed when the shot was fired. At most one of them
 * is set, because the building search runs only when no unit was hit.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGunner_makeShot_64__Fun : global::haxe.lang.Function
	{
		public MachineGunner_makeShot_64__Fun(global::rambo.battle.entities.Unit[] unitHit, global::rambo.battle.entities.Building[] objHit, int hitPos_y, int hitPos_x, int damage, global::rambo.battle.entities.MachineGunner _gthis) : base(0, 0)
		{
			this.unitHit = unitHit;
			this.objHit = objHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o()
		{
			if (( this.unitHit[0] != default(global::rambo.battle.entities.Unit) )) 
			{
				this.unitHit[0].changeHealth(- (this.damage), default(object));
			}
			else if (( this.objHit[0] != default(global::rambo.battle.entities.Building) )) 
			{
				this.objHit[0].changeHealth(- (this.damage), default(object));
			}
			else if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				global::rambo.battle.State.instance.eventHandler.UnitMiss(this._gthis.id, new global::rambo.battle.Vec2f(( ((double) (this.hitPos_x) )/ ((double) (8) ) ), ( ((double) (this.hitPos_y) )/ ((double) (8) ) )));
			}
			
			return default(object);
		}
		
		
		public global::rambo.battle.entities.Unit[] unitHit;
		
		public global::rambo.battle.entities.Building[] objHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damage;
		
		public global::rambo.battle.entities.MachineGunner _gthis;
		
	}
}
