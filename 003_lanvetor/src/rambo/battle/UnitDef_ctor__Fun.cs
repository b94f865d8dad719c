/*
 * Builds battle units of a chosen entity class from one shared argument list. createMap makes one
 * function object per known type name and keys it by that name. Calling one of these objects
 * unpacks seven dynamic arguments and constructs the matching entity. Callers therefore pick a
 * class by looking up a string instead of branching themselves, and adding a unit kind needs both
 * a name in createMap and a case in the switch.
 */
namespace rambo.battle {
	/// <summary>
	/// The constructor of one unit battle type, as UnitDef.ctor holds it. Called with (def, level,
	/// posX, posY, squadId, id, levelDef).
	/// </summary>
	public class UnitDef_ctor__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// The 7 agrees with the seven positions, 0 to 6, that __hx_invokeDynamic reads from
		/// dynargs.
		/// </summary>
		public UnitDef_ctor__Fun(string type) : base(7, 0) {
			this.type = type;
		}
		
		
		/// <summary>
		/// Selects the entity class in __hx_invokeDynamic. Any value without its own case, "Unit"
		/// included, builds a plain Unit.
		/// </summary>
		public string type;
		
		public static global::haxe.ds.StringMap createMap() {
			global::haxe.ds.StringMap map = new global::haxe.ds.StringMap();
			// "Unit" is listed so the map also holds an entry for the base class; that entry
			// reaches the switch's default.
			global::haxe.root.Array types = new global::haxe.root.Array(new object[]{"Unit", "MachineGunner", "Medic", "Tank", "FlameThrower", "Shotgunner"});
			int i = 0;
			while (( i < types.length )) {
				// Post-increment reads index i and then advances, so all six names are visited
				// once, from 0 through 5.
				string t = global::haxe.lang.Runtime.toString(types.__get(i++));
				map.@set(t, new global::rambo.battle.UnitDef_ctor__Fun(t));
			}
			
			return map;
		}
		
		
		public override object __hx_invokeDynamic(global::haxe.root.Array dynargs) {
			global::rambo.battle.UnitDef def = ((global::rambo.battle.UnitDef) (dynargs.__get(0)) );
			int level = global::haxe.lang.Runtime.toInt(dynargs.__get(1));
			int posX = global::haxe.lang.Runtime.toInt(dynargs.__get(2));
			int posY = global::haxe.lang.Runtime.toInt(dynargs.__get(3));
			int squadId = global::haxe.lang.Runtime.toInt(dynargs.__get(4));
			int id = global::haxe.lang.Runtime.toInt(dynargs.__get(5));
			global::rambo.battle.UnitLevelDef levelDef = ((global::rambo.battle.UnitLevelDef) (dynargs.__get(6)) );
			switch (this.type) {
				case "MachineGunner":
				{
					return new global::rambo.battle.entities.MachineGunner(def, level, posX, posY, squadId, id, levelDef);
				}
				
				
				case "Medic":
				{
					return new global::rambo.battle.entities.Medic(def, level, posX, posY, squadId, id, levelDef);
				}
				
				
				case "Tank":
				{
					return new global::rambo.battle.entities.Tank(def, level, posX, posY, squadId, id, levelDef);
				}
				
				
				case "FlameThrower":
				{
					return new global::rambo.battle.entities.FlameThrower(def, level, posX, posY, squadId, id, levelDef);
				}
				
				
				case "Shotgunner":
				{
					return new global::rambo.battle.entities.Shotgunner(def, level, posX, posY, squadId, id, levelDef);
				}
				
				
				default:
				{
					return new global::rambo.battle.entities.Unit(def, level, posX, posY, squadId, id, levelDef);
				}
				
			}
			
		}
		
	}
}
