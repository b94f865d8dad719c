/*
 * Battle actions (artillery, deploy, flare, napalm, medkit and others) are checked, charged and
 * dispatched here against the shared State.instance singleton. execute is the only entry that
 * enforces the rules: the action must be enabled, off cooldown and affordable. It then calls one
 * static handler per action name and records energy, cooldown and cast count after the handler
 * returns. Most handlers schedule their effect through shot, which appends a TimeoutEvent to
 * State's timeout array. Napalm schedules several events itself, and deploy and paratroops act on
 * squads directly. Each handler also reports a visual effect to the optional eventHandler,
 * converting integer positions to floats by dividing by 8.
 */
namespace rambo {
	namespace battle
	{
		/// <summary>
		/// Holds only static members; the constructors carry no state.
		/// </summary>
		public class Actions : global::haxe.lang.HxObject {
			
			public Actions(global::haxe.lang.EmptyObject empty) {
			}
			
			
			public Actions() {
				global::rambo.battle.Actions.__hx_ctor_rambo_battle_Actions(this);
			}
			
			
			public static void __hx_ctor_rambo_battle_Actions(global::rambo.battle.Actions __hx_this) {
			}
			
			
			/// <summary>
			/// Runs the named action at (posX, posY) with arg, which handlers read as a squad id or
			/// per-target key. Cost and cooldown are tracked per (name, arg) pair in the AbilStats
			/// maps. Any throw before or inside the handler leaves energy, cooldown and cast count
			/// untouched.
			/// </summary>
			public static void execute(string name, int posX, int posY, int arg) {
				global::rambo.battle.ActionDef def = ((global::rambo.battle.ActionDef) (((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.defs.actions) ).get(name)) );
				// An action counts as enabled only when State.instance.actions has an AbilStats
				// entry for it; a missing entry is rejected as disabled.
				global::rambo.battle.AbilStats abilStats = ((((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.actions) ).exists(name)) ? (((global::rambo.battle.AbilStats) (((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.actions) ).get(name)) )) : ((global::rambo.battle.AbilStats) (default(global::rambo.battle.AbilStats)) ));
				if (abilStats == default(global::rambo.battle.AbilStats)) {
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("disabled action ", name));
				}
				
				// Casts are counted separately for each arg, and a first cast of an arg counts as
				// 0.
				object castCount = ((((global::haxe.ds.IntMap) (abilStats.castCount) ).exists(arg)) ? (((object) (((global::haxe.ds.IntMap) (abilStats.castCount) ).get(arg)) )) : ((object) (0) ));
				// Cost grows linearly with earlier casts of this arg. For example, cost 10,
				// costInc 5 and castCount 2 give 10 + 5 * 2 = 20.
				int cost = def.cost + def.costInc * ((int) (((global::haxe.lang.Runtime.toInt(castCount))) ));
				// The action is blocked while the stored next-cast time for this arg is still
				// later than the current time. When the two are equal, the cast is allowed.
				if (((global::haxe.ds.IntMap) (abilStats.nextCasts) ).exists(arg) && global::haxe.lang.Runtime.compare((((global::haxe.ds.IntMap) (abilStats.nextCasts) ).get(arg)), (global::rambo.battle.State.instance.time)) > 0) {
					throw global::haxe.lang.HaxeException.wrap((((global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("action in cooldown: ", name), ", arg: "), global::haxe.lang.Runtime.toString(arg)))) ));
				}
				
				// Energy is only checked here; it is deducted after the handler runs, so a failed
				// handler consumes nothing.
				if (!global::rambo.battle.State.instance.isEnoughEnergy(cost)) {
					throw global::haxe.lang.HaxeException.wrap("not enough energy for action!");
				}
				
				// Each case forwards the same arguments to a handler of the same name. A name with
				// a def and stats but no case here falls to the default and throws.
				switch (name) {
					case "artillery":
					{
						global::rambo.battle.Actions.artillery(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "deploy":
					{
						global::rambo.battle.Actions.deploy(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					// dummy passes every check and is charged and put on cooldown below, but has
					// no effect of its own.
					case "dummy":
					{
						break;
					}
					
					
					case "enrage":
					{
						global::rambo.battle.Actions.enrage(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "flare":
					{
						global::rambo.battle.Actions.flare(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "freeze":
					{
						global::rambo.battle.Actions.freeze(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "medkit":
					{
						global::rambo.battle.Actions.medkit(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "napalm":
					{
						global::rambo.battle.Actions.napalm(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "paratroops":
					{
						global::rambo.battle.Actions.paratroops(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "retreat":
					{
						global::rambo.battle.Actions.retreat(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					case "smoke":
					{
						global::rambo.battle.Actions.smoke(posX, posY, arg, def, abilStats);
						break;
					}
					
					
					// Reached only for names that passed the enabled check but have no handler.
					default:
					{
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("invalid action ", name));
					}
					
				}
				
				// Charging follows dispatch, so a handler that returns early (deploy at battle end
				// or during retreat) is still charged. The cooldown uses castCount from before the
				// increment: time 1000, cooldown 300, cooldownInc 100 and castCount 2 give a next
				// cast at 1500. The count then becomes 3.
				global::rambo.battle.State.instance.addEnergy(-cost);
				((global::haxe.ds.IntMap) (abilStats.nextCasts) ).set(arg, ((object) (((global::rambo.battle.State.instance.time + abilStats.cooldown + abilStats.cooldownInc * ((int) (((global::haxe.lang.Runtime.toInt(castCount))) ))))) ));
				((global::haxe.ds.IntMap) (abilStats.castCount) ).set(arg, ((object) (((int) (((global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.plus(castCount, 1))))) )) ));
				// The handler receives the position scaled down by 8 (posX 40 becomes 5.0) and the
				// next-cast time just stored for this arg.
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State.instance.eventHandler.DoAction(name, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), arg, ((int) (((global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (abilStats.nextCasts) ).get(arg))))) ));
				}
				
			}
			
			
			/// <summary>
			/// Returns the energy execute would charge for the next cast of (name, arg), without
			/// checking enabled state, cooldown or energy. An action with no AbilStats entry is
			/// priced as if castCount were 0.
			/// </summary>
			public static int getCost(string name, int arg) {
				global::rambo.battle.ActionDef def = ((global::rambo.battle.ActionDef) (((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.defs.actions) ).get(name)) );
				if (def == default(global::rambo.battle.ActionDef)) {
					throw global::haxe.lang.HaxeException.wrap("invalid action name");
				}
				
				global::rambo.battle.AbilStats abilStats = ((((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.actions) ).exists(name)) ? (((global::rambo.battle.AbilStats) (((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.actions) ).get(name)) )) : ((global::rambo.battle.AbilStats) (default(global::rambo.battle.AbilStats)) ));
				int castCount = 0;
				if (abilStats != default(global::rambo.battle.AbilStats)) {
					if (((global::haxe.ds.IntMap) (abilStats.castCount) ).exists(arg)) {
						castCount = ((int) (((global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (abilStats.castCount) ).get(arg))))) );
					}
					 else {
						castCount = 0;
					}
					
				}
				
				int cost = def.cost + def.costInc * castCount;
				// For deploy only, the price also includes the target squad's per-unit deploy cost
				// times its unit count. Here arg must be a known squad id; negative ids are not
				// treated as "all squads".
				if (string.Equals(name, "deploy")) {
					object squadIdObj = global::rambo.battle.State.instance.squadIds.@get(arg);
					if (squadIdObj == null) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("invalid squad id, arg=", global::haxe.lang.Runtime.toString(arg)));
					}
					
					global::rambo.battle.Squad squad = (( global::rambo.battle.Squad ) (global::rambo.battle.State.instance.squads.__get(((int) (global::haxe.lang.Runtime.toInt(squadIdObj)) ))) );
					cost += squad.unitsDef.deployCost * squad.unitsCount;
				}
				
				return cost;
			}
			
			
			/// <summary>
			/// Queues hitFn to run at the current time plus delay under a fresh timeout id. For
			/// example, time 1000 and delay 50 give t = 1050. posX and posY are not stored in the
			/// event; callers capture them in hitFn.
			/// </summary>
			public static void shot(int posX, int posY, int delay, global::haxe.lang.Function hitFn) {
				int t = global::rambo.battle.State.instance.time + delay;
				int id = global::rambo.battle.State.instance.nextTimeoutId++;
				global::rambo.battle.State state = global::rambo.battle.State.instance;
				// timeout is a fixed-length array used as a growable list with timeoutCount
				// entries in use. It is replaced by a doubled copy only when full, before the
				// append.
				if (state.timeoutCount >= ((global::System.Array) (state.timeout) ).Length) {
					state.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
				}
				
				state.timeout[state.timeoutCount++] = new global::rambo.battle.TimeoutEvent(t, hitFn, id);
			}
			
			
			/// <summary>
			/// Sends one area hit through three spatial queries (map objects, defenders,
			/// attackers), each with a squared radius. Objects are searched with the range widened
			/// by 8, and the callbacks also receive the unwidened squared range. For example,
			/// rangeObject 16 gives 24² = 576 for the query and 256 for rObject.
			/// </summary>
			public static void makeAreaDamage(int posX, int posY, int rangeObject, int rangeUnits, int damage) {
				int rangeObject2 = rangeObject + 8;
				int r2Object = rangeObject2 * rangeObject2;
				int rObject = rangeObject * rangeObject;
				int r2Unit = rangeUnits * rangeUnits;
				// A one-element array, so the three callbacks can share and update a single
				// counter.
				int[] count = new int[]{0};
				global::rambo.battle.State.instance.objBVH.query(posX, posY, r2Object, new global::rambo.battle.Actions_makeAreaDamage_83__Fun(count, r2Object, posY, posX, rObject, damage));
				global::rambo.battle.State.instance.defendersBVH.query(posX, posY, r2Unit, new global::rambo.battle.Actions_makeAreaDamage_101__Fun(count, posY, posX, r2Unit, damage));
				global::rambo.battle.State.instance.attackersBVH.query(posX, posY, r2Unit, new global::rambo.battle.Actions_makeAreaDamage_110__Fun(count, posY, posX, r2Unit, damage));
			}
			
			
			/// <summary>
			/// Does nothing once the battle is ending or a retreat has been ordered.
			/// </summary>
			public static void deploy(int posX, int posY, int squadId, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				if (global::rambo.battle.State.instance.atEndBattle()) {
					return;
				}
				
				if (global::rambo.battle.State.instance.retreat) {
					return;
				}
				
				// A negative squad id deploys every squad at the same point, each with the def's
				// spread and delay.
				if (squadId < 0) {
					int i0 = 0;
					int n0 = global::rambo.battle.State.instance.squads.length;
					while (i0 < n0) {
						int i = i0++;
						((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(i)) ).deploy(posX, posY, def.spread, def.delay);
					}
					
				}
				 else {
					// squadIds maps the external squad id to an index into State.instance.squads;
					// an unknown id throws.
					object squadIdObj = global::rambo.battle.State.instance.squadIds.@get(squadId);
					if (squadIdObj == null) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("deploy. invalid squad id: ", global::haxe.lang.Runtime.toString(squadId)));
					}
					
					squadId = ((int) (global::haxe.lang.Runtime.toInt(squadIdObj)) );
					((global::rambo.battle.Squad) (global::rambo.battle.State.instance.squads.__get(squadId)) ).deploy(posX, posY, def.spread, def.delay);
				}
				
			}
			
			
			/// <summary>
			/// Sets the retreat flag, which makes any later deploy a no-op. It cancels pending
			/// deploys of every squad, orders each active attacker back, and starts the
			/// startRetreat effect.
			/// </summary>
			public static void retreat(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.State.instance.retreat = true;
				int _g = 0;
				global::haxe.root.Array squads = global::rambo.battle.State.instance.squads;
				while (_g < squads.length) {
					global::rambo.battle.Squad squad = ((global::rambo.battle.Squad) (squads.__get(_g)) );
					++_g;
					squad.cancelDeploy();
				}
				
				int i0 = 0;
				// Only the first attackersCount slots of the attackers array are live, so the loop
				// stops there and not at the array length.
				int n0 = global::rambo.battle.State.instance.attackersCount;
				while (i0 < n0) {
					int i = i0++;
					global::rambo.battle.State.instance.attackers[i].orderRetreat();
				}
				
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("startRetreat", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Schedules the flare hit after def.delay, optionally tied to one squad.
			/// </summary>
			public static void flare(int posX, int posY, int squadId, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				if (squadId >= 0) {
					object squadIdObj = global::rambo.battle.State.instance.squadIds.@get(squadId);
					if (squadIdObj == null) {
						throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("flare. invalid squad id: ", global::haxe.lang.Runtime.toString(squadId)));
					}
					
					squadId = ((int) (global::haxe.lang.Runtime.toInt(squadIdObj)) );
				}
				
				// Every negative id collapses to -1, so the hit callback sees either a squad index
				// or -1. A non-negative id has already been mapped through squadIds, or the method
				// has thrown.
				if (squadId < 0) {
					squadId = -1;
				}
				
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_flare_161__Fun(squadId, posY, posX, def, abilStats));
			}
			
			
			/// <summary>
			/// Schedules a single delayed hit at the point and starts the effect immediately,
			/// before the hit lands.
			/// </summary>
			public static void artillery(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_artillery_168__Fun(posY, posX, def, abilStats));
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("artillery", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Lays out abilStats.count fire patches in two staggered rows and schedules one
			/// timeout per patch. The effect receives every patch position with its total delay.
			/// </summary>
			public static void napalm(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::haxe.root.Array events = new global::haxe.root.Array();
				global::haxe.root.Array delays = new global::haxe.root.Array();
				int halfCount = abilStats.count / 2;
				int i0 = 0;
				int n0 = abilStats.count;
				while (i0 < n0) {
					int i = i0++;
					int d = i / 2;
					int s = i % 2;
					// Patch i goes to column d = i / 2 and row s = i % 2, and the second row fires
					// a quarter period later. With count 4, period 200 and spread 16, the offsets
					// are 100, 150, 300 and 350. Positions are (posX-8, posY-8), (posX-8, posY+8),
					// (posX+8, posY-8) and (posX+8, posY+8).
					int offsetTime = 100 + (d * def.period + s * (def.period >> 2));
					int t = global::rambo.battle.State.instance.time + offsetTime;
					int x = posX + (((d * 2 - halfCount + 1) * def.spread) >> 1);
					int y = posY + (((s * 2 - 1) * def.spread) >> 1);
					global::rambo.battle.Vec2f fxPos = new global::rambo.battle.Vec2f((((double) (x) / 8)), (((double) (y) / 8)));
					events.push(fxPos);
					// The delay reported to the effect adds def.delay to the patch offset. The
					// scheduled event itself fires at time plus offsetTime only.
					delays.push(offsetTime + def.delay);
					int id = global::rambo.battle.State.instance.nextTimeoutId++;
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					// Appends to the timeout array the same way shot does, because each patch
					// needs its own trigger time.
					if (state.timeoutCount >= ((global::System.Array) (state.timeout) ).Length) {
						state.timeout = global::rambo.battle.State.doubleVector_rambo_battle_TimeoutEvent(state.timeout);
					}
					
					state.timeout[state.timeoutCount++] = new global::rambo.battle.TimeoutEvent(t, ((global::haxe.lang.Function) (new global::rambo.battle.Actions_napalm_196__Fun(y, x, fxPos, t, def, abilStats)) ), id);
				}
				
				// The effect payload is a two-element array: patch positions, then the matching
				// delays in the same order.
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State fxState = global::rambo.battle.State.instance;
					int fxId = fxState.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("napalm", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), new global::haxe.root.Array(new object[]{(((object) (events) )), (((object) (delays) ))}));
				}
				
			}
			
			
			/// <summary>
			/// Schedules a single delayed hit at the point and starts the enrage effect right away.
			/// </summary>
			public static void enrage(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_enrage_214__Fun(posY, posX, def, abilStats));
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("enrage", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Schedules one delayed hit whose callback also receives a tick count. It then starts
			/// the medkit effect.
			/// </summary>
			public static void medkit(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				// The number of periods that fit in the duration, rounded down by integer
				// division. For example, duration 3000 and period 500 give 6. A period of 0 throws
				// DivideByZeroException.
				int count = abilStats.duration / def.period;
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_medkit_253__Fun(count, posY, posX, def, abilStats));
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("medkit", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Schedules a single delayed hit at the point and starts the freeze effect right away.
			/// </summary>
			public static void freeze(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_freeze_280__Fun(posY, posX, def, abilStats));
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("freeze", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Schedules a single delayed hit at the point and starts the smoke effect right away.
			/// </summary>
			public static void smoke(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.Actions.shot(posX, posY, def.delay, new global::rambo.battle.Actions_smoke_340__Fun(posY, posX, def, abilStats));
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("smoke", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
			
			/// <summary>
			/// Creates a new squad with no hero, id -1, the def's unit type, and count and level
			/// from the ability stats. It adds the squad to the battle and drops it at the point.
			/// </summary>
			public static void paratroops(int posX, int posY, int arg, global::rambo.battle.ActionDef def, global::rambo.battle.AbilStats abilStats) {
				global::rambo.battle.SquadState squadState = new global::rambo.battle.SquadState();
				squadState.id = -1;
				squadState.hero = default(global::rambo.battle.HeroState);
				squadState.def = def.unit;
				squadState.count = abilStats.count;
				squadState.level = abilStats.level;
				global::rambo.battle.SquadStats stats = new global::rambo.battle.SquadStats();
				stats.unit = new global::rambo.battle.UnitStats(((global::rambo.battle.UnitDef) (((global::haxe.ds.StringMap) (global::rambo.battle.State.instance.defs.units) ).get(squadState.def)) ));
				stats.unit.initUnit(squadState.level);
				// The new squad's index is the list length before the push, so it matches its
				// position in State.instance.squads.
				global::rambo.battle.Squad squad = new global::rambo.battle.Squad(global::rambo.battle.State.instance.squads.length, squadState, stats);
				global::rambo.battle.State.instance.squads.push(squad);
				squad.drop(posX, posY, def.spread, def.period, def.delay, abilStats.duration);
				if (global::rambo.battle.State.instance.eventHandler != default(global::rambo.battle.IEventHandler)) {
					global::rambo.battle.State state = global::rambo.battle.State.instance;
					int fxId = state.nextFxId++;
					global::rambo.battle.State.instance.eventHandler.StartFX("paratroops", fxId, new global::rambo.battle.Vec2f((((double) (posX) / 8)), (((double) (posY) / 8))), default(global::haxe.root.Array));
				}
				
			}
			
		}
		
	}
}
