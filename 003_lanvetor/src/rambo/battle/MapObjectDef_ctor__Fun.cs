/*
 * Builds and holds the per-type constructor functions that MapObjectDef.init binds. createMap
 * makes one function object for each supported type name and stores it under that name. When
 * called with three arguments, the function switches on its stored type and builds the matching
 * entity from the def, state and id. Names with no case of their own in the switch, Building among
 * them, fall to the default and give a Building.
 */
namespace rambo.battle {
	/// <summary>
	/// The constructor of one map object battle type, as MapObjectDef.ctor holds it. Called with
	/// (def, state, id).
	/// </summary>
	public class MapObjectDef_ctor__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// Declares a function of three arguments and keeps the type it builds; that string is
		/// compared on every call.
		/// </summary>
		public MapObjectDef_ctor__Fun(string type) : base(3, 0) {
			this.type = type;
		}
		
		
		public string type;
		
		public static global::haxe.ds.StringMap createMap() {
			global::haxe.ds.StringMap map = new global::haxe.ds.StringMap();
			// This list decides which type names MapObjectDef.init accepts: a name added to the
			// switch below but not here is rejected at init.
			global::haxe.root.Array types = new global::haxe.root.Array(new object[]{"Obstacle", "Building", "Outpost", "HQ", "Turret", "MachineGun", "LaserGun", "TeslaGun", "Mortar", "RocketLauncher", "AcidGun", "FlameGun", "Mine"});
			int i = 0;
			while (( i < types.length )) {
				string t = global::haxe.lang.Runtime.toString(types.__get(i++));
				// A repeated name would replace the earlier function stored under that key.
				map.@set(t, new global::rambo.battle.MapObjectDef_ctor__Fun(t));
			}
			
			return map;
		}
		
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			// The id arrives unboxed in the float slot when the dynamic slot holds
			// Runtime.undefined; otherwise it arrives boxed in the dynamic slot.
			int id = ( (__fn_dyn3 == global::haxe.lang.Runtime.undefined) ) ? (((int) (__fn_float3) )) : (global::haxe.lang.Runtime.toInt(__fn_dyn3));
			global::rambo.battle.ObjectState state = ((global::rambo.battle.ObjectState) (__fn_dyn2) );
			// def and state are cast without checks, so arguments of other types throw
			// InvalidCastException.
			global::rambo.battle.MapObjectDef def = ((global::rambo.battle.MapObjectDef) (__fn_dyn1) );
			switch (this.type) {
				case "Obstacle":
				{
					return new global::rambo.battle.entities.Obstacle(def, state, id);
				}
				
				
				case "Outpost":
				{
					return new global::rambo.battle.entities.Outpost(def, state, id);
				}
				
				
				case "HQ":
				{
					return new global::rambo.battle.entities.HQ(def, state, id);
				}
				
				
				case "Turret":
				{
					return new global::rambo.battle.entities.Turret(def, state, id);
				}
				
				
				case "MachineGun":
				{
					return new global::rambo.battle.entities.MachineGun(def, state, id);
				}
				
				
				case "LaserGun":
				{
					return new global::rambo.battle.entities.LaserGun(def, state, id);
				}
				
				
				case "TeslaGun":
				{
					return new global::rambo.battle.entities.TeslaGun(def, state, id);
				}
				
				
				case "Mortar":
				{
					return new global::rambo.battle.entities.Mortar(def, state, id);
				}
				
				
				case "RocketLauncher":
				{
					return new global::rambo.battle.entities.RocketLauncher(def, state, id);
				}
				
				
				case "AcidGun":
				{
					return new global::rambo.battle.entities.AcidGun(def, state, id);
				}
				
				
				case "FlameGun":
				{
					return new global::rambo.battle.entities.FlameGun(def, state, id);
				}
				
				
				case "Mine":
				{
					return new global::rambo.battle.entities.Mine(def, state, id);
				}
				
				
				// Building has no case of its own and lands here, as does any other unmatched
				// type.
				default:
				{
					return new global::rambo.battle.entities.Building(def, state, id);
				}
				
			}
			
		}
		
	}
}
