using rambo.battle.entities;


namespace rambo.battle.entities {
	public class Obstacle : Freezable {
		public    Obstacle(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				{
				}
				
			}
		}
		
		
		public    Obstacle(MapObjectDef def, ObjectState state, int id) : base(haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				rambo.battle.entities.Obstacle.__hx_ctor_rambo_battle_entities_Obstacle(this, def, state, id);
			}
		}
		
		
		public static   void __hx_ctor_rambo_battle_entities_Obstacle(rambo.battle.entities.Obstacle __hx_this, MapObjectDef def, ObjectState state, int id) {
			unchecked {
				// The base constructor runs first, and occupyRect then uses the minX, minY, maxX
				// and maxY the object holds at that point.
				Freezable.__hx_ctor_rambo_battle_entities_Freezable(__hx_this, def, state, id);
				State.instance.occupancy.occupyRect(__hx_this.minX, __hx_this.minY, __hx_this.maxX, __hx_this.maxY);
			}
		}
		
		
	}
}
