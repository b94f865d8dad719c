/*
 * Holds the battle definitions in six string-keyed maps and prepares them once for the simulation.
 * The maps start empty and are filled from outside, which can also happen by name through the
 * dynamic field setters. init then walks each map in a fixed order and calls each definition's own
 * init with this Defs. Every kind except maps also gets its id. The two constants bound battle
 * time in milliseconds: 240000 is four minutes and 40000 is forty seconds.
 */
namespace rambo.battle {
	/// <summary>
	/// Every definition a battle needs, by id: unit and hero types, skills and perks, maps, actions
	/// and map object types.
	/// </summary>
	public class Defs : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves all six maps null, so they must be assigned before init or any lookup.
		/// </summary>
		public Defs(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public Defs() {
			global::rambo.battle.Defs.__hx_ctor_rambo_battle_Defs(this);
		}
		
		
		/// <summary>
		/// All six maps start empty, and inited stays false until init runs.
		/// </summary>
		public static void __hx_ctor_rambo_battle_Defs(global::rambo.battle.Defs __hx_this) {
			__hx_this.objects = new global::haxe.ds.StringMap();
			__hx_this.actions = new global::haxe.ds.StringMap();
			__hx_this.maps = new global::haxe.ds.StringMap();
			__hx_this.skills = new global::haxe.ds.StringMap();
			__hx_this.heroes = new global::haxe.ds.StringMap();
			__hx_this.units = new global::haxe.ds.StringMap();
		}
		
		
		public global::haxe.ds.StringMap units;
		
		/// <summary>
		/// Hero entries are UnitDefs, like units, and are prepared the same way.
		/// </summary>
		public global::haxe.ds.StringMap heroes;
		
		/// <summary>
		/// Each entry is a SkillDef; init prepares its effects, not the skill itself.
		/// </summary>
		public global::haxe.ds.StringMap skills;
		
		public global::haxe.ds.StringMap maps;
		
		public global::haxe.ds.StringMap actions;
		
		public global::haxe.ds.StringMap objects;
		
		/// <summary>
		/// Set by the first init call and never cleared here, so a Defs is prepared only once.
		/// </summary>
		private bool inited;
		
		/// <summary>
		/// Longest battle, in ms from its start; State ends the battle as a defeat then.
		/// </summary>
		public static readonly int MAX_DURATION = 240000;
		
		/// <summary>
		/// Longest wait for the first action, in ms; the battle clock then starts by itself.
		/// </summary>
		public static readonly int MAX_START_DELAY = 40000;
		
		/// <summary>
		/// Prepares every definition for the simulation: scales them to simulation units and binds
		/// the constructors, before State.init. Each battle started on this object runs it (a replay
		/// watched again starts on the same Defs): only the first run scales them.
		/// </summary>
		public virtual void init() {
			if (this.inited) return;
			// Set before any definition is prepared: if one def's init throws, a later call still
			// returns early and the rest stay unprepared.
			this.inited = true;
			{
				// The order is maps, then actions, units, heroes, map objects and skill effects. A
				// definition whose init reads another kind finds that kind prepared only if it
				// comes earlier here. Within one map the ids come in the StringMap's own order.
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.maps);
				// Keys are walked through dynamic hasNext and next calls on the key iterator.
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.MapDef def = ((global::rambo.battle.MapDef) (this.maps.get(name)) );
					def.init(this);
				}
				
			}
						{
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.actions);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.ActionDef def = ((global::rambo.battle.ActionDef) (this.actions.get(name)) );
					// Actions, units, heroes and objects also receive their id; maps receive only
					// this Defs.
					def.init(name, this);
				}
				
			}
						{
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.units);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.UnitDef def = ((global::rambo.battle.UnitDef) (this.units.get(name)) );
					def.init(name, this);
				}
				
			}
						{
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.heroes);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.UnitDef def = ((global::rambo.battle.UnitDef) (this.heroes.get(name)) );
					def.init(name, this);
				}
				
			}
						{
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.objects);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.MapObjectDef def = ((global::rambo.battle.MapObjectDef) (this.objects.get(name)) );
					def.init(name, this);
				}
				
			}
						{
				object it = new global::haxe.ds._StringMap.StringMapKeyIterator(this.skills);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(it, "hasNext", 407283053, null))) {
					string name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(it, "next", 1224901875, null));
					global::rambo.battle.skills.SkillDef def = ((global::rambo.battle.skills.SkillDef) (this.skills.get(name)) );
					int i = 0;
					// A skill with no effects is left as it is.
					while (( i < def.effects.Length )) {
						def.effects[i++].init(name, this);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Replaces a whole map by name; inited has no case here and goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 652700015:
				{
					this.units = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 138740456:
				{
					this.heroes = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1554270658:
				{
					this.skills = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1213611607:
				{
					this.maps = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1731068925:
				{
					this.actions = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 38758612:
				{
					this.objects = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1169898256:
				{
					// Asking for init by name gives a closure bound to this object, which runs
					// init when it is called later.
					return new global::haxe.lang.Closure(this, "init", 1169898256);
				}
				
				
				case 652700015:
				{
					return this.units;
				}
				
				
				case 138740456:
				{
					return this.heroes;
				}
				
				
				case 1554270658:
				{
					return this.skills;
				}
				
				
				case 1213611607:
				{
					return this.maps;
				}
				
				
				case 1731068925:
				{
					return this.actions;
				}
				
				
				case 38758612:
				{
					return this.objects;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1169898256:
				{
					// A dynamic call: the arguments are ignored and the result is null.
					this.init();
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			// Lists the six maps only; inited and the constants are not reported.
			baseArr.push("objects");
			baseArr.push("actions");
			baseArr.push("maps");
			baseArr.push("skills");
			baseArr.push("heroes");
			baseArr.push("units");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
