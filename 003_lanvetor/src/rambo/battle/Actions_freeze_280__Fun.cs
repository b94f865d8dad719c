/*
 * Runs a freeze action in two phases through one callback that State calls again as a timeout. The
 * first call collects living defenders by distance to their position and freezable map objects by
 * distance to their footprint. It freezes them all and schedules itself. The second call thaws
 * that same list. Attackers are never affected.
 */
namespace rambo.battle {
	public class Actions_freeze_280__Fun : global::haxe.lang.Function {
		
		public Actions_freeze_280__Fun(int posY, int posX, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) : base(0, 0) {
			this.posY = posY;
			this.posX = posX;
			this.def = def;
			this.abilStats = abilStats;
			this.affected = null;
		}
		
		
		public int posY;
		
		public int posX;
		
		public global::rambo.battle.ActionDef def;
		
		public global::rambo.battle.AbilStats abilStats;
		
		/// <summary>
		/// A mixed list of Units and Freezables; it stays null until the first run, which also
		/// tells the two phases apart.
		/// </summary>
		public global::haxe.root.Array affected;
		
		/// <summary>
		/// First run: freezes the living defenders and the freezable map objects within range and comes
		/// back after the duration. Second run: thaws the same ones.
		/// </summary>
		public override object __hx_invoke0_o() {
			global::rambo.battle.State state = global::rambo.battle.State.instance;
			if (( this.affected == null )) {
				this.affected = new global::haxe.root.Array();
				int rangeSq = ( this.def.rangeUnits * this.def.rangeUnits );
				int i = 0;
				while (( i < state.defendersCount )) {
					global::rambo.battle.entities.Unit u = state.defenders[i++];
					int dx = ( u.posX - this.posX );
					int dy = ( u.posY - this.posY );
					if (( ( u.health > 0 ) && ( ( ( dx * dx ) + ( dy * dy ) ) <= rangeSq ) )) {
						this.affected.push(u);
					}
					
				}
								// Objects that are not Freezable, or whose freezable() is false at
								// this moment, are left out.
								int j = 0;
				while (( j < state.objects.Length )) {
					global::rambo.battle.entities.Freezable f = ( ((object) (state.objects[j++]) ) as global::rambo.battle.entities.Freezable );
					if (( ( f == null ) || !(f.freezable()) )) {
						continue;
					}
					
					// On each axis, the gap from the point to the nearest edge of the footprint, 0
					// when the point lies between the edges: with extMinX 5 and extMaxX 8, posX 2
					// gives 3, posX 10 gives 2 and posX 6 gives 0.
					int fx = ( (this.posX < f.extMinX) ) ? (( f.extMinX - this.posX )) : (( (this.posX > f.extMaxX) ) ? (( this.posX - f.extMaxX )) : (0));
					int fy = ( (this.posY < f.extMinY) ) ? (( f.extMinY - this.posY )) : (( (this.posY > f.extMaxY) ) ? (( this.posY - f.extMaxY )) : (0));
					if (( ( ( fx * fx ) + ( fy * fy ) ) <= rangeSq )) {
						this.affected.push(f);
					}
					
				}
				
				int a = 0;
				while (( a < this.affected.length )) {
					object o = this.affected.__get(a++);
					// Every Unit in the list came from the defenders pass; anything else came from
					// the object pass and is a Freezable.
					if (( o is global::rambo.battle.entities.Unit )) {
						((global::rambo.battle.entities.Unit) (o) ).freeze(true);
					}
					else {
						((global::rambo.battle.entities.Freezable) (o) ).freeze(true);
					}
					
				}
				
				state.addTimeout(( state.time + this.abilStats.duration ), this);
			}
			else {
				int b = 0;
				while (( b < this.affected.length )) {
					object o = this.affected.__get(b++);
					// The thaw does not recheck freezable() or health, so everything frozen in the
					// first run is unfrozen.
					if (( o is global::rambo.battle.entities.Unit )) {
						((global::rambo.battle.entities.Unit) (o) ).freeze(false);
					}
					else {
						((global::rambo.battle.entities.Freezable) (o) ).freeze(false);
					}
					
				}
				
			}
			
			return null;
		}
		
	}
}
