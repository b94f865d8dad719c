/*
 * Timeout action that lands a machine-gun shot. If a unit was recorded at firing time, it loses
 * the stored damage; otherwise the event handler is told of a miss at the landing point, divided
 * by 8 into event units. No new search is made on arrival, so the unit is the one chosen when the
 * shot was fired.
 */
using global::System;
using haxe.root;


namespace rambo.battle.entities
{
	public class MachineGun_makeShot_41__Fun : global::haxe.lang.Function
	{
		public MachineGun_makeShot_41__Fun(global::rambo.battle.entities.Unit[] unitHit, int hitPos_y, int hitPos_x, int damage, global::rambo.battle.entities.MachineGun _gthis) : base(0, 0)
		{
			this.unitHit = unitHit;
			this.hitPos_y = hitPos_y;
			this.hitPos_x = hitPos_x;
			this.damage = damage;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke0_o()
		{
			if (( this.unitHit[0] != default(global::rambo.battle.entities.Unit) )) 
			{
				// damage was read from stats when firing, so stat changes during the flight do not
				// alter this shot.
				this.unitHit[0].changeHealth(- (this.damage), default(object));
			}
			else if (( global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler) )) 
			{
				global::rambo.battle.State.instance.eventHandler.ObjectMiss(this._gthis.id, new global::rambo.battle.Vec2f(( ((double) (this.hitPos_x) )/ ((double) (8) ) ), ( ((double) (this.hitPos_y) )/ ((double) (8) ) )));
			}
			
			return default(object);
		}
		
		
		public global::rambo.battle.entities.Unit[] unitHit;
		
		public int hitPos_y;
		
		public int hitPos_x;
		
		public int damage;
		
		public global::rambo.battle.entities.MachineGun _gthis;
		
	}
}
