/*
 * Runs a fixed-step battle simulation and keeps its shared state in one static instance. init
 * builds that state from definitions and an initial description. It folds hero skills, perks and
 * action levels into attacker modifiers, then creates squads, map objects and defender heroes, and
 * finally initializes the objects and records a damage baseline. The caller then calls update with
 * a target time. Each 100-unit step updates attackers, defenders and objects, checks the battle
 * clock and fires due callbacks from an unordered timeout list. Actions enter through execute,
 * endBattle and winBattle schedule the end as a timeout, and done clears the instance so init can
 * run again.
 */
using System;
using rambo.battle;

namespace rambo.battle {
	public class State : global::haxe.lang.HxObject {
		/// <summary>
		/// Assigned at the start of construction, so skill effects and the constructor itself can
		/// read State.instance while the state is still being built. Cleared by done, and by init
		/// when construction throws.
		/// </summary>
		public static global::rambo.battle.State instance;
		public global::rambo.battle.IEventHandler eventHandler;
		public global::rambo.battle.Defs defs;
		public string mapId;
		/// <summary>
		/// Simulation clock. update only moves it forward in steps of 100, so it stays a multiple
		/// of 100.
		/// </summary>
		public int time;
		/// <summary>
		/// Point from which the battle countdown runs, or -1 while the countdown has not started.
		/// It is set either by the first executed action or by update once till reaches 40000.
		/// </summary>
		public int start;
		/// <summary>
		/// State of the linear congruential generator shared by random, randomNormalCircle and
		/// randomUniformCircle. Every call advances it, so adding or reordering calls changes every
		/// later random value.
		/// </summary>
		public int seed;
		/// <summary>
		/// Action name to AbilStats, holding the fully combined level values after construction.
		/// Always contains "retreat".
		/// </summary>
		public global::haxe.ds.StringMap actions;
		public global::haxe.root.Array squads;
		/// <summary>
		/// Maps each squad's id from the description to its index in squads.
		/// </summary>
		public global::haxe.ds.IntMap squadIds;
		/// <summary>
		/// Counts calls to removeSquad. When it equals the number of squads, the battle ends as a
		/// loss.
		/// </summary>
		public int squadsDone;
		public global::rambo.battle.OccupancyMap occupancy;
		public global::rambo.battle.entities.MapObject[] objects;
		public global::rambo.battle.BVH_rambo_battle_entities_MapObject objBVH;
		/// <summary>
		/// Next id handed to a created unit. Defender heroes take ids from here in description
		/// order.
		/// </summary>
		public int nextUnitId;
		/// <summary>
		/// Only the first attackersCount entries of attackers are live. Slots past it may still
		/// hold stale references left by compaction in updateUnits.
		/// </summary>
		public int attackersCount;
		public global::rambo.battle.entities.Unit[] attackers;
		public global::rambo.battle.KDTree_rambo_battle_entities_Unit attackersBVH;
		public int defendersCount;
		public global::rambo.battle.entities.Unit[] defenders;
		public global::rambo.battle.KDTree_rambo_battle_entities_Unit defendersBVH;
		/// <summary>
		/// Unit id of each defender hero mapped to the heroId from its description.
		/// </summary>
		public global::haxe.ds.IntMap defenderHeroIds;
		public global::haxe.ds.IntMap deadDefenderHeroes;
		public int energyGainBonus;
		public int timeoutCount;
		/// <summary>
		/// Unordered pending callbacks. Only the first timeoutCount entries are valid, and removal
		/// swaps the last entry into the freed slot.
		/// </summary>
		public global::rambo.battle.TimeoutEvent[] timeout;
		public int nextTimeoutId;
		/// <summary>
		/// Index updateTimers is currently examining, or -1 outside it. clearTimeout and endBattle
		/// read it so that removing an entry mid-scan does not skip or repeat entries.
		/// </summary>
		public int curTimeout;
		public bool stopInitialTimer;
		public int nextFxId;
		public string defenceFlagIcon;
		public string attackFlagIcon;
		/// <summary>
		/// Stored scaled by 100. getEnergy divides by 100, while isEnoughEnergy and addEnergy work
		/// on the scaled value.
		/// </summary>
		protected int energy;
		public global::rambo.battle.entities.Building hq;
		/// <summary>
		/// Derived once at the end of construction from hq health and the building count.
		/// </summary>
		public int perBuildingDamage;
		public bool retreat;
		/// <summary>
		/// Id of the pending end-of-battle timeout, or -1 when none is scheduled.
		/// </summary>
		public int endTimeout;
		/// <summary>
		/// Outcome passed to the most recent endBattle. It lets a later victory replace a pending
		/// loss but not the reverse.
		/// </summary>
		public bool endResult;
		/// <summary>
		/// Null until the battle has a result. update stops stepping as soon as it is non-null, and
		/// endBattle refuses to run once it is set.
		/// </summary>
		public global::rambo.battle.ProcessResult result;
		/// <summary>
		/// Building damage already present at start, subtracted in endBattle so only damage dealt
		/// during the battle is reported.
		/// </summary>
		public int initialDamageDone;

		/// <summary>
		/// Leaves every field at its default and skips all setup, including the assignment to
		/// instance.
		/// </summary>
		public    State(global::haxe.lang.EmptyObject empty) {
		}
		/// <summary>
		/// Delegates to the static constructor body. Prefer init, which also guards against a
		/// second live instance and resets instance when construction fails.
		/// </summary>
		public    State(global::rambo.battle.Defs defs, global::rambo.battle.InitState desc, global::rambo.battle.IEventHandler handler) {
			global::rambo.battle.State.__hx_ctor_rambo_battle_State(this, defs, desc, handler);
		}
		
		public static readonly int VERSION = 32;
		
		/// <summary>
		/// Construction runs in a fixed order. Attacker modifiers are built and finished first
		/// because Squad takes them, and defender hero skills and perks are applied before objects
		/// are initialized. Damage is measured last, after init.
		/// </summary>
		public static   void __hx_ctor_rambo_battle_State(global::rambo.battle.State __hx_this, global::rambo.battle.Defs defs, global::rambo.battle.InitState desc, global::rambo.battle.IEventHandler handler) {
			__hx_this.result = null;
			__hx_this.endResult = false;
			__hx_this.endTimeout = -1;
			__hx_this.retreat = false;
			__hx_this.nextFxId = 0;
			__hx_this.stopInitialTimer = false;
			__hx_this.timeoutCount = 0;
			__hx_this.start = -1;
			// Must happen before any effect is applied: the ability loop below reads
			// State.instance.defs, and effect methods run while this constructor is still going.
			global::rambo.battle.State.instance = __hx_this;
			__hx_this.eventHandler = handler;
			__hx_this.defs = defs;
			__hx_this.mapId = desc.mapId;
			__hx_this.time = 0;
			__hx_this.seed = desc.seed;
			__hx_this.attackFlagIcon = desc.attackFlagIcon;
			__hx_this.defenceFlagIcon = desc.defenceFlagIcon;
			global::rambo.battle.AttackerMods mods = new global::rambo.battle.AttackerMods();
			mods.squads = new global::rambo.battle.SquadStats[desc.squads.length];
			mods.abils = new global::haxe.ds.StringMap();
			{
				int index = 0;
				int count = desc.squads.length;
				while (( index < count )) {
					int i = index++;
					global::rambo.battle.SquadState s = ((global::rambo.battle.SquadState) (desc.squads.__get(i)) );
					mods.squads[i] = new global::rambo.battle.SquadStats();
					// A hero gets stats only when it is present and has positive health. A dead
					// hero is skipped here and in the skill loop below.
					if ((( (s.hero != null) ) && ( (s.hero.health > 0)) )) {
						mods.squads[i].hero = new global::rambo.battle.UnitStats(((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (defs.heroes)) ).get(s.hero.def)) ));
					}
					
					// string.Equals with null is true only when s.def is null, so a squad gets
					// unit stats exactly when it names a unit def.
					if (!(string.Equals(s.def, ((string) (null) )))) {
						mods.squads[i].unit = new global::rambo.battle.UnitStats(((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (defs.units)) ).get(s.def)) ));
					}
					
				}
				
			}
			{
				// Seeds one AbilStats per action from the description's level value. Negative
				// levels are skipped, so those actions are left out of mods.abils.
				object actionIt = new global::haxe.ds._StringMap.StringMapKeyIterator(((global::haxe.ds.StringMap) ((object) (desc.actions)) ));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(actionIt, "hasNext", 407283053, ((global::haxe.root.Array) (null) )))) {
					string pname1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(actionIt, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					object p = ((global::haxe.ds.StringMap) ((object) (desc.actions)) ).get(pname1);
					if ((global::haxe.lang.Runtime.compare(p, ((object) (0) )) < 0)) {
						continue;
					}
					
					mods.abils.set(pname1, new global::rambo.battle.AbilStats(global::haxe.lang.Runtime.toInt(p)));
				}
				
			}
			{
				int index = 0;
				int count = desc.squads.length;
				while (( index < count )) {
					int i1 = index++;
					global::rambo.battle.SquadState s1 = ((global::rambo.battle.SquadState) (desc.squads.__get(i1)) );
					// Only living heroes that have a skill apply it. Effect k is applied with
					// powers[k], so powers must have at least as many entries as the skill has
					// effects.
					if ((((s1.hero == null) || ( s1.hero.health <= 0 )) || ( s1.hero.skill == null ))) {
						continue;
					}
					
					global::rambo.battle.skills.SkillDef def1 = ((global::rambo.battle.skills.SkillDef) (((global::haxe.ds.StringMap) ((object) (defs.skills)) ).get(s1.hero.skill.def)) );
					{
						int j = 0;
						int effectCount = def1.effects.Length;
						while (( j < effectCount )) {
							int k = j++;
							def1.effects[k].applyAttacker(i1, global::haxe.lang.Runtime.toInt(s1.hero.skill.powers.__get(k)), mods);
						}
						
					}
				}
				
			}
			{
				// Attacker perks go through the same effect code as hero skills, with -1 passed in
				// place of a squad index. Each perk name must be a key in defs.skills.
				object perkIt = new global::haxe.ds._StringMap.StringMapKeyIterator(((global::haxe.ds.StringMap) ((object) (desc.attackerPerks)) ));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(perkIt, "hasNext", 407283053, ((global::haxe.root.Array) (null) )))) {
					string perkName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(perkIt, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					object perk = ((global::haxe.ds.StringMap) ((object) (desc.attackerPerks)) ).get(perkName);
					{
						int effectIndex = 0;
						global::rambo.battle.skills.SkillEffectDef[] effects = ((global::rambo.battle.skills.SkillDef) (((global::haxe.ds.StringMap) ((object) (defs.skills)) ).get(perkName)) ).effects;
						while (( effectIndex < effects.Length )) {
							global::rambo.battle.skills.SkillEffectDef e = effects[effectIndex];
							++effectIndex;
							e.applyAttacker(-1, global::haxe.lang.Runtime.toInt(perk), mods);
						}
						
					}
				}
				
			}
			{
				// Runs after every skill and perk has adjusted the stats. initUnit runs before
				// initHero so the hero receives its squad's finished unit stats. Hero health and
				// damage are scaled by 100 here, as for defender heroes below.
				int index = 0;
				int count = desc.squads.length;
				while (( index < count )) {
					int i2 = index++;
					global::rambo.battle.SquadState desc1 = ((global::rambo.battle.SquadState) (desc.squads.__get(i2)) );
					global::rambo.battle.SquadStats sm = mods.squads[i2];
					if (( (sm.unit != null) )) {
						sm.unit.initUnit(desc1.level);
					}
					
					if (( (sm.hero != null) )) {
						// desc1.hero is non-null here because sm.hero was only created for a
						// present hero in the first loop.
						sm.hero.initHero(desc1.hero.health * 100, desc1.hero.damage * 100, sm.unit);
					}
					
				}
				
			}
			{
				// Combines each action's level definition with the bonuses effects accumulated in
				// abil, treating those bonuses as percentages. Example: lv.damage 200 with
				// abil.damage 25 gives 200 + 200*25/100 = 250. lv.cooldown 10000 with
				// abil.cooldown 20 gives 10000 - 2000 = 8000. count is added directly.
				object abilIt = new global::haxe.ds._StringMap.StringMapKeyIterator(mods.abils);
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(abilIt, "hasNext", 407283053, ((global::haxe.root.Array) (null) )))) {
					string n = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(abilIt, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					// The level is read back from desc.actions rather than from abil, because the
					// abil fields are overwritten with combined values below.
					object p1 = ((global::haxe.ds.StringMap) ((object) (desc.actions)) ).get(n);
					if ((global::haxe.lang.Runtime.compare(p1, ((object) (0) )) < 0)) {
						continue;
					}
					
					global::rambo.battle.AbilStats abil = ((global::rambo.battle.AbilStats) (mods.abils.get(n)) );
					global::rambo.battle.ActionDef def2 = ((global::rambo.battle.ActionDef) (((global::haxe.ds.StringMap) ((object) (global::rambo.battle.State.instance.defs.actions)) ).get(n)) );
					// An action without levels keeps the raw accumulated values in abil.
					if ((def2.levels != null)) {
						global::rambo.battle.ActionLevelDef lv = ((global::rambo.battle.ActionLevelDef) (((global::haxe.ds.IntMap) ((object) (def2.levels)) ).get(global::haxe.lang.Runtime.toInt(p1))) );
						abil.damage = (lv.damage + (((lv.damage * abil.damage)) / 100));
						abil.duration = (lv.duration + (((lv.duration * abil.duration)) / 100));
						abil.cooldown = (lv.cooldown - (((lv.cooldown * abil.cooldown)) / 100));
						abil.cooldownInc = (lv.cooldownInc + (((lv.cooldownInc * abil.cooldownInc)) / 100));
						abil.count = (lv.count + abil.count);
					}
					
				}
				
			}
			__hx_this.actions = mods.abils;
			// Added after the combine loop with level 0, replacing any earlier "retreat" entry, so
			// getActionCooldown("retreat", ...) never throws for an unknown name.
			__hx_this.actions.set("retreat", new global::rambo.battle.AbilStats(0));
			__hx_this.squadIds = new global::haxe.ds.IntMap();
			__hx_this.squads = new global::haxe.root.Array();
			{
				int index = 0;
				int count = desc.squads.length;
				while (( index < count )) {
					int i3 = index++;
					__hx_this.squadIds.set(((global::rambo.battle.SquadState) (desc.squads.__get(i3)) ).id, ((object) (i3) ));
					// Each Squad receives its index, its description and the finished SquadStats
					// from mods.
					__hx_this.squads.__set(i3, new global::rambo.battle.Squad(i3, ((global::rambo.battle.SquadState) (desc.squads.__get(i3)) ), mods.squads[i3]));
				}
				
			}
			__hx_this.squadsDone = 0;
			__hx_this.occupancy = new global::rambo.battle.OccupancyMap(((global::rambo.battle.MapDef) (((global::haxe.ds.StringMap) ((object) (defs.maps)) ).get(__hx_this.mapId)) ));
			__hx_this.objects = new global::rambo.battle.entities.MapObject[desc.objects.length];
			{
				int index = 0;
				int count = desc.objects.length;
				while (( index < count )) {
					int o = index++;
					global::rambo.battle.ObjectState desc2 = ((global::rambo.battle.ObjectState) (desc.objects.__get(o)) );
					global::rambo.battle.MapObjectDef def3 = ((global::rambo.battle.MapObjectDef) (((global::haxe.ds.StringMap) ((object) (defs.objects)) ).get(desc2.def)) );
					// An unknown object def aborts construction. init then clears instance and
					// rethrows.
					if ((def3 == null)) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("invalid object def \'", desc2.def), "\'"));
					}
					
					// The def's ctor builds the object from its def, its description and its index
					// in objects, so object indices match description order.
					__hx_this.objects[o] = ((global::rambo.battle.entities.MapObject) (def3.ctor.__hx_invoke3_o(0.0, def3, 0.0, desc2, ((double) (o) ), global::haxe.lang.Runtime.undefined)) );
				}
				
			}
			__hx_this.objBVH = new global::rambo.battle.BVH_rambo_battle_entities_MapObject(((object) (null) ));
			// The object BVH is built once here. Nothing in this class rebuilds it later.
			__hx_this.objBVH.build(__hx_this.objects);
			__hx_this.nextUnitId = 0;
			__hx_this.attackersCount = 0;
			// Initial capacities for units and timeouts. Each array is doubled by doubleVector
			// when full.
			__hx_this.attackers = new global::rambo.battle.entities.Unit[256];
			__hx_this.attackersBVH = new global::rambo.battle.KDTree_rambo_battle_entities_Unit(((object) (null) ));
			__hx_this.defendersCount = 0;
			__hx_this.defenders = new global::rambo.battle.entities.Unit[32];
			__hx_this.defendersBVH = new global::rambo.battle.KDTree_rambo_battle_entities_Unit(((object) (null) ));
			__hx_this.timeout = new global::rambo.battle.TimeoutEvent[128];
			__hx_this.nextTimeoutId = 0;
			__hx_this.curTimeout = -1;
			__hx_this.energy = desc.energy;
			__hx_this.energyGainBonus = mods.energyGainBonus;
			__hx_this.defenderHeroIds = new global::haxe.ds.IntMap();
			{
				int index = 0;
				int count = desc.heroes.length;
				while (( index < count )) {
					global::rambo.battle.HeroState desc3 = ((global::rambo.battle.HeroState) (desc.heroes.__get(index++)) );
					global::rambo.battle.UnitDef def4 = ((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) ((object) (defs.heroes)) ).get(desc3.def)) );
					global::rambo.battle.UnitLevelDef levelDef = new global::rambo.battle.UnitLevelDef();
					levelDef.health = desc3.health * 100;
					levelDef.damage = desc3.damage * 100;
					// Description coordinates are multiplied by 8 and offset by 4, half of that
					// step. For example, x = 3 gives posX 28. Health and damage are scaled by 100
					// to match attacker heroes.
					global::rambo.battle.entities.Unit hero = ((global::rambo.battle.entities.Unit) (def4.ctor.__hx_invokeDynamic(new global::haxe.root.Array(new object[]{def4, desc3.level, desc3.x * 8 + 4, desc3.y * 8 + 4, -1, __hx_this.nextUnitId, levelDef}))) );
					// Recorded under the id the hero was created with, before nextUnitId moves on.
					__hx_this.defenderHeroIds.set(__hx_this.nextUnitId, desc3.heroId);
					if ((__hx_this.defendersCount >= __hx_this.defenders.Length)) {
						__hx_this.defenders = global::rambo.battle.State.doubleVector_rambo_battle_entities_Unit(__hx_this.defenders);
					}
					
					__hx_this.defenders[__hx_this.defendersCount++] = hero;
					__hx_this.nextUnitId++;
					if ((desc3.skill != null)) {
						global::rambo.battle.skills.SkillDef def5 = ((global::rambo.battle.skills.SkillDef) (((global::haxe.ds.StringMap) ((object) (defs.skills)) ).get(desc3.skill.def)) );
						{
							int j = 0;
							int effectCount = def5.effects.Length;
							while (( j < effectCount )) {
								int i4 = j++;
								global::rambo.battle.skills.SkillEffectDef e1 = def5.effects[i4];
								int power = global::haxe.lang.Runtime.toInt(desc3.skill.powers.__get(i4));
								// Each effect gets its own power from the skill's powers array. It
								// is applied both at the hero's position and to the hero unit
								// itself.
								e1.applyDefender(hero.posX, hero.posY, power);
								e1.applySelf(hero, power);
							}
							
						}
					}
					
				}
				
			}
			{
				object perkIt = new global::haxe.ds._StringMap.StringMapKeyIterator(((global::haxe.ds.StringMap) ((object) (desc.defenderPerks)) ));
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(perkIt, "hasNext", 407283053, ((global::haxe.root.Array) (null) )))) {
					string perkName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.callField(perkIt, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					object perk = ((global::haxe.ds.StringMap) ((object) (desc.defenderPerks)) ).get(perkName);
					{
						int effectIndex = 0;
						global::rambo.battle.skills.SkillEffectDef[] effects = ((global::rambo.battle.skills.SkillDef) (((global::haxe.ds.StringMap) ((object) (defs.skills)) ).get(perkName)) ).effects;
						while (( effectIndex < effects.Length )) {
							global::rambo.battle.skills.SkillEffectDef e = effects[effectIndex];
							++effectIndex;
							// Defender perks have no position and are applied at (0, 0).
							e.applyDefender(0, 0, global::haxe.lang.Runtime.toInt(perk));
						}
						
					}
				}
				
			}
			// Starts at -1, so after the loop it holds the number of buildings minus one.
			int hqI = -1;
			{
				int index = 0;
				global::rambo.battle.entities.MapObject[] objs = __hx_this.objects;
				while (( index < objs.Length )) {
					global::rambo.battle.entities.MapObject d = objs[index];
					++index;
					if (( ((object) (d) ) is global::rambo.battle.entities.Building )) {
						hqI++;
					}
					
					// Objects are initialized only after every defender skill and perk has been
					// applied, so init sees their effects.
					d.init();
				}
				
			}
			// Caps the damage per building at the smaller of 70% of hq health split over hqI
			// buildings and 20% of hq health. Example: hq health 1000 with 5 buildings gives hqI
			// 4, min(1000*70/400, 200) = min(175, 200) = 175. With one building hqI is 0, the
			// double division yields infinity, and the 20% term (200) wins.
			__hx_this.perBuildingDamage = ((int) (global::System.Math.Min(( __hx_this.hq.stats.health * ( 70.0 / ((double) (100 * hqI) ) ) ), ( __hx_this.hq.stats.health * 0.2 ))) );
			// Taken after init so any damage buildings start with is excluded from the final
			// result.
			__hx_this.initialDamageDone = __hx_this.getDamageDone();
			__hx_this.deadDefenderHeroes = new global::haxe.ds.IntMap();
		}
		
		
		/// <summary>
		/// Returns a new array twice as long with the old entries copied to the front. The caller
		/// must store the returned array, because the old one is not grown in place.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static   global::rambo.battle.entities.Unit[] doubleVector_rambo_battle_entities_Unit(global::rambo.battle.entities.Unit[] src) {
			global::rambo.battle.entities.Unit[] arr = new global::rambo.battle.entities.Unit[((int) (src.Length * 2) )];
			global::System.Array.Copy(((global::System.Array) (src) ), ((int) (0) ), ((global::System.Array) (arr) ), ((int) (0) ), ((int) (src.Length) ));
			return ((global::rambo.battle.entities.Unit[]) (arr) );
		}
		
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static   global::rambo.battle.TimeoutEvent[] doubleVector_rambo_battle_TimeoutEvent(global::rambo.battle.TimeoutEvent[] src) {
			global::rambo.battle.TimeoutEvent[] arr = new global::rambo.battle.TimeoutEvent[((int) (src.Length * 2) )];
			global::System.Array.Copy(((global::System.Array) (src) ), ((int) (0) ), ((global::System.Array) (arr) ), ((int) (0) ), ((int) (src.Length) ));
			return ((global::rambo.battle.TimeoutEvent[]) (arr) );
		}
		
		
		/// <summary>
		/// Enforces a single live state. On failure, instance, which the constructor set early, is
		/// reset to null so a later init can try again. The exception is recorded in the Haxe
		/// runtime's exception slot before being rethrown.
		/// </summary>
		public static   global::rambo.battle.State init(global::rambo.battle.Defs defs, global::rambo.battle.InitState desc, global::rambo.battle.IEventHandler handler) {
			if ((global::rambo.battle.State.instance != null)) {
				throw global::haxe.lang.HaxeException.wrap("already initialized!");
			}
			
			try {
				new global::rambo.battle.State(defs, desc, handler);
			}
			catch (global::System.Exception ex){
				global::haxe.lang.Exceptions.exception = ex;
				global::rambo.battle.State.instance = null;
				throw;
			}
			
			// Returns the instance the constructor registered, which is the object just created.
			return global::rambo.battle.State.instance;
		}
		
		
		public virtual   global::rambo.battle.ProcessResult getResult() {
			return this.result;
		}
		
		
		/// <summary>
		/// Clears the shared instance so init can be called again. Throws if no state is live.
		/// </summary>
		public virtual   void done() {
			if ((global::rambo.battle.State.instance == null)) {
				throw global::haxe.lang.HaxeException.wrap("not initialized!");
			}
			
			global::rambo.battle.State.instance = null;
		}
		
		
		public   int random(int min, int max) {
			// Advances the seed. The & 134217727 mask keeps only the low 27 bits, so even if the
			// multiplication wraps past int range the value is non-negative before % 233280 limits
			// it to 0..233279.
			this.seed = (((((this.seed * 9301) + 49297) & 134217727)) % 233280);
			// Scales the seed into the range. For max > min the result lies in [min, max).
			// Example: seed 116640 with min 0 and max 10 gives 116640*10/233280 = 5.
			return ( min + ( ( this.seed * ( max - min ) ) / 233280 ) );
		}
		
		
		/// <summary>
		/// Picks a radius linear in the seed and an angle, so points gather more densely near the
		/// centre than randomUniformCircle produces. Consumes two seed steps.
		/// </summary>
		public   global::rambo.battle.Vec2 randomNormalCircle(int rad) {
			this.seed = (((((this.seed * 9301) + 49297) & 134217727)) % 233280);
			// Radius in [0, rad).
			int v = ( ( this.seed * rad ) / 233280 );
			this.seed = (((((this.seed * 9301) + 49297) & 134217727)) % 233280);
			// Angle in whole degrees, 0 to 359.
			int an = ( ( this.seed * 360 ) / 233280 );
			int n = an;
			// Normalizes to 0..359 so the table lookups below stay in range.
			n = ( ( ( an % 360 ) + 360 ) % 360 );
			int x = 0;
			// The table is indexed only up to 180. Angles above 180 use sin(360 - n) = -sin(n).
			// Example: n = 270 reads index 90 and negates it.
			if ((n > 180)) {
				n = (360 - n);
				x = -global::rambo.battle.MathUtils.sinTable[n];
			}
			else {
				x = global::rambo.battle.MathUtils.sinTable[n];
			}
			
			// Shifting the angle by 90 and taking its sine gives the cosine for the y component.
			int m = ( an + 90 );
			m = ( ( ( m % 360 ) + 360 ) % 360 );
			int g = 0;
			if ((m > 180)) {
				m = (360 - m);
				g = -global::rambo.battle.MathUtils.sinTable[m];
			}
			else {
				g = global::rambo.battle.MathUtils.sinTable[m];
			}
			
			// The integer products are divided by 1048576 (2^20) to bring the table-scaled values
			// back to the radius scale.
			return new global::rambo.battle.Vec2(((object) (( v * x ) / 1048576) ), ((object) (( v * g ) / 1048576) ));
		}
		
		
		/// <summary>
		/// Same as randomNormalCircle except that the radius takes a square root of the seed, which
		/// spreads points evenly over the disc's area.
		/// </summary>
		public   global::rambo.battle.Vec2 randomUniformCircle(int rad) {
			this.seed = (((((this.seed * 9301) + 49297) & 134217727)) % 233280);
			// seed*4096/233280 lies in 0..4095, its square root in 0..64, and dividing by 64 maps
			// that to [0, rad). Example: seed 58320 gives 1024, whose root 32 yields rad/2.
			int v = ((int) (( global::System.Math.Sqrt(((double) (( this.seed * 4096 ) / 233280) )) * rad ) / 64.0) );
			this.seed = (((((this.seed * 9301) + 49297) & 134217727)) % 233280);
			int an = ( ( this.seed * 360 ) / 233280 );
			int n = an;
			n = ( ( ( an % 360 ) + 360 ) % 360 );
			int x = 0;
			if ((n > 180)) {
				n = (360 - n);
				x = -global::rambo.battle.MathUtils.sinTable[n];
			}
			else {
				x = global::rambo.battle.MathUtils.sinTable[n];
			}
			
			int m = ( an + 90 );
			m = ( ( ( m % 360 ) + 360 ) % 360 );
			int g = 0;
			if ((m > 180)) {
				m = (360 - m);
				g = -global::rambo.battle.MathUtils.sinTable[m];
			}
			else {
				g = global::rambo.battle.MathUtils.sinTable[m];
			}
			
			return new global::rambo.battle.Vec2(((object) (( v * x ) / 1048576) ), ((object) (( v * g ) / 1048576) ));
		}
		
		
		/// <summary>
		/// Appends a callback that updateTimers fires once time reaches at. Returns the id that
		/// clearTimeout takes. Ids only increase and are never reused.
		/// </summary>
		public   int addTimeout(int at, global::haxe.lang.Function fn) {
			int id = this.nextTimeoutId++;
			if ((this.timeoutCount >= this.timeout.Length)) {
				this.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(this.timeout);
			}
			
			this.timeout[this.timeoutCount++] = new global::rambo.battle.TimeoutEvent(at, fn, id);
			return id;
		}
		
		
		/// <summary>
		/// Removes the timeout with this id, if any. An unknown id does nothing.
		/// </summary>
		public   void clearTimeout(int id) {
			int index = 0;
			int count = this.timeoutCount;
			while (( index < count )) {
				int i = index++;
				if ((this.timeout[i].id == id)) {
					// During updateTimers, a slot at or before curTimeout has already been
					// examined. The freed slot takes the entry at curTimeout, that slot takes the
					// last entry, and curTimeout steps back so the moved-in last entry is examined
					// next without any entry being skipped.
					if (((this.curTimeout >= 0) && ( i <= this.curTimeout ))) {
						this.timeout[i] = this.timeout[this.curTimeout];
						this.timeout[this.curTimeout] = this.timeout[( this.timeoutCount - 1 )];
						this.curTimeout--;
					}
					else {
						// Outside a scan, or past the scan position, plain swap-removal with the
						// last entry is enough.
						this.timeout[i] = this.timeout[( this.timeoutCount - 1 )];
					}
					
					this.timeoutCount--;
					break;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Scans the whole list on every call, because entries are unordered.
		/// </summary>
		public virtual   void updateTimers() {
			this.curTimeout = 0;
			while (( this.curTimeout < this.timeoutCount )) {
				global::rambo.battle.TimeoutEvent t = this.timeout[this.curTimeout];
				// A due entry is removed before its callback runs, so the callback can add or
				// clear timeouts freely. curTimeout is decremented so the entry swapped into this
				// slot is examined after the increment. Timeouts added by callbacks are appended
				// and, if already due, fire in the same pass.
				if ((this.time >= t.at)) {
					this.timeout[this.curTimeout] = this.timeout[( this.timeoutCount - 1 )];
					this.timeout[( this.timeoutCount - 1 )] = null;
					this.timeoutCount--;
					this.curTimeout--;
					t.fn.__hx_invoke0_o();
				}
				
				this.curTimeout++;
			}
			
			// Marks that no scan is running, which clearTimeout relies on.
			this.curTimeout = -1;
		}
		
		
		public virtual   void StopInitialTimer(bool stop) {
			this.stopInitialTimer = stop;
		}
		
		
		/// <summary>
		/// Advances time in whole steps of 100 while at least 100 remains before till. Any
		/// remainder is kept for the next call. Stepping stops once result is set.
		/// </summary>
		public virtual   void update(int till) {
			// If no action has started the countdown by the time till reaches 40000, it starts at
			// 40000, unless StopInitialTimer(true) was called.
			if ((((this.start < 0) && ( till >= 40000 )) && ( !(this.stopInitialTimer) ))) {
				this.start = 40000;
			}
			
			while ((((till - this.time) >= 100) && ( this.result == null ))) {
				this.time += 100;
				this.attackersCount = this.updateUnits(this.attackers, this.attackersCount, this.attackersBVH);
				this.defendersCount = this.updateUnits(this.defenders, this.defendersCount, this.defendersBVH);
				this.updateObjects();
				// The battle ends as a loss once 240000 has passed since start. Example: with
				// start 40000 the loss is scheduled in the step where time reaches 280000.
				if (((this.start >= 0) && ( (this.time - this.start) >= 240000 ))) {
					this.endBattle(false, null);
				}
				
				// Timers run after units and objects in each step, so callbacks see that step's
				// updated state.
				this.updateTimers();
			}
			
		}
		
		
		/// <summary>
		/// Updates living units and compacts survivors to the front in their original order.
		/// Returns the new live count.
		/// </summary>
		public virtual   int updateUnits(global::rambo.battle.entities.Unit[] arr, int count, global::rambo.battle.KDTree_rambo_battle_entities_Unit bvh) {
			int j = 0;
			int index = 0;
			while (( index < count )) {
				global::rambo.battle.entities.Unit u = arr[index++];
				// Health is checked again after update because update itself can kill the unit.
				// Dead or retreated units are dropped.
				if ((u.health > 0)) {
					u.update();
				}
				
				if (((u.health > 0) && ( ((object) (u.state) ) != ((object) (global::rambo.battle.entities.UnitState.RETREATED) ) ))) {
					arr[j++] = u;
				}
				
			}
			
			// Rebuilds the tree when the live set changed, when time is a multiple of 1000, or
			// when the tree has no ids yet. Otherwise it only refines the existing tree for moved
			// units.
			if ((( (j != count) || ( (this.time % 1000) == 0 )) || ( ((global::System.Array) (bvh.ids) ).Length <= 0 ))) {
				bvh.build(arr, j);
			}
			else {
				bvh.refine(arr);
			}
			
			return j;
		}
		
		
		public virtual   void updateObjects() {
			int index = 0;
			int count = this.objects.Length;
			while (( index < count )) {
				this.objects[index++].update();
			}
			
		}
		
		
		/// <summary>
		/// Entry point for player actions. Positions are scaled by 8 and rounded to integers, for
		/// example 2.3 becomes 18.9 and then 18.
		/// </summary>
		public virtual   void execute(string name, double posX, double posY, object arg) {
			int a = ( (arg == null) ) ? (-1) : (global::haxe.lang.Runtime.toInt(arg));
			// deploy and retreat may be issued anywhere. Every other action must fall inside the
			// map contour, or an exception is thrown before the action runs.
			if ((( !(string.Equals(name, "deploy")) && !(string.Equals(name, "retreat")) ) && !(this.isValidActionPos(posX, posY)) )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("invalid location ", global::haxe.lang.Runtime.toString(((object) (posX) ))), " x "), global::haxe.lang.Runtime.toString(((object) (posY) ))));
			}
			
			// The first action starts the battle countdown at the current time.
			if ((this.start < 0)) {
				this.start = this.time;
			}
			
			global::rambo.battle.Actions.execute(name, ((int) (( posX * 8.0 ) + 0.5) ), ((int) (( posY * 8.0 ) + 0.5) ), a);
		}
		
		
		public virtual   void addEnergy(int nrg) {
			this.energy += nrg;
		}
		
		
		public virtual   int getEnergy() {
			// Reports whole units, hiding the scale of 100 used internally.
			return ( this.energy / 100 );
		}
		
		
		/// <summary>
		/// nrg is compared against the scaled internal value, not the value reported by getEnergy.
		/// </summary>
		public virtual   bool isEnoughEnergy(int nrg) {
			return ( this.energy >= nrg );
		}
		
		
		/// <summary>
		/// Divides the cost by 100 to match getEnergy's units.
		/// </summary>
		public virtual   int getActionCost(string name, int arg) {
			return ( global::rambo.battle.Actions.getCost(name, arg) / 100 );
		}
		
		
		/// <summary>
		/// Returns the nextCasts value recorded for this arg, or 0 when none is recorded. Throws
		/// for names not present in actions.
		/// </summary>
		public virtual   int getActionCooldown(string name, int arg) {
			if ((!(this.actions.exists(name)))) {
				throw global::haxe.lang.HaxeException.wrap("invalid action name");
			}
			
			global::rambo.battle.AbilStats stats = ((global::rambo.battle.AbilStats) (this.actions.get(name)) );
			if ((((global::haxe.ds.IntMap) ((object) (stats.nextCasts)) ).exists(arg))) {
				return global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) ((object) (stats.nextCasts)) ).get(arg));
			}
			
			return 0;
		}
		
		
		/// <summary>
		/// Uses the same scale-by-8 rounding as execute, so the position tested here is the one
		/// execute would use.
		/// </summary>
		public virtual   bool isValidActionPos(double posX, double posY) {
			global::rambo.battle.MapDef def = ((global::rambo.battle.MapDef) (((global::haxe.ds.StringMap) ((object) (this.defs.maps)) ).get(this.mapId)) );
			return global::rambo.battle.MathUtils.ptInPoly(((int) (( posX * 8.0 ) + 0.5) ), ((int) (( posY * 8.0 ) + 0.5) ), def.contour.verts);
		}
		
		
		/// <summary>
		/// Returns the index of the first deploy polygon containing the point, or -1 when none
		/// does. Earlier polygons win where they overlap.
		/// </summary>
		public virtual   int getDeployCountour(double posX, double posY) {
			int px = ((int) (( posX * 8.0 ) + 0.5) );
			int py = ((int) (( posY * 8.0 ) + 0.5) );
			global::rambo.battle.MapDef def = ((global::rambo.battle.MapDef) (((global::haxe.ds.StringMap) ((object) (this.defs.maps)) ).get(this.mapId)) );
			int ret = -1;
			int index = 0;
			int count = def.deploy.Length;
			while (( index < count )) {
				int i = index++;
				if ((global::rambo.battle.MathUtils.ptInPoly(px, py, def.deploy[i].verts))) {
					ret = i;
					break;
				}
				
			}
			
			return ret;
		}
		
		
		/// <summary>
		/// Removes the pending end timeout, using the same scan-aware swap-removal as clearTimeout.
		/// It resets endTimeout even when no end was pending.
		/// </summary>
		public virtual   void cancelEndBattle() {
			if ((this.endTimeout >= 0)) {
				int rm = this.endTimeout;
				int index = 0;
				int count = this.timeoutCount;
				while (( index < count )) {
					int i = index++;
					if ((this.timeout[i].id == rm)) {
						if (((this.curTimeout >= 0) && ( i <= this.curTimeout ))) {
							this.timeout[i] = this.timeout[this.curTimeout];
							this.timeout[this.curTimeout] = this.timeout[( this.timeoutCount - 1 )];
							this.curTimeout--;
						}
						else {
							this.timeout[i] = this.timeout[( this.timeoutCount - 1 )];
						}
						
						this.timeoutCount--;
						break;
					}
					
				}
				
			}
			
			this.endTimeout = -1;
		}
		
		
		/// <summary>
		/// Forces a victory. It cancels any pending end, cancels every squad's deploy and
		/// deactivates all units and objects. Surviving buildings are collected and sorted, and the
		/// first callback is scheduled 100 after the current time.
		/// </summary>
		public virtual   void winBattle() {
			global::rambo.battle.State self = this;
			this.cancelEndBattle();
			{
				int index = 0;
				int count = this.squads.length;
				while (( index < count )) {
					((global::rambo.battle.Squad) (this.squads.__get(index++)) ).cancelDeploy();
				}
				
			}
			{
				int index = 0;
				int count = this.attackersCount;
				while (( index < count )) {
					this.attackers[index++].deactivate();
				}
				
			}
			{
				int index = 0;
				int count = this.defendersCount;
				while (( index < count )) {
					this.defenders[index++].deactivate();
				}
				
			}
			{
				int index = 0;
				int count = this.objects.Length;
				while (( index < count )) {
					this.objects[index++].deactivate();
				}
				
			}
			// Only buildings with positive health are collected. Other objects and destroyed
			// buildings are left out.
			global::haxe.root.Array hqs = new global::haxe.root.Array(new object[0]);
			{
				int index = 0;
				int count = this.objects.Length;
				while (( index < count )) {
					global::rambo.battle.entities.Building b = ( ((object) (this.objects[index++]) ) as global::rambo.battle.entities.Building );
					if (( (b == null) || ( b.health <= 0 ) )) {
						continue;
					}
					
					hqs.push(b);
				}
				
			}
			// Orders the surviving buildings with a comparator built around this state before the
			// callbacks walk through them.
			global::haxe.ds.ArraySort.sort(hqs, new global::rambo.battle.State_winBattle_595__Fun(self));
			// One-element arrays let the closure share a mutable time with this method and hold a
			// reference to itself through showNext.
			int[] currentTime = new int[]{this.time};
			global::haxe.lang.Function[] showNext = new global::haxe.lang.Function[1];
			showNext[0] = new global::rambo.battle.State_winBattle_599__Fun(showNext, currentTime, hqs, self);
			global::haxe.lang.Function shownext = showNext[0];
			if ((hqs.length > 0)) {
				// Advances the shared time by 100 and schedules the first callback then. Nothing
				// is scheduled when no buildings survive.
				this.addTimeout(currentTime[0] += 100, shownext);
			}
			
			// The end is delayed by 100 per surviving building. Example: 3 buildings at time 50000
			// schedule the end at 50000 + 300 + 500 = 50800.
			this.endBattle(true, ((object) (hqs.length * 100) ));
		}
		
		
		/// <summary>
		/// Sums missing health over buildings only. Damage to other object kinds is not counted.
		/// </summary>
		public virtual   int getDamageDone() {
			int dmg = 0;
			int index = 0;
			global::rambo.battle.entities.MapObject[] objs = this.objects;
			while (( index < objs.Length )) {
				global::rambo.battle.entities.MapObject d = objs[index];
				index++;
				global::rambo.battle.entities.Building b = ( ((object) (d) ) as global::rambo.battle.entities.Building );
				if ((( (b != null) && ( b.health < b.stats.health ) ))) {
					dmg += ( b.stats.health - b.health );
				}
				
			}
			
			return dmg;
		}
		
		
		/// <summary>
		/// Schedules the battle end delay + 500 after the current time. A null delay counts as 0.
		/// </summary>
		public virtual   void endBattle(bool victory, object delay) {
			int a = ( (delay == null) ) ? (0) : (global::haxe.lang.Runtime.toInt(delay));
			global::rambo.battle.State self = this;
			// While an end is pending, only a victory replacing a pending loss goes ahead, and the
			// old timeout is removed with the same scan-aware logic as clearTimeout. Any other
			// repeated call returns without changing anything.
			if ((this.endTimeout >= 0)) {
				if ((victory && ( !(this.endResult) ) )) {
					int rm = this.endTimeout;
					int index = 0;
					int count = this.timeoutCount;
					while (( index < count )) {
						int i = index++;
						if ((this.timeout[i].id == rm)) {
							if (((this.curTimeout >= 0) && ( i <= this.curTimeout ))) {
								this.timeout[i] = this.timeout[this.curTimeout];
								this.timeout[this.curTimeout] = this.timeout[( this.timeoutCount - 1 )];
								this.curTimeout--;
							}
							else {
								this.timeout[i] = this.timeout[( this.timeoutCount - 1 )];
							}
							
							this.timeoutCount--;
							break;
						}
						
					}
					
				}
				else {
					return;
				}
				
			}
			
			// Runs after the pending-end check, so a duplicate call while an end is pending
			// returns quietly instead of throwing.
			if ((this.result != null)) {
				throw global::haxe.lang.HaxeException.wrap("already have process result!");
			}
			
			// Damage is fixed at the moment of scheduling, not when the timeout fires.
			int dmg = ( this.getDamageDone() - this.initialDamageDone );
			this.endResult = victory;
			int at = ( ( this.time + a ) + 500 );
			// Performs the same work as addTimeout, then records the id so a later victory or
			// cancelEndBattle can find and remove it.
			int id = this.nextTimeoutId++;
			if ((this.timeoutCount >= this.timeout.Length)) {
				this.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(this.timeout);
			}
			
			int i1 = this.timeoutCount++;
			global::rambo.battle.TimeoutEvent v = new global::rambo.battle.TimeoutEvent(at, new global::rambo.battle.State_endBattle_634__Fun(victory, dmg, self), id);
			this.timeout[i1] = v;
			this.endTimeout = id;
		}
		
		
		/// <summary>
		/// True from the moment an end is scheduled, before the result exists.
		/// </summary>
		public virtual   bool atEndBattle() {
			return ( ( this.endTimeout >= 0 ) || ( this.result != null ) );
		}
		
		
		/// <summary>
		/// Call once per squad that finishes. When every squad has finished, the battle ends as a
		/// loss.
		/// </summary>
		public virtual   void removeSquad() {
			this.squadsDone++;
			if ((this.squads.length == this.squadsDone)) {
				this.endBattle(false, null);
			}
			
		}
		
		
		/// <summary>
		/// Reflective setter for numeric fields, dispatched on the field name's hash. Values are
		/// truncated to int. Unknown hashes fall through to the base class.
		/// </summary>
		public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 581005877:
				{
					this.initialDamageDone = ((int) (value) );
					return value;
				}
				case 2132361222:
				{
					this.endTimeout = ((int) (value) );
					return value;
				}
				case 1662977984:
				{
					this.perBuildingDamage = ((int) (value) );
					return value;
				}
				case 2067310792:
				{
					this.energy = ((int) (value) );
					return value;
				}
				case 1871951968:
				{
					this.nextFxId = ((int) (value) );
					return value;
				}
				case 1675652353:
				{
					this.curTimeout = ((int) (value) );
					return value;
				}
				case 1845209449:
				{
					this.nextTimeoutId = ((int) (value) );
					return value;
				}
				case 1276146286:
				{
					this.timeoutCount = ((int) (value) );
					return value;
				}
				case 2003146680:
				{
					this.energyGainBonus = ((int) (value) );
					return value;
				}
				case 252294335:
				{
					this.defendersCount = ((int) (value) );
					return value;
				}
				case 1940791121:
				{
					this.attackersCount = ((int) (value) );
					return value;
				}
				case 415655122:
				{
					this.nextUnitId = ((int) (value) );
					return value;
				}
				case 1136607643:
				{
					this.squadsDone = ((int) (value) );
					return value;
				}
				case 1280345457:
				{
					this.seed = ((int) (value) );
					return value;
				}
				case 67859554:
				{
					this.start = ((int) (value) );
					return value;
				}
				case 1291635725:
				{
					this.time = ((int) (value) );
					return value;
				}
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
			}
			
		}
		
		
		/// <summary>
		/// Reflective setter for all fields, converting the value through the Haxe runtime. The
		/// value passed in is returned unchanged.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 581005877:
				{
					this.initialDamageDone = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 142895325:
				{
					this.result = ((global::rambo.battle.ProcessResult) (value) );
					return value;
				}
				case 1214691096:
				{
					this.endResult = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				case 2132361222:
				{
					this.endTimeout = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 2092755271:
				{
					this.retreat = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				case 1662977984:
				{
					this.perBuildingDamage = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 23305:
				{
					this.hq = ((global::rambo.battle.entities.Building) (value) );
					return value;
				}
				case 2067310792:
				{
					this.energy = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 2078680365:
				{
					this.attackFlagIcon = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				case 667585781:
				{
					this.defenceFlagIcon = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				case 1871951968:
				{
					this.nextFxId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 106756035:
				{
					this.stopInitialTimer = global::haxe.lang.Runtime.toBool(value);
					return value;
				}
				case 1675652353:
				{
					this.curTimeout = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 1845209449:
				{
					this.nextTimeoutId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 1492589217:
				{
					this.timeout = ((global::rambo.battle.TimeoutEvent[]) (value) );
					return value;
				}
				case 1276146286:
				{
					this.timeoutCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 2003146680:
				{
					this.energyGainBonus = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 576893487:
				{
					this.deadDefenderHeroes = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				case 1805392251:
				{
					this.defenderHeroIds = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				case 24132612:
				{
					this.defendersBVH = ((global::rambo.battle.KDTree_rambo_battle_entities_Unit) (value) );
					return value;
				}
				case 54983152:
				{
					this.defenders = ((global::rambo.battle.entities.Unit[]) (value) );
					return value;
				}
				case 252294335:
				{
					this.defendersCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 796032534:
				{
					this.attackersBVH = ((global::rambo.battle.KDTree_rambo_battle_entities_Unit) (value) );
					return value;
				}
				case 1079941278:
				{
					this.attackers = ((global::rambo.battle.entities.Unit[]) (value) );
					return value;
				}
				case 1940791121:
				{
					this.attackersCount = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 415655122:
				{
					this.nextUnitId = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 354739293:
				{
					this.objBVH = ((global::rambo.battle.BVH_rambo_battle_entities_MapObject) (value) );
					return value;
				}
				case 38758612:
				{
					this.objects = ((global::rambo.battle.entities.MapObject[]) (value) );
					return value;
				}
				case 789530317:
				{
					this.occupancy = ((global::rambo.battle.OccupancyMap) (value) );
					return value;
				}
				case 1136607643:
				{
					this.squadsDone = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 1888697758:
				{
					this.squadIds = ((global::haxe.ds.IntMap) (value) );
					return value;
				}
				case 1492251769:
				{
					this.squads = ((global::haxe.root.Array) (value) );
					return value;
				}
				case 1731068925:
				{
					this.actions = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				case 1280345457:
				{
					this.seed = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 67859554:
				{
					this.start = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 1291635725:
				{
					this.time = global::haxe.lang.Runtime.toInt(value);
					return value;
				}
				case 52439447:
				{
					this.mapId = global::haxe.lang.Runtime.toString(value);
					return value;
				}
				case 1114002190:
				{
					this.defs = ((global::rambo.battle.Defs) (value) );
					return value;
				}
				case 1445635792:
				{
					this.eventHandler = ((global::rambo.battle.IEventHandler) (value) );
					return value;
				}
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
			}
			
		}
		
		
		/// <summary>
		/// Reflective getter. Method hashes return a closure bound to this instance, and field
		/// hashes return the current value. Anything else is deferred to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 5426134:
				{
					return new global::haxe.lang.Closure(this, "removeSquad", 5426134);
				}
				case 764864512:
				{
					return new global::haxe.lang.Closure(this, "atEndBattle", 764864512);
				}
				case 364843891:
				{
					return new global::haxe.lang.Closure(this, "endBattle", 364843891);
				}
				case 111176903:
				{
					return new global::haxe.lang.Closure(this, "getDamageDone", 111176903);
				}
				case 1821564532:
				{
					return new global::haxe.lang.Closure(this, "winBattle", 1821564532);
				}
				case 1970636441:
				{
					return new global::haxe.lang.Closure(this, "cancelEndBattle", 1970636441);
				}
				case 602691482:
				{
					return new global::haxe.lang.Closure(this, "getDeployCountour", 602691482);
				}
				case 1551085676:
				{
					return new global::haxe.lang.Closure(this, "isValidActionPos", 1551085676);
				}
				case 752982199:
				{
					return new global::haxe.lang.Closure(this, "getActionCooldown", 752982199);
				}
				case 696096089:
				{
					return new global::haxe.lang.Closure(this, "getActionCost", 696096089);
				}
				case 657093026:
				{
					return new global::haxe.lang.Closure(this, "isEnoughEnergy", 657093026);
				}
				case 2005873150:
				{
					return new global::haxe.lang.Closure(this, "getEnergy", 2005873150);
				}
				case 861724105:
				{
					return new global::haxe.lang.Closure(this, "addEnergy", 861724105);
				}
				case 1275922997:
				{
					return new global::haxe.lang.Closure(this, "execute", 1275922997);
				}
				case 1304284619:
				{
					return new global::haxe.lang.Closure(this, "updateObjects", 1304284619);
				}
				case 209703590:
				{
					return new global::haxe.lang.Closure(this, "updateUnits", 209703590);
				}
				case 117802505:
				{
					return new global::haxe.lang.Closure(this, "update", 117802505);
				}
				case 542626787:
				{
					return new global::haxe.lang.Closure(this, "StopInitialTimer", 542626787);
				}
				case 513127415:
				{
					return new global::haxe.lang.Closure(this, "updateTimers", 513127415);
				}
				case 880135316:
				{
					return new global::haxe.lang.Closure(this, "clearTimeout", 880135316);
				}
				case 1082214016:
				{
					return new global::haxe.lang.Closure(this, "addTimeout", 1082214016);
				}
				case 1487203937:
				{
					return new global::haxe.lang.Closure(this, "randomUniformCircle", 1487203937);
				}
				case 1350555194:
				{
					return new global::haxe.lang.Closure(this, "randomNormalCircle", 1350555194);
				}
				case 932127235:
				{
					return new global::haxe.lang.Closure(this, "random", 932127235);
				}
				case 1114501250:
				{
					return new global::haxe.lang.Closure(this, "done", 1114501250);
				}
				case 81457683:
				{
					return new global::haxe.lang.Closure(this, "getResult", 81457683);
				}
				case 581005877:
				{
					return this.initialDamageDone;
				}
				case 142895325:
				{
					return this.result;
				}
				case 1214691096:
				{
					return this.endResult;
				}
				case 2132361222:
				{
					return this.endTimeout;
				}
				case 2092755271:
				{
					return this.retreat;
				}
				case 1662977984:
				{
					return this.perBuildingDamage;
				}
				case 23305:
				{
					return this.hq;
				}
				case 2067310792:
				{
					return this.energy;
				}
				case 2078680365:
				{
					return this.attackFlagIcon;
				}
				case 667585781:
				{
					return this.defenceFlagIcon;
				}
				case 1871951968:
				{
					return this.nextFxId;
				}
				case 106756035:
				{
					return this.stopInitialTimer;
				}
				case 1675652353:
				{
					return this.curTimeout;
				}
				case 1845209449:
				{
					return this.nextTimeoutId;
				}
				case 1492589217:
				{
					return this.timeout;
				}
				case 1276146286:
				{
					return this.timeoutCount;
				}
				case 2003146680:
				{
					return this.energyGainBonus;
				}
				case 576893487:
				{
					return this.deadDefenderHeroes;
				}
				case 1805392251:
				{
					return this.defenderHeroIds;
				}
				case 24132612:
				{
					return this.defendersBVH;
				}
				case 54983152:
				{
					return this.defenders;
				}
				case 252294335:
				{
					return this.defendersCount;
				}
				case 796032534:
				{
					return this.attackersBVH;
				}
				case 1079941278:
				{
					return this.attackers;
				}
				case 1940791121:
				{
					return this.attackersCount;
				}
				case 415655122:
				{
					return this.nextUnitId;
				}
				case 354739293:
				{
					return this.objBVH;
				}
				case 38758612:
				{
					return this.objects;
				}
				case 789530317:
				{
					return this.occupancy;
				}
				case 1136607643:
				{
					return this.squadsDone;
				}
				case 1888697758:
				{
					return this.squadIds;
				}
				case 1492251769:
				{
					return this.squads;
				}
				case 1731068925:
				{
					return this.actions;
				}
				case 1280345457:
				{
					return this.seed;
				}
				case 67859554:
				{
					return this.start;
				}
				case 1291635725:
				{
					return this.time;
				}
				case 52439447:
				{
					return this.mapId;
				}
				case 1114002190:
				{
					return this.defs;
				}
				case 1445635792:
				{
					return this.eventHandler;
				}
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
			}
			
		}
		
		
		/// <summary>
		/// Numeric counterpart of __hx_getField, returning int fields as doubles.
		/// </summary>
		public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 581005877:
				{
					return ((double) (this.initialDamageDone) );
				}
				case 2132361222:
				{
					return ((double) (this.endTimeout) );
				}
				case 1662977984:
				{
					return ((double) (this.perBuildingDamage) );
				}
				case 2067310792:
				{
					return ((double) (this.energy) );
				}
				case 1871951968:
				{
					return ((double) (this.nextFxId) );
				}
				case 1675652353:
				{
					return ((double) (this.curTimeout) );
				}
				case 1845209449:
				{
					return ((double) (this.nextTimeoutId) );
				}
				case 1276146286:
				{
					return ((double) (this.timeoutCount) );
				}
				case 2003146680:
				{
					return ((double) (this.energyGainBonus) );
				}
				case 252294335:
				{
					return ((double) (this.defendersCount) );
				}
				case 1940791121:
				{
					return ((double) (this.attackersCount) );
				}
				case 415655122:
				{
					return ((double) (this.nextUnitId) );
				}
				case 1136607643:
				{
					return ((double) (this.squadsDone) );
				}
				case 1280345457:
				{
					return ((double) (this.seed) );
				}
				case 67859554:
				{
					return ((double) (this.start) );
				}
				case 1291635725:
				{
					return ((double) (this.time) );
				}
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call dispatch. Arguments are unpacked from dynargs by position and converted to
		/// each parameter type. Void methods break out and return null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 5426134:
				{
					this.removeSquad();
					break;
				}
				case 764864512:
				{
					return this.atEndBattle();
				}
				case 364843891:
				{
					this.endBattle(global::haxe.lang.Runtime.toBool(dynargs.__get(0)), dynargs.__get(1));
					break;
				}
				case 111176903:
				{
					return this.getDamageDone();
				}
				case 1821564532:
				{
					this.winBattle();
					break;
				}
				case 1970636441:
				{
					this.cancelEndBattle();
					break;
				}
				case 602691482:
				{
					return this.getDeployCountour(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				case 1551085676:
				{
					return this.isValidActionPos(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				case 752982199:
				{
					return this.getActionCooldown(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				case 696096089:
				{
					return this.getActionCost(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				case 657093026:
				{
					return this.isEnoughEnergy(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				case 2005873150:
				{
					return this.getEnergy();
				}
				case 861724105:
				{
					this.addEnergy(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				case 1275922997:
				{
					this.execute(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), dynargs.__get(3));
					break;
				}
				case 1304284619:
				{
					this.updateObjects();
					break;
				}
				case 209703590:
				{
					return this.updateUnits(((global::rambo.battle.entities.Unit[]) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), ((global::rambo.battle.KDTree_rambo_battle_entities_Unit) (dynargs.__get(2)) ));
				}
				case 117802505:
				{
					this.update(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				case 542626787:
				{
					this.StopInitialTimer(global::haxe.lang.Runtime.toBool(dynargs.__get(0)));
					break;
				}
				case 513127415:
				{
					this.updateTimers();
					break;
				}
				case 880135316:
				{
					this.clearTimeout(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				case 1082214016:
				{
					return this.addTimeout(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), ((global::haxe.lang.Function) (dynargs.__get(1)) ));
				}
				case 1487203937:
				{
					return this.randomUniformCircle(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				case 1350555194:
				{
					return this.randomNormalCircle(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				case 932127235:
				{
					return this.random(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				case 1114501250:
				{
					this.done();
					break;
				}
				case 81457683:
				{
					return this.getResult();
				}
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Appends this class's field names, then lets the base class add its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("initialDamageDone");
			baseArr.push("result");
			baseArr.push("endResult");
			baseArr.push("endTimeout");
			baseArr.push("retreat");
			baseArr.push("perBuildingDamage");
			baseArr.push("hq");
			baseArr.push("energy");
			baseArr.push("attackFlagIcon");
			baseArr.push("defenceFlagIcon");
			baseArr.push("nextFxId");
			baseArr.push("stopInitialTimer");
			baseArr.push("curTimeout");
			baseArr.push("nextTimeoutId");
			baseArr.push("timeout");
			baseArr.push("timeoutCount");
			baseArr.push("energyGainBonus");
			baseArr.push("deadDefenderHeroes");
			baseArr.push("defenderHeroIds");
			baseArr.push("defendersBVH");
			baseArr.push("defenders");
			baseArr.push("defendersCount");
			baseArr.push("attackersBVH");
			baseArr.push("attackers");
			baseArr.push("attackersCount");
			baseArr.push("nextUnitId");
			baseArr.push("objBVH");
			baseArr.push("objects");
			baseArr.push("occupancy");
			baseArr.push("squadsDone");
			baseArr.push("squadIds");
			baseArr.push("squads");
			baseArr.push("actions");
			baseArr.push("seed");
			baseArr.push("start");
			baseArr.push("time");
			baseArr.push("mapId");
			baseArr.push("defs");
			baseArr.push("eventHandler");
			base.__hx_getFields(baseArr);
		}
		
	}
}
