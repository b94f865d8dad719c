/*
 * Manages a player's heroes, held as dynamic records under self.heroes in context.storage, with
 * their stats and costs read from lookup tables in context.defs. Heroes are created by addHero,
 * directly or once enough parts pile up in addHeroParts, get ids from the counter incrementHeroId
 * keeps, and gain levels through boostHero. They gain fusions through fuseHero, and can be placed
 * on a map, set into squads, taken off again, killed and revived. Every change goes through the
 * storage _set/_delete calls, while events, resource spending and server commands are pushed to
 * other parts of context. The calculate* methods only read, and the mutating methods call them
 * first so that a failed check throws before anything is written. The __hx_* overrides at the end
 * let callers reach each public method and the context field by name.
 */
#pragma warning disable 109
namespace rambo {
namespace modules {
	/// <summary>
	/// Holds no state besides the shared context, so every method reads the current hero, squad and
	/// map data from storage on each call rather than caching it.
	/// </summary>
	public class HeroesModule : global::haxe.lang.HxObject {
		/// <summary>
		/// Builds an instance without running the setup below, so context stays null and no storage
		/// listener is registered.
		/// </summary>
		public HeroesModule(global::haxe.lang.EmptyObject __hx_empty) {
		}
		/// <summary>
		/// Normal constructor; all setup is done in the static helper it forwards to.
		/// </summary>
		public HeroesModule(global::rambo.Context context) {
			rambo.modules.HeroesModule.__hx_ctor_rambo_modules_HeroesModule(this, context);
		}
		/// <summary>
		/// Setup body shared by the constructor: it stores the context and then hooks a listener
		/// onto the map storage.
		/// </summary>
		public static void __hx_ctor_rambo_modules_HeroesModule(global::rambo.modules.HeroesModule __hx_this, global::rambo.Context context) {
			unchecked {
			__hx_this.context = context;
			// The listener gets the player storage and the defs tables, not the module, so it
			// keeps working from those two objects whenever mapStorage reports a change.
			context.mapStorage.addChangeListener(new global::rambo.modules._HeroesModule.MercenaryCenterLevelListener(__hx_this.context.storage, __hx_this.context.defs));
			}
		}
		
		/// <summary>
		/// Shared game context: storage, mapStorage, defs, the other modules and the event and
		/// server-command queues that every method here reads or writes.
		/// </summary>
		public global::rambo.Context context;
		
		/// <summary>
		/// Hands out hero ids from a counter kept at self.lastHeroId, which holds the last id
		/// issued, not the next one.
		/// </summary>
		public virtual int incrementHeroId() {
			object lastHeroId = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastHeroId"}));
			// A missing counter counts as -1, so the first hero gets id 0; a stored 4 gives 5,
			// which is also written back as the new last id.
			int newHeroId = ((( lastHeroId != null ) ? ((int) (global::haxe.lang.Runtime.toInt(lastHeroId)) ) : -1) + 1);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "lastHeroId"}), ((object) (newHeroId) ));
			return newHeroId;
		}
		
		
		/// <summary>
		/// Creates a hero record for heroDefId under a fresh id and returns that id. When boost is
		/// null the hero's start values come from defs heroes.&lt;defId&gt;.boost instead.
		/// </summary>
		public virtual int addHero(string heroDefId, object boost) {
			int heroId = this.incrementHeroId();
			// New record: defId is the given def, heroId the new id, and exp, fusionCounter and
			// level all start at 0.
			object hero = new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{heroDefId}, new int[]{5049501, 138734197, 245947224, 1919096196}, new double[]{0.0, ((double) (heroId) ), 0.0, 0.0});
			if (boost == null) {
				// Only a null boost is replaced; a boost object passed in is used even if the def
				// has a different one.
				boost = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId, "boost"}));
			}
			if (boost != null) {
				// Each boost field is optional and falls back to 0, so a boost of {level: 3} gives
				// fusionCounter 0 and level 3.
				global::haxe.lang.Runtime.setField_f(hero, "fusionCounter", 245947224, ((double) (( global::haxe.root.Reflect.hasField(boost, "fusionCounter") ) ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(boost, "fusionCounter", 245947224, true)) : 0 )) );
				global::haxe.lang.Runtime.setField_f(hero, "level", 1919096196, ((double) (( global::haxe.root.Reflect.hasField(boost, "level") ) ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(boost, "level", 1919096196, true)) : 0 )) );
				// Exp is raised to the level's threshold only for a level above 0, so a boosted
				// hero starts exactly at heroBoostLevels[level].requiredExp, e.g. level 3 with
				// requiredExp 300 gives exp 300.
				if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )) ), ((object) (0) )) > 0) {
					global::haxe.lang.Runtime.setField_f(hero, "exp", 5049501, ((double) (((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) )) ));
				}
			}
			// Heroes are keyed by the string form of their id, so hero 7 is stored at
			// self.heroes."7"; every other method builds the same path.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}), hero);
			// The AddHero event carries the def id only, not the new hero id.
			this.context.commandEvents.events.push(global::rambo.Event.AddHero(heroDefId));
			return heroId;
		}
		
		
		/// <summary>
		/// Works out what the hero's next fusion needs: a restriction that must be met, a bucks
		/// price and the material counts. Reads only, and returns {restriction, consumables,
		/// bucks}.
		/// </summary>
		public virtual object calculateHeroFuseCost(object hero) {
			object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
			if (heroDef == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:111: characters 22-65)");
			}
			// The heroFuses entry used is the one after the current count, so a hero with
			// fusionCounter 2 is priced by heroFuses[3].
			object fuse = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1);
			// The restriction must carry a heroLevel entry; without it the method throws.
			object restriction = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(fuse, "restriction", 996864012, true));
			object heroLevel = null;
			// The heroLevel value read from the restriction is kept only for its level field.
			if (global::haxe.root.Reflect.hasField(restriction, "heroLevel")) {
				heroLevel = global::haxe.lang.Runtime.getField(restriction, "heroLevel", 783688490, true);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"heroLevel\" is missing");
			}
			object com = null;
			object com1 = global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true);
			int com2 = ((int) (global::haxe.lang.Runtime.getField_f(heroLevel, "level", 1919096196, true)) );
			// The heroLevel entry is rebuilt as {heroId, level}, naming this hero, so the check
			// made later by the restrictions module applies to this hero's level.
			com = new global::haxe.lang.DynamicObject(new int[]{138734197}, new object[]{com1}, new int[]{1919096196}, new double[]{((double) (com2) )});
			global::haxe.lang.Runtime.setField(restriction, "heroLevel", 783688490, com);
			// The material list depends on the type of the hero's skill, found through defs
			// heroSkills.<skillId>.type; a missing type throws.
			string skillType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true)), "type"})));
			if (skillType == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:123: characters 28-85)");
			}
			int bucksCost = ((int) (global::haxe.lang.Runtime.getField_f(fuse, "bucksCost", 623346501, true)) );
			// materials is keyed by skill type, so a skill of type X is charged materials.X; this
			// becomes the consumables map that fuseHero spends.
			object materialsCost = global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(fuse, "materials", 537638380, true), skillType);
			// Result fields: restriction, consumables (the materials for this skill type) and
			// bucks (the fuse's bucksCost).
			return new global::haxe.lang.DynamicObject(new int[]{996864012, 1021241968}, new object[]{restriction, materialsCost}, new int[]{988171480}, new double[]{((double) (bucksCost) )});
		}
		
		
		/// <summary>
		/// Raises a hero's fusion count by one after checking the restriction and paying bucks and
		/// materials. With free set no bucks are spent; spendReal is passed on to the player
		/// module's spend call.
		/// </summary>
		public virtual void fuseHero(int heroId, bool free, bool spendReal) {
			global::haxe.root.Array heroBoostLevels = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:134: characters 19-66)");
			}
			// fuseLevel is the level cap under the current fusion count, taken before the count is
			// increased, and is used to pick how exp is reset.
			int fuseLevel = this.getMaxHeroLevel(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ));
			object fuseCost = this.calculateHeroFuseCost(hero);
			// Checks run before anything is spent, so a restriction that fails throws with storage
			// untouched.
			this.context.modules.restrictions.ensureRestrictionsMet(global::haxe.lang.Runtime.getField(fuseCost, "restriction", 996864012, true));
			if (!(free)) {
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("bucks", ((object) (((int) (global::haxe.lang.Runtime.getField_f(fuseCost, "bucks", 988171480, true)) )) )), global::rambo.ResourceChangeReason.HeroFuse(global::haxe.root.Std.@string(((object) (heroId) ))), ((object) (spendReal) ));
			}
			{
				int _g = 0;
				// Each material id in the cost is taken from self.heroBoostConsumables; a
				// shortfall throws inside removeHeroBoostConsumable.
				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(fuseCost, "consumables", 1021241968, true));
				while (((_g < _g1.length))) {
					string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++ _g;
					this.removeHeroBoostConsumable(id, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(fuseCost, "consumables", 1021241968, true), id))) ));
				}
			}
			double prevExpRatio = ((double) (0) );
			// The hero's progress through its current level is kept as a fraction only while it is
			// below the cap, because at the cap there is no level+1 threshold to measure against.
			if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )) ), ((object) (fuseLevel) )) < 0) {
				int minExp = ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) );
				// Ratio = (exp - req[level]) / (req[level+1] - req[level]); with thresholds 100
				// and 200 and exp 150 it is 0.5.
				prevExpRatio = ((double) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) ) - minExp )) ) / ((double) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) + 1), "requiredExp", 231610494, true)) ) - minExp )) );
			}
			else {
				prevExpRatio = ((double) (0) );
			}
			// The new count is written straight to storage by heroId, not set on the hero record
			// read above.
			int newFusionCounter = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ) + 1;
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) )) )), "fusionCounter"}), ((object) (newFusionCounter) ));
			int newExp = 0;
			// Below the cap, exp is rebuilt from the same two thresholds and the saved fraction:
			// 100 + (200 - 100) * 0.5 = 150, cut to an int.
			if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )) ), ((object) (fuseLevel) )) < 0) {
				int expMinValue = ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) );
				newExp = expMinValue + ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) + 1), "requiredExp", 231610494, true)) ) - expMinValue ) * prevExpRatio) );
			}
			else {
				// At the cap the exp is set to the current level's threshold, e.g. 100 in the
				// example above.
				newExp = ((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) )), "requiredExp", 231610494, true)) );
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (((int) (global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true)) )) )), "exp"}), ((object) (newExp) ));
			// Only players with a clanId tell the server about the fusion, sending heroId, new exp
			// and new fusion count.
			if (global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanId"}))) != null) {
				this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("fuseClanHero", new global::haxe.root.Array(new object[]{global::haxe.lang.Runtime.getField_f(hero, "heroId", 138734197, true), newExp, newFusionCounter})));
			}
		}
		
		
		/// <summary>
		/// Puts an idle, living hero onto the current map at cell (x, y) and records where and when
		/// it was placed.
		/// </summary>
		public virtual void placeHero(double time, int heroId, int x, int y) {
			// Throws if the hero is missing, already has a mapItemId or sits in a squad.
			this.checkHeroAvailability(heroId);
			object heroDeathEndTime = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
			// A deathEndTime present means the hero is dead; speedUpHeroDeath, reviveHero or
			// tickHeroDeath remove it.
			if (heroDeathEndTime != null) {
				throw global::haxe.lang.HaxeException.wrap("Нельзя поставить мёртвого героя");
			}
			// The map module creates the map item; its id is kept on the hero so moveHeroToStorage
			// can find and delete that item later.
			int mapItemId = this.context.modules.map.createHeroPlace(time, heroId, x, y);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}), ((object) (mapItemId) ));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "placeTime"}), ((object) (time) ));
			global::elravan.core.DataStorage _g = this.context.storage;
			global::haxe.root.Array _g1 = new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapId"});
			// The hero's mapId is the id of the map loaded at map.id; clearHeroesFromMap and
			// applyResGeneratorHeroBonus later match heroes by it.
			string dynamicMapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "id"})));
			if (dynamicMapId == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:187: characters 55-89)");
			}
			_g._set(_g1, ((object) (dynamicMapId) ));
		}
		
		
		/// <summary>
		/// Assigns an available hero to a squad and records the time. Any heroId the squad already
		/// had is overwritten, and that hero's own record is not changed.
		/// </summary>
		public virtual void setHeroToSquad(double time, int squadId, int heroId) {
			this.checkHeroAvailability(heroId);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "placeTime"}), ((object) (time) ));
			// The link is stored on the squad only, which is why checkHeroAvailability and
			// moveHeroToStorage scan every squad to find a hero's squad.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}), ((object) (heroId) ));
		}
		
		
		/// <summary>
		/// Returns the hero id linked to a squad, and throws when the squad has none or does not
		/// exist.
		/// </summary>
		public virtual int getHeroOfSquad(int squadId) {
			object heroId = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}));
			if (heroId != null) {
				return ((int) (global::haxe.lang.Runtime.toInt(heroId)) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:196: characters 9-64)");
			}
		}
		
		
		/// <summary>
		/// Takes off the map, one by one through removeHeroFromMap, every hero whose mapId equals
		/// mapId, so each of them gets its resource bonus applied.
		/// </summary>
		public virtual void clearHeroesFromMap(double time, string mapId) {
			unchecked {
			global::rambo.modules.HeroesModule _gthis = this;
			object heroes = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			if (heroes == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:199: characters 21-60)");
			}
			{
				int _g = 0;
				// Keys are visited in orderedKeys order; heroes without a mapId are skipped.
				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroes);
				while (((_g < _g1.length))) {
					string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++ _g;
					object hero = global::haxe.root.Reflect.@field(heroes, id);
					if (global::haxe.root.Reflect.hasField(hero, "mapId")) {
						global::haxe.root.Reflect.@field(heroes, id);
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)), mapId)) {
							// Hero keys are stored as strings, so they are parsed back to ints
							// before the call.
							_gthis.removeHeroFromMap(time, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id))) ));
						}
					}
				}
			}
			}
		}
		
		
		/// <summary>
		/// Computes the resources a placed hero adds to one generator from the start time to time,
		/// capped by the generator's capacity scaled by the same multiplier. Writes nothing.
		/// </summary>
		public virtual int getResGeneratorHeroBonus(double time, double timeToCalc, double rate, double capacity, object hero, object resIncrease) {
			unchecked {
			int fusionCounter = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
			global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(resIncrease, "multiplier", 18409345, true)) );
			// The multiplier list is indexed by fusionCounter and clamped to its last entry: with
			// [0.1, 0.2] and fusionCounter 5 it uses 0.2.
			double bonusMultiplier = ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
			double placeTime = 0;
			if (global::haxe.root.Reflect.hasField(hero, "placeTime")) {
				placeTime = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true))) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
			}
			// Time before the hero was placed earns nothing, so the start is moved up to placeTime
			// when it is earlier.
			if (( timeToCalc < placeTime )) {
				if (global::haxe.root.Reflect.hasField(hero, "placeTime")) {
					timeToCalc = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true))) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
				}
			}
			// Example: time 7,200,000, start 3,600,000, rate 100, multiplier 0.2 gives 3,600,000 *
			// 100 / 3,600,000 * 0.2 = 20, cut to an int.
			int heroBonus = ((int) (( time - timeToCalc ) * rate / 3600000.0 * bonusMultiplier) );
			// Cap is capacity times the same multiplier; with capacity 50 and 0.2 it is 10, so the
			// 20 above is cut to 10.
			int resLimit = ((int) (( capacity * bonusMultiplier )) );
			if (( heroBonus > resLimit )) {
				heroBonus = resLimit;
			}
			return heroBonus;
			}
		}
		
		
		/// <summary>
		/// Adds a hero's resource bonus for one resGenIncrease effect to the accumulatedBonus of
		/// each generator the hero works on. Resource generators on the primary map and mine cells
		/// on the global map are handled by different branches.
		/// </summary>
		public virtual void applyResGeneratorHeroBonus(double time, int heroId, object resIncrease) {
			unchecked {
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:221: characters 19-66)");
			}
			string heroMapId = null;
			if (global::haxe.root.Reflect.hasField(hero, "mapId")) {
				heroMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Field \"mapId\" is missing");
			}
			// The hero's mapId decides the branch: equal to self.primaryMap means the primary
			// map's generators, anything else means global map cells.
			if (string.Equals(heroMapId, global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "primaryMap"}))))) {
				// On the primary map branch nothing is added unless the map module reports the
				// primary map as owned.
				if (!(this.context.modules.map.isPrimaryOwnedMap())) {
					return;
				}
				object primaryMap = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));
				if (primaryMap == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:228: characters 27-64)");
				}
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(primaryMap);
					while (((_g < _g1.length))) {
						string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						// Items for which the ResGenerator cast gives null are skipped, so only
						// generators gain a bonus.
						object item = CastTools.as_ResGenerator(global::haxe.root.Reflect.@field(primaryMap, id));
						if (item == null) {
							continue;
						}
						object itemBonuses = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						object itemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
						if (itemDef == null) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:234: characters 30-75)");
						}
						object resGenDef = CastTools.as_ResGeneratorDef(itemDef);
						{
							int _g2 = 0;
							// Resources are the keys of the rate table for the item's current
							// level in its def.
							global::haxe.root.Array _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(resGenDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "rate", 1269060320, true));
							while (((_g2 < _g3.length))) {
								string resId = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
								 ++ _g2;
								// A resIncrease with a resourceId limits the bonus to that single
								// resource; without one every rate key gets a bonus.
								if (global::haxe.root.Reflect.hasField(resIncrease, "resourceId")) {
									if (!(string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)), resId))) {
										continue;
									}
								}
								// The bonus window starts at the item's state.startTime; rate and
								// capacity come from the same level entry for this resource.
								global::haxe.root.Reflect.setField(itemBonuses, resId, ((object) (this.getResGeneratorHeroBonus(time, global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "startTime", 99632527, true), ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(resGenDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "rate", 1269060320, true), resId))) ), ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(resGenDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "capacity", 1136329018, true), resId))) ), hero, resIncrease)) ));
							}
						}
						// An item with no matching resource is left untouched rather than given an
						// empty accumulatedBonus.
						if (global::haxe.root.Reflect.fields(itemBonuses).length == 0) {
							continue;
						}
						// The existing accumulatedBonus is run through copyObjectDynamic and
						// updated before being written back as a whole with one _set.
						object newAccumulatedBonus = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.hasField(item, "accumulatedBonus") ? global::haxe.lang.Runtime.getField(item, "accumulatedBonus", 1245937341, true) : new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
						{
							int _g2 = 0;
							global::haxe.root.Array _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(itemBonuses);
							while (((_g2 < _g3.length))) {
								string id1 = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
								 ++ _g2;
								// A new resource is set to its bonus and an existing one is added
								// to: {gold: 5} plus a bonus of 10 gives {gold: 15}.
								if (!(global::haxe.root.Reflect.hasField(newAccumulatedBonus, id1))) {
									global::haxe.root.Reflect.setField(newAccumulatedBonus, id1, ((object) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(itemBonuses, id1))) ));
								}
								else {
									global::haxe.root.Reflect.setField(newAccumulatedBonus, id1, ((object) (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(newAccumulatedBonus, id1)) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(itemBonuses, id1)) )) ));
								}
							}
						}
						// Written under map.items.<id>, the loaded map's item, matching the keys
						// that were iterated.
						this.context.storage._set(new global::haxe.root.Array(new object[]{"map", "items", id, "accumulatedBonus"}), newAccumulatedBonus);
					}
				}
			}
			else {
				// Global map branch: the player's open cells live at self.globalMap.openCells,
				// keyed the same way as defs globalMap.cells.
				object secondaryMap = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
				if (secondaryMap == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:257: characters 28-80)");
				}
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(secondaryMap);
					while (((_g < _g1.length))) {
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						object cellDyn = global::haxe.root.Reflect.@field(secondaryMap, key);
						// Cells for which the MineMapCell cast gives null are skipped.
						object cell = CastTools.as_MineMapCell(cellDyn);
						if (cell == null) {
							continue;
						}
						object cellDefDyn = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", key}));
						if (cellDefDyn == null) {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:261: characters 38-86)");
						}
						object cellDef = CastTools.as_GlobalMapCellMineDef(cellDefDyn);
						bool isCellTakenByPlayer = false;
						// A cell counts only when its playerMapId equals the hero's mapId; a cell
						// without playerMapId is never counted.
						if (global::haxe.root.Reflect.hasField(cell, "playerMapId")) {
							string playerMapId = null;
							if (global::haxe.root.Reflect.hasField(cell, "playerMapId")) {
								playerMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "playerMapId", 167693942, true));
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Field \"playerMapId\" is missing");
							}
							isCellTakenByPlayer = string.Equals(playerMapId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)));
						}
						else {
							isCellTakenByPlayer = false;
						}
						if (isCellTakenByPlayer) {
							object cellBonuses = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
							{
								int _g2 = 0;
								global::haxe.root.Array _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true));
								while (((_g2 < _g3.length))) {
									string resId1 = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
									 ++ _g2;
									if (global::haxe.root.Reflect.hasField(resIncrease, "resourceId")) {
										if (!(string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(resIncrease, "resourceId", 1091300425, true)), resId1))) {
											continue;
										}
									}
									double takeoverTime = 0;
									if (global::haxe.root.Reflect.hasField(cell, "takeoverTime")) {
										takeoverTime = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(cell, "takeoverTime", 1823906504, true))) );
									}
									else {
										throw global::haxe.lang.HaxeException.wrap("Field \"takeoverTime\" is missing");
									}
									// The window starts at lastTributeTime when the cell has one,
									// or else at takeoverTime, which must then exist.
									if (global::haxe.root.Reflect.hasField(cell, "lastTributeTime")) {
										if (global::haxe.root.Reflect.hasField(cell, "lastTributeTime")) {
											takeoverTime = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(cell, "lastTributeTime", 1418071462, true))) );
										}
										else {
											throw global::haxe.lang.HaxeException.wrap("Field \"lastTributeTime\" is missing");
										}
									}
									global::haxe.root.Reflect.setField(cellBonuses, resId1, ((object) (this.getResGeneratorHeroBonus(time, takeoverTime, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(cellDef, "rate", 1269060320, true), resId1))) ), ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(global::haxe.lang.Runtime.getField(cellDef, "capacity", 1136329018, true), resId1))) ), hero, resIncrease)) ));
								}
							}
							// Ends the whole method here, not just this cell, when the first
							// matching cell has no bonus for the requested resource.
							if (global::haxe.root.Reflect.fields(cellBonuses).length == 0) {
								return;
							}
							object newAccumulatedBonus1 = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.hasField(cell, "accumulatedBonus") ? global::haxe.lang.Runtime.getField(cell, "accumulatedBonus", 1245937341, true) : new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
							{
								int _g2 = 0;
								global::haxe.root.Array _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cellBonuses);
								while (((_g2 < _g3.length))) {
									string id1 = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
									 ++ _g2;
									if (!(global::haxe.root.Reflect.hasField(newAccumulatedBonus1, id1))) {
										global::haxe.root.Reflect.setField(newAccumulatedBonus1, id1, ((object) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(cellBonuses, id1))) ));
									}
									else {
										global::haxe.root.Reflect.setField(newAccumulatedBonus1, id1, ((object) (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(newAccumulatedBonus1, id1)) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(cellBonuses, id1)) )) ));
									}
								}
							}
							this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", key, "accumulatedBonus"}), newAccumulatedBonus1);
							// Only the first cell whose playerMapId matches gets the bonus; the
							// method returns after writing it.
							return;
						}
					}
				}
			}
			}
		}
		
		
		/// <summary>
		/// Takes a hero off its map: each resGenIncrease effect of its skill is applied first, and
		/// only then are mapItemId, mapId and placeTime deleted.
		/// </summary>
		public virtual void removeHeroFromMap(double time, int heroId) {
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:294: characters 19-66)");
			}
			object heroDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))}));
			if (heroDef == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:295: characters 22-65)");
			}
			object skillDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroDef, "skillId", 857480140, true))}));
			if (skillDef == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:296: characters 23-75)");
			}
			{
				int _g = 0;
				global::haxe.root.Array _g1 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(skillDef, "effects", 776725698, true)) );
				while (((_g < _g1.length))) {
					object power = _g1.__get(_g);
					 ++ _g;
					// An effect's kind is the name of its first field, so an effect like
					// {resGenIncrease: {...}} matches and its inner object is passed on.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(power).__get(0)), "resGenIncrease")) {
						this.applyResGeneratorHeroBonus(time, heroId, global::haxe.lang.Runtime.getField(power, "resGenIncrease", 664142578, true));
					}
				}
			}
			// The deletes come after the bonus step because applyResGeneratorHeroBonus needs the
			// hero's mapId and placeTime.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapId"}));
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
		}
		
		
		/// <summary>
		/// Picks redundantNumber heroes on the primary map, fewest fusions first, moves each to
		/// storage and returns their ids in the order picked.
		/// </summary>
		public virtual global::haxe.root.Array moveRedundantHeroesToStorage(double time, int redundantNumber) {
			unchecked {
			global::rambo.modules.HeroesModule _gthis = this;
			global::haxe.root.Array redundantIds = new global::haxe.root.Array(new object[]{});
			object heroes = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			if (heroes == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:311: characters 37-78)");
			}
			// Picking works on tempHeroes, a copyObjectDynamic of the heroes, and removes each
			// pick from it so that no hero is picked twice.
			object tempHeroes = global::elravan.core.CopyObject.copyObjectDynamic(heroes);
			string primaryMap = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "primaryMap"})));
			{
				int _g = 0;
				int _g1 = redundantNumber;
				// One pick per round; a round that finds no hero on the primary map adds nothing,
				// so the result can hold fewer ids than asked.
				while (((_g < _g1))) {
					 ++ _g;
					int smallest = -1;
					{
						int _g2 = 0;
						global::haxe.root.Array _g3 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(tempHeroes);
						while (((_g2 < _g3.length))) {
							string id = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
							 ++ _g2;
							object hero = global::haxe.root.Reflect.@field(tempHeroes, id);
							if (global::haxe.root.Reflect.hasField(hero, "mapId")) {
								global::haxe.root.Reflect.@field(tempHeroes, id);
								// Only heroes whose mapId equals self.primaryMap can be picked.
								if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)), primaryMap)) {
									if (( smallest == -1 )) {
										smallest = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id))) );
									}
									else {
										// Both heroes' defs must exist or the method throws; the
										// defs are looked up but not used further in the
										// comparison.
										object defId = _gthis.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(tempHeroes, id), "defId", 1461859584, true))}));
										if (defId == null) {
											throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:323: characters 42-99)");
										}
										object defId1 = _gthis.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.@field(tempHeroes, global::haxe.root.Std.@string(((object) (smallest) ))), "defId", 1461859584, true))}));
										if (defId1 == null) {
											throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:324: characters 51-115)");
										}
										// Strictly lower fusionCounter replaces the current pick,
										// so on a tie the hero met first in orderedKeys order
										// stays.
										if (( ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(tempHeroes, id), "fusionCounter", 245947224, true)) ) < ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.@field(tempHeroes, global::haxe.root.Std.@string(((object) (smallest) ))), "fusionCounter", 245947224, true)) ) )) {
											smallest = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(id))) );
										}
									}
								}
							}
						}
					}
					// Example: counts {3: 2, 5: 0, 8: 1} with redundantNumber 2 picks 5, then 8.
					if (( smallest != -1 )) {
						redundantIds.push(((object) (smallest) ));
						global::haxe.root.Reflect.deleteField(tempHeroes, global::haxe.root.Std.@string(((object) (smallest) )));
					}
				}
			}
			int index = 0;
			while (((index < redundantIds.length))) {
				int heroId = ((int) (global::haxe.lang.Runtime.toInt(redundantIds.__get(index))) );
				// Moving starts only after every pick is made, so the picking loop never sees
				// storage changing.
				this.context.modules.heroes.moveHeroToStorage(time, heroId);
				 ++ index;
			}
			return redundantIds;
			}
		}
		
		
		/// <summary>
		/// Frees a hero from every duty: removes it from any map, clears any squad that holds it
		/// and clears the first clan-war squad slot that holds it. The hero record itself stays.
		/// </summary>
		public virtual void moveHeroToStorage(double time, int heroId) {
			unchecked {
			global::rambo.modules.HeroesModule _gthis = this;
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:347: characters 19-66)");
			}
			// Throws when self.userId is missing, before anything is changed.
			if (global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"}))) == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:348: characters 21-60)");
			}
			// Only a hero with a mapItemId is on a map; otherwise the map steps are skipped.
			if (global::haxe.root.Reflect.hasField(hero, "mapItemId")) {
				int heroMapItemId = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hero, "mapItemId", 1810434954, true))) );
				// A map item with no mapId is handled only through the server: a removeCarrierHero
				// command plus deleting the three placement fields here, with no bonus applied.
				if (global::haxe.lang.Runtime.toString(_gthis.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapId"}))) == null) {
					_gthis.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("removeCarrierHero", new global::haxe.root.Array(new object[]{heroMapItemId})));
					_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapItemId"}));
					_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapId"}));
					_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
				}
				else {
					string heroMapId = global::haxe.lang.Runtime.toString(_gthis.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "mapId"})));
					if (heroMapId == null) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:353: characters 28-81)");
					}
					string playerMapId = global::haxe.lang.Runtime.toString(_gthis.context.mapStorage._get(new global::haxe.root.Array(new object[]{"id"})));
					if (playerMapId == null) {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:355: characters 29-62)");
					}
					// When the hero's map is the one loaded in mapStorage, the item is deleted
					// there at once.
					if (string.Equals(heroMapId, playerMapId)) {
						_gthis.context.mapStorage.deleteItem(heroMapItemId);
					}
					else {
						// Otherwise a clearHero service change aimed at the hero's map, carrying
						// the map item id, is queued so that the map is cleared where it lives.
						_gthis.context.storage.changes.push(global::elravan.core.Change.CreateService("clearHero", "map", heroMapId, new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{2069636348}, new double[]{((double) (heroMapItemId) )})));
					}
					// Both map cases then go through removeHeroFromMap, which applies the bonus
					// and deletes the placement fields.
					_gthis.removeHeroFromMap(time, heroId);
				}
			}
			// Squads are keyed by id; every squad linked to this hero loses the link, and the
			// hero's placeTime is deleted with it.
			object squadsDyn = _gthis.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
			if (squadsDyn != null) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(squadsDyn);
					while (((_g < _g1.length))) {
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						object squadDyn = global::haxe.root.Reflect.@field(squadsDyn, key);
						if ((global::haxe.root.Reflect.hasField(squadDyn, "heroId") && ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squadDyn, "heroId", 138734197, true)) == heroId ))) {
							_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "squads", key, "heroId"}));
							_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "placeTime"}));
						}
					}
				}
			}
			// Clan-war squads are grouped by war key and then by squad key, one level deeper than
			// self.squads.
			object clanWarSquadsDyn = _gthis.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanWarSquads"}));
			if (clanWarSquadsDyn != null) {
				{
					bool isPlaced = false;
					{
						int _g = 0;
						global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(clanWarSquadsDyn);
						while (((_g < _g1.length))) {
							string warKey = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							 ++ _g;
							object squadsDyn1 = global::haxe.root.Reflect.@field(clanWarSquadsDyn, warKey);
							{
								int _g2 = 0;
								global::haxe.root.Array _g3 = global::haxe.root.Reflect.fields(squadsDyn1);
								while (((_g2 < _g3.length))) {
									string key = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
									 ++ _g2;
									object squadDyn = global::haxe.root.Reflect.@field(squadsDyn1, key);
									if (global::haxe.root.Reflect.hasField(squadDyn, "heroId")) {
										global::haxe.root.Reflect.@field(squadsDyn1, key);
										if (( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squadDyn, "heroId", 138734197, true)) == heroId )) {
											isPlaced = true;
											_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "clanWarSquads", warKey, key, "heroId"}));
										}
									}
									// Both loops stop after the first match, so at most one
									// clan-war slot is cleared per call.
									if (isPlaced) {
										break;
									}
								}
							}
							if (isPlaced) {
								break;
							}
						}
					}
				}
			}
			}
		}
		
		
		/// <summary>
		/// Computes a hero's damage and health at a given level and fusion count from the def's
		/// baseStats and the growth rates in defs commonVariables, kept to one or two leading
		/// digits. Returns {damage, health}.
		/// </summary>
		public virtual object calculateHeroStats(object heroDef, int level, int fusionCount) {
			object commonSettings = this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables"}));
			// Health grows as base * levelGrowth^level * fusionGrowth^fusionCount; e.g. base 100,
			// levelGrowth 1.1, level 10, fusionGrowth 1 gives about 259.4.
			double newHealth = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(heroDef, "baseStats", 334504014, true), "health", 2097555612, true)) ) * global::System.Math.Pow(global::haxe.lang.Runtime.getField_f(commonSettings, "levelGrowth", 1664102635, true), ((double) (level) )) * global::System.Math.Pow(global::haxe.lang.Runtime.getField_f(commonSettings, "fusionGrowth", 2050703211, true), ((double) (fusionCount) ));
			// Multiplying the natural log by this constant gives log base 10, so this is
			// log10(health / 30).
			double healthMagnitude = global::System.Math.Log(newHealth / 30.0) * 0.43429448190325176;
			int truncatedHealth = global::haxe.root.Math.round(newHealth / global::System.Math.Pow(10.0, ((double) (((int) (global::System.Math.Floor(global::System.Math.Abs(healthMagnitude))) ) * (( healthMagnitude < 0.0 ) ? -1 : 1))) ));
			// Example: health 4567 gives log10(152.2) = 2.18, floored to 2, so 4567 / 100 = 45.67
			// rounds to 46 and then times 100 gives 4600.
			int resultHealth = truncatedHealth * ((int) (global::System.Math.Pow(10.0, ((double) (((int) (global::System.Math.Floor(global::System.Math.Abs(healthMagnitude))) ) * (( healthMagnitude < 0.0 ) ? -1 : 1))) )) );
			// Damage uses the same growth as health, times the def's burst when present or 1 when
			// not.
			double burst = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(heroDef, "baseStats", 334504014, true), "damage", 501518447, true)) ) * ( global::haxe.root.Reflect.hasField(heroDef, "burst") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(heroDef, "burst", 988919200, true)) : 1 ) * global::System.Math.Pow(global::haxe.lang.Runtime.getField_f(commonSettings, "levelGrowth", 1664102635, true), ((double) (level) )) * global::System.Math.Pow(global::haxe.lang.Runtime.getField_f(commonSettings, "fusionGrowth", 2050703211, true), ((double) (fusionCount) ));
			double burstMagnitude = global::System.Math.Log(burst / 30.0) * 0.43429448190325176;
			int truncatedValue = global::haxe.root.Math.round(burst / global::System.Math.Pow(10.0, ((double) (((int) (global::System.Math.Floor(global::System.Math.Abs(burstMagnitude))) ) * (( burstMagnitude < 0.0 ) ? -1 : 1))) ));
			int resultValue = truncatedValue * ((int) (global::System.Math.Pow(10.0, ((double) (((int) (global::System.Math.Floor(global::System.Math.Abs(burstMagnitude))) ) * (( burstMagnitude < 0.0 ) ? -1 : 1))) )) );
			// Result fields: damage holds the rounded burst value and health the rounded health.
			return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{501518447, 2097555612}, new double[]{((double) (resultValue) ), ((double) (resultHealth) )});
		}
		
		
		/// <summary>
		/// Throws when a hero cannot take a new duty: it does not exist, it is on a map (has a
		/// mapItemId) or a squad in self.squads links to it.
		/// </summary>
		public virtual void checkHeroAvailability(int heroId) {
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:423: characters 19-66)");
			}
			if (global::haxe.root.Reflect.hasField(hero, "mapItemId")) {
				throw global::haxe.lang.HaxeException.wrap("герой уже занят");
			}
			// A missing squads object means no squads, so the check passes.
			object squadsDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
			if (squadsDyn != null) {
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(squadsDyn);
					while (((_g < _g1.length))) {
						string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						object squadDyn = global::haxe.root.Reflect.@field(squadsDyn, key);
						if ((global::haxe.root.Reflect.hasField(squadDyn, "heroId") && ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squadDyn, "heroId", 138734197, true)) == heroId ))) {
							throw global::haxe.lang.HaxeException.wrap("Герой установлен в скваде");
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Returns the strength of one skill effect at a given fusion count. The effect is picked
		/// by index from defs heroSkills.&lt;skillId&gt;.effects and its kind by the name of its
		/// first field.
		/// </summary>
		public virtual double calculateSkillPower(string skillId, int fusionCounter, int effectIndex) {
			global::haxe.root.Array effects = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroSkills", skillId, "effects"}))) );
			global::haxe.root.Array power = null;
			if (effects != null) {
				power = effects;
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:459: characters 15-67)");
			}
			// The index is not checked against the effects list here.
			object effect = power.__get(effectIndex);
			// Each case reads the object under its own kind name, e.g. {unitBoost: {multiplier:
			// [...]}}.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0))) {
				case "abilAddBoost":
				{
					object boost = global::haxe.lang.Runtime.getField(effect, "abilAddBoost", 622336102, true);
					global::haxe.root.Array addition = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost, "addition", 675245308, true)) );
					// Additive effects use an addition list with the same clamping as the
					// multipliers below, and the int found is returned as a double.
					return ( fusionCounter >= addition.length ) ? global::haxe.lang.Runtime.toInt(addition.__get(addition.length - 1)) : global::haxe.lang.Runtime.toInt(addition.__get(fusionCounter));
				}
				
				case "abilMultBoost":
				{
					object boost1 = global::haxe.lang.Runtime.getField(effect, "abilMultBoost", 1629511023, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost1, "multiplier", 18409345, true)) );
					// Lists are indexed by fusionCounter and clamped to the last entry: with [1,
					// 1.2, 1.5], count 1 gives 1.2 and count 5 gives 1.5.
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "energyGainIncrease":
				{
					object boost2 = global::haxe.lang.Runtime.getField(effect, "energyGainIncrease", 2084962377, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost2, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "explodeOnDeathBoost":
				{
					// This effect kind always reports 0.
					return ((double) (0) );
				}
				
				case "rangeBuildingBoost":
				{
					object boost3 = global::haxe.lang.Runtime.getField(effect, "rangeBuildingBoost", 1528064018, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost3, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "resGenIncrease":
				{
					object boost4 = global::haxe.lang.Runtime.getField(effect, "resGenIncrease", 664142578, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost4, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "rewardIncrease":
				{
					object boost5 = global::haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost5, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "safeboxIncrease":
				{
					object boost6 = global::haxe.lang.Runtime.getField(effect, "safeboxIncrease", 741397696, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost6, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				case "unitBoost":
				{
					object boost7 = global::haxe.lang.Runtime.getField(effect, "unitBoost", 903556607, true);
					global::haxe.root.Array multiplier = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(boost7, "multiplier", 18409345, true)) );
					return ( fusionCounter >= multiplier.length ) ? global::haxe.lang.Runtime.toDouble(multiplier.__get(multiplier.length - 1)) : global::haxe.lang.Runtime.toDouble(multiplier.__get(fusionCounter));
				}
				
				default:
				{
					// An unknown kind throws.
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
		}
		
		
		/// <summary>
		/// Level cap for a fusion count: heroFuses[fuse].maxHeroLevel minus one, so maxHeroLevel 10
		/// gives 9. The result is used as an index into heroBoostLevels.
		/// </summary>
		public virtual int getMaxHeroLevel(int fuse) {
			return ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) ).__get(fuse), "maxHeroLevel", 1178174438, true)) ) - 1;
		}
		
		
		/// <summary>
		/// Raises a hero's exp and level by spending consumables and sacrificing other heroes, and
		/// returns the calculateHeroBoost result. Nothing is changed until that calculation passes
		/// its checks.
		/// </summary>
		public virtual object boostHero(int heroId, object consumables, global::haxe.root.Array heroes, double time, bool spendReal) {
			object res = this.calculateHeroBoost(heroId, consumables, heroes);
			// The bucks cost comes from the calculation; spendReal is passed on to the player
			// module unchanged.
			this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("bucks", ((object) (((int) (global::haxe.lang.Runtime.getField_f(res, "cost", 1103412813, true)) )) )), global::rambo.ResourceChangeReason.HeroBoost(global::haxe.root.Std.@string(((object) (heroId) ))), ((object) (spendReal) ));
			// newExp in the result is the capped total exp, and is written as it stands.
			object newExp = global::haxe.lang.Runtime.getField_f(res, "newExp", 1905750045, true);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "exp"}), newExp);
			object newLevel = global::haxe.lang.Runtime.getField_f(res, "newLevel", 363682052, true);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "level"}), newLevel);
			// Clan members also send heroId, new exp and new level to the server.
			if (global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "clanId"}))) != null) {
				this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("boostClanHero", new global::haxe.root.Array(new object[]{heroId, global::haxe.lang.Runtime.getField_f(res, "newExp", 1905750045, true), global::haxe.lang.Runtime.getField_f(res, "newLevel", 363682052, true)})));
			}
			{
				// Every consumable id in the request is taken from stock, including ids that gave
				// no exp because their def had none.
				int _g = 0;
				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
				while (((_g < _g1.length))) {
					string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++ _g;
					this.removeHeroBoostConsumable(id, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(consumables, id))) ));
				}
			}
			{
				// Sacrificed heroes are freed from duties and then deleted; their exp was already
				// counted by calculateHeroBoost before this.
				int _g = 0;
				while (((_g < heroes.length))) {
					int hId = ((int) (global::haxe.lang.Runtime.toInt(heroes.__get(_g))) );
					 ++ _g;
					this.removeHero(hId, time);
				}
			}
			// The BoostHero event carries the number of levels gained, newLevel minus oldLevel.
			this.context.commandEvents.events.push(global::rambo.Event.BoostHero(heroId, ( ((int) (global::haxe.lang.Runtime.getField_f(res, "newLevel", 363682052, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(res, "oldLevel", 1496199005, true)) ) )));
			// Reaching the level cap for the current fusion count starts the fuse tutorial for
			// this hero.
			if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(res, "maxLevelReached", 235029042, true))) {
				this.context.modules.tutorial.tryStartHeroFuseTutor(heroId);
			}
			return res;
		}
		
		
		/// <summary>
		/// Frees the hero from every duty first so that maps and squads hold no reference to it,
		/// then deletes its whole record.
		/// </summary>
		public virtual void removeHero(int heroId, double time) {
			this.moveHeroToStorage(time, heroId);
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
		}
		
		
		/// <summary>
		/// Exp that sacrificing this hero would give: a base value, a share of its exp, and the
		/// part values of past fusions and of stored parts for its def.
		/// </summary>
		public virtual int calculateHeroSacrificeExp(int heroId) {
			unchecked {
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:506: characters 19-66)");
			}
			int heroFuse = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
			global::haxe.root.Array partSettings = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroPartSettings"}))) );
			// Part settings are indexed by the sacrificed hero's own fusion count.
			global::haxe.root.Array partsArr = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(partSettings.__get(heroFuse), "requiredParts", 1981421377, true)) );
			int partExp = ((int) (global::haxe.lang.Runtime.getField_f(partSettings.__get(heroFuse), "partSacrificeExp", 483365375, true)) );
			int exp = ((int) (global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "defaultHeroSacrificeExp"})))) );
			// Example: default 10 and a 0.5 multiplier on exp 200 give 10 + 100 = 110.
			exp += ((int) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) ) * global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "heroSacrificeExpMultiplier"}))) )) );
			{
				int _g = 0;
				int _g1 = heroFuse;
				// Each past fusion i adds requiredParts[i] * partExp; with fusionCounter 2,
				// requiredParts [3, 5] and partExp 4 that is 12 + 20, giving 142.
				while (((_g < _g1))) {
					int i = _g++;
					exp += ( ((int) (global::haxe.lang.Runtime.toInt(partsArr.__get(i))) ) * partExp );
				}
			}
			object defId = global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true);
			// Loose parts for the hero's def also count; 2 stored parts add 8, giving 150. A
			// missing entry adds nothing.
			object heroPartsDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroParts", global::haxe.lang.Runtime.toString(defId)}));
			if (heroPartsDyn == null) {
				exp += ( 0 * partExp );
			}
			else {
				exp += ( ((int) (global::haxe.lang.Runtime.toInt(heroPartsDyn)) ) * partExp );
			}
			return exp;
			}
		}
		
		
		/// <summary>
		/// Works out, without writing, how far a hero's exp and level rise from the given
		/// consumables and sacrificed heroes, and the bucks cost. Returns newLevel, cost, oldExp,
		/// oldLevel, newExp and maxLevelReached.
		/// </summary>
		public virtual object calculateHeroBoost(int heroId, object consumables, global::haxe.root.Array heroes) {
			unchecked {
			// At least one consumable or one sacrificed hero must be given.
			if (( global::haxe.root.Reflect.fields(consumables).length == 0 ) && ( heroes.length == 0 )) {
				throw global::haxe.lang.HaxeException.wrap("не выбраны расходники или герои для жертвы");
			}
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:531: characters 19-66)");
			}
			int fuseLevel = this.getMaxHeroLevel(((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) ));
			// A hero already at the cap for its fusion count cannot be boosted and must be fused
			// first.
			if (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) ) >= fuseLevel )) {
				throw global::haxe.lang.HaxeException.wrap("герой достиг максимального уровня");
			}
			int exp = 0;
			{
				int _g = 0;
				global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(consumables);
				while (((_g < _g1.length))) {
					string id = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++ _g;
					object itemExp = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id, "exp"}));
					// Consumable ids without an exp entry in defs give no exp, and count times exp
					// is added for the rest.
					if (itemExp != null) {
						exp += ( ((int) (global::haxe.lang.Runtime.toInt(itemExp)) ) * ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(consumables, id))) ) );
					}
				}
			}
			{
				int _g = 0;
				while (((_g < heroes.length))) {
					int sacrificeHeroId = ((int) (global::haxe.lang.Runtime.toInt(heroes.__get(_g))) );
					 ++ _g;
					exp += this.calculateHeroSacrificeExp(sacrificeHeroId);
				}
			}
			object totalCost = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Array heroBoostLevels = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostLevels"}))) );
			// Total exp is capped at the threshold of the cap level, so exp beyond what reaching
			// the cap needs is lost.
			int maxExp = ((int) (global::System.Math.Min(((double) (( ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) ) + exp )) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(heroBoostLevels.__get(fuseLevel), "requiredExp", 231610494, true)) )) ))) );
			int newLevel = ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) );
			int newExp = ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) );
			// Walks level by level, charging each level's boostCost in proportion to the share of
			// that level's exp gained.
			while (( newLevel < fuseLevel )) {
				object currentBoostLevel = heroBoostLevels.__get(newLevel);
				object nextBoostLevel = heroBoostLevels.__get(( newLevel + 1 ));
				// Example: level 2, exp 250, thresholds [0, 100, 200, 400, 800], cap 4 and gained
				// exp 300 give maxExp 550; at level 2 the span is 400 - 200 = 200.
				int expDiff = ( ((int) (global::haxe.lang.Runtime.getField_f(nextBoostLevel, "requiredExp", 231610494, true)) ) - ((int) (global::haxe.lang.Runtime.getField_f(currentBoostLevel, "requiredExp", 231610494, true)) ) );
				int currentLevelMaxExp = ((int) (global::System.Math.Min(((double) (maxExp) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(nextBoostLevel, "requiredExp", 231610494, true)) )) ))) );
				int expDiffNew = ( currentLevelMaxExp - newExp );
				// 150 of that 200 is gained, so boostCost[2] is scaled by 0.75; at level 3 the
				// span is 400 and 150 is gained, so boostCost[3] is scaled by 0.375.
				object currentCost = ResourceTools.mul(global::haxe.lang.Runtime.getField(currentBoostLevel, "boostCost", 121364240, true), ((double) (expDiffNew) ) / ((double) (expDiff) ));
				totalCost = ResourceTools.@add(totalCost, currentCost);
				newExp += expDiffNew;
				// The walk stops at the level where exp runs out, 3 in the example, which becomes
				// newLevel; it carries on only when the next threshold is fully reached.
				if (( maxExp < ((int) (global::haxe.lang.Runtime.getField_f(nextBoostLevel, "requiredExp", 231610494, true)) ) )) {
					break;
				}
				 ++newLevel;
			}
			// Only the bucks part of the summed cost is returned.
			int cost = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(totalCost, "bucks"));
			int oldExp = ((int) (global::haxe.lang.Runtime.getField_f(hero, "exp", 5049501, true)) );
			int oldLevel = ((int) (global::haxe.lang.Runtime.getField_f(hero, "level", 1919096196, true)) );
			// maxLevelReached is true when the walk ends exactly at the cap; newExp holds maxExp.
			return new global::haxe.lang.DynamicObject(new int[]{235029042}, new object[]{( newLevel == fuseLevel )}, new int[]{363682052, 1103412813, 1395772982, 1496199005, 1905750045}, new double[]{((double) (newLevel) ), ((double) (cost) ), ((double) (oldExp) ), ((double) (oldLevel) ), ((double) (maxExp) )});
			}
		}
		
		
		/// <summary>
		/// Adds count to the stock of one consumable, treating a missing entry as 0, and emits an
		/// event with the consumable's def type.
		/// </summary>
		public virtual void addHeroBoostConsumables(string id, int count) {
			object prevCount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), ((object) (( ( prevCount != null ) ? ((int) (global::haxe.lang.Runtime.toInt(prevCount)) ) : 0 ) + count) ));
			string consumableType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id, "type"})));
			if (consumableType == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:585: characters 59-113)");
			}
			this.context.commandEvents.events.push(global::rambo.Event.GainHeroBoostConsumables(consumableType, count));
		}
		
		
		/// <summary>
		/// Sells value units of a consumable: takes them from stock and pays sellCost times value
		/// through the player module.
		/// </summary>
		public virtual void sellHeroBoostConsumable(string id, int value) {
			object itemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroBoostConsumables", id}));
			if (itemDef == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:590: characters 20-69)");
			}
			object storageItemDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			int remainder = (( storageItemDyn != null ) ? ((int) (global::haxe.lang.Runtime.toInt(storageItemDyn)) ) : 0);
			remainder -= value;
			// Selling more than held throws before stock or resources change.
			if (( remainder < 0 )) {
				throw global::haxe.lang.HaxeException.wrap("Попытка продать больше материалов, чем имеется");
			}
			// An emptied stock entry is deleted rather than left at 0.
			if (( remainder > 0 )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), ((object) (remainder) ));
			}
			else {
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			}
			this.context.modules.player.addResources(ResourceTools.mul(global::haxe.lang.Runtime.getField(itemDef, "sellCost", 605071103, true), value), global::rambo.ResourceChangeReason.HeroBoostConsumableSell(id));
		}
		
		
		/// <summary>
		/// Takes amount units of a consumable from stock, throwing with the held and wanted counts
		/// when short. An entry that reaches 0 is deleted.
		/// </summary>
		public virtual void removeHeroBoostConsumable(string id, int amount) {
			object prevAmount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			int actualAmount = (( prevAmount != null ) ? ((int) (global::haxe.lang.Runtime.toInt(prevAmount)) ) : 0);
			// A missing entry counts as 0, so asking for 0 of an unknown id passes and only
			// deletes a key that was not there.
			if (( actualAmount < amount )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Нехватает расходника ", id), " ("), global::haxe.lang.Runtime.toString(((object) (actualAmount) ))), " < "), global::haxe.lang.Runtime.toString(((object) (amount) ))), ")"));
			}
			int newAmount = ( actualAmount - amount );
			if (( newAmount == 0 )) {
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}));
			}
			else {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", id}), ((object) (newAmount) ));
			}
		}
		
		
		/// <summary>
		/// Adds hero parts for a def and turns each full set of partCount parts into a new hero,
		/// keeping the rest. Returns {kind, heroId, amount}.
		/// </summary>
		public virtual object addHeroParts(string heroDefId, int addedAmount) {
			object prevPartsDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroParts", heroDefId}));
			int prevParts = (( prevPartsDyn != null ) ? ((int) (global::haxe.lang.Runtime.toInt(prevPartsDyn)) ) : 0);
			int totalParts = ( prevParts + addedAmount );
			this.context.defs._get(new global::haxe.root.Array(new object[]{"heroPartSettings"}));
			// Default result: AddedParts, heroId -1 and amount equal to the parts added.
			object result = new global::haxe.lang.DynamicObject(new int[]{1191829844}, new object[]{global::rambo.modules.AddHeroPartsResultKind.AddedParts}, new int[]{138734197, 1426264536}, new double[]{-1.0, ((double) (addedAmount) )});
			// Example: 3 held plus 8 added with partCount 5 makes one hero and leaves 6 - 5 = 1
			// stored.
			while (( totalParts > 0 )) {
				object partCountDyn = this.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", heroDefId, "partCount"}));
				int partCount = 0;
				if (partCountDyn != null) {
					partCount = ((int) (global::haxe.lang.Runtime.toInt(partCountDyn)) );
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:641: characters 27-79)");
				}
				// A remainder below partCount stays stored as parts.
				if (( totalParts < partCount )) {
					break;
				}
				totalParts -= partCount;
				// Several heroes can be made in one call; the result keeps only the id of the last
				// one.
				global::haxe.lang.Runtime.setField_f(result, "heroId", 138734197, ((double) (this.addHero(heroDefId, null)) ));
				global::haxe.lang.Runtime.setField(result, "kind", 1191829844, ((object) (global::rambo.modules.AddHeroPartsResultKind.AddedHero) ));
			}
			// An exact use-up deletes the entry when parts were stored before; when none were, the
			// entry never existed and nothing is deleted.
			if (( totalParts == 0 )) {
				if (( prevParts > 0 )) {
					this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroParts", heroDefId}));
				}
			}
			else {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroParts", heroDefId}), ((object) (totalParts) ));
			}
			return result;
		}
		
		
		/// <summary>
		/// Turns an addHeroParts result into a record of heroId, defId, wholeHero, amount and a
		/// kind object.
		/// </summary>
		public virtual object convertAddHeroPartsResult(object heroId, string defId, bool wholeHero, object result) {
			object kind = null;
			// Each of the two kind indices becomes an object with a single true flag; any other
			// index leaves kind null.
			switch (((global::rambo.modules.AddHeroPartsResultKind) (global::haxe.lang.Runtime.getField(result, "kind", 1191829844, true)) ).index) {
				case 0:
				{
					kind = new global::haxe.lang.DynamicObject(new int[]{1315173440}, new object[]{true}, new int[]{}, new double[]{});
					break;
				}
				
				case 1:
				{
					kind = new global::haxe.lang.DynamicObject(new int[]{697407706}, new object[]{true}, new int[]{}, new double[]{});
					break;
				}
				
			}
			int amount = ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) );
			// amount is taken from the result while heroId, defId and wholeHero come from the
			// arguments.
			return new global::haxe.lang.DynamicObject(new int[]{138734197, 142895325, 1461859584, 1483513041}, new object[]{heroId, kind, defId, wholeHero}, new int[]{1426264536}, new double[]{((double) (amount) )});
		}
		
		
		/// <summary>
		/// Marks a hero dead until time plus the death cooldown of heroFuses at its current fusion
		/// count.
		/// </summary>
		public virtual void markHeroDead(double time, int heroId) {
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
			if (hero == null) {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:680: characters 19-66)");
			}
			int fuse = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
			global::haxe.root.Array fuses = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) );
			// Unlike calculateHeroFuseCost this uses the entry for the current count, not the next
			// one.
			double deathEndTime = time + ((int) (global::haxe.lang.Runtime.getField_f(fuses.__get(fuse), "deathCooldown", 723708671, true)) );
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}), ((object) (deathEndTime) ));
		}
		
		
		/// <summary>
		/// Ends a hero's death at once, charging real currency for the time left; throws when the
		/// hero is not dead.
		/// </summary>
		public virtual void speedUpHeroDeath(double time, int heroId) {
			object deathEndTimeDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
			double deathEndTime = 0;
			if (deathEndTimeDyn != null) {
				deathEndTime = global::haxe.lang.Runtime.toDouble(deathEndTimeDyn);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:687: characters 22-82)");
			}
			// Remaining time is cut to an int; a death already past its end is cleared for free.
			int remainingTime = ((int) (( deathEndTime - time )) );
			if (( remainingTime > 0 )) {
				object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
				if (hero == null) {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:690: characters 23-70)");
				}
				int fuse = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
				global::haxe.root.Array fuses = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"heroFuses"}))) );
				// The resource exchange module prices the remaining time, given the full cooldown
				// of the hero's fusion entry as the second figure.
				int cost = this.context.modules.resourceExchange.exchangeTime(remainingTime, ((int) (global::haxe.lang.Runtime.getField_f(fuses.__get(fuse), "deathCooldown", 723708671, true)) ));
				global::rambo.ResourceChangeReason reason = global::rambo.ResourceChangeReason.HeroDeathSpeedup(global::haxe.root.Std.@string(((object) (heroId) )));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (cost) )), reason, null);
			}
			// Cleared in both cases, so after this call the hero is alive.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
		}
		
		
		/// <summary>
		/// Clears the death mark with no cost and no check, and does nothing to a living hero.
		/// </summary>
		public virtual void reviveHero(int heroId) {
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
		}
		
		
		/// <summary>
		/// Clears a hero's death once the current time has reached deathEndTime; earlier calls
		/// throw and a hero not marked dead throws too.
		/// </summary>
		public virtual void tickHeroDeath(double time, int heroId) {
			object deathEndTimeDyn = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
			double deathEndTime = 0;
			if (deathEndTimeDyn != null) {
				deathEndTime = global::haxe.lang.Runtime.toDouble(deathEndTimeDyn);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/HeroesModule.hx:704: characters 22-82)");
			}
			// Reaching the end time exactly counts as done.
			if (( time < deathEndTime )) {
				throw global::haxe.lang.HaxeException.wrap("Время истечения смерти героя ещё не пришло");
			}
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) )), "deathEndTime"}));
		}
		
		
		/// <summary>
		/// Lets context be set by field name; the case hash stands for context and any other field
		/// goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::rambo.Context) (value) );
					return value;
				}
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Lets a field be read by name: each method name gives a Closure bound to this instance,
		/// context gives the field and anything else goes to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 2099570109:
				{
					return new global::haxe.lang.Closure(this, "tickHeroDeath", 2099570109);
				}
				
				case 1265609967:
				{
					return new global::haxe.lang.Closure(this, "reviveHero", 1265609967);
				}
				
				case 1250239160:
				{
					return new global::haxe.lang.Closure(this, "speedUpHeroDeath", 1250239160);
				}
				
				case 1214875883:
				{
					return new global::haxe.lang.Closure(this, "markHeroDead", 1214875883);
				}
				
				case 152506869:
				{
					return new global::haxe.lang.Closure(this, "convertAddHeroPartsResult", 152506869);
				}
				
				case 2029830245:
				{
					return new global::haxe.lang.Closure(this, "addHeroParts", 2029830245);
				}
				
				case 673884392:
				{
					return new global::haxe.lang.Closure(this, "removeHeroBoostConsumable", 673884392);
				}
				
				case 1629373018:
				{
					return new global::haxe.lang.Closure(this, "sellHeroBoostConsumable", 1629373018);
				}
				
				case 157971688:
				{
					return new global::haxe.lang.Closure(this, "addHeroBoostConsumables", 157971688);
				}
				
				case 132424323:
				{
					return new global::haxe.lang.Closure(this, "calculateHeroBoost", 132424323);
				}
				
				case 71266828:
				{
					return new global::haxe.lang.Closure(this, "calculateHeroSacrificeExp", 71266828);
				}
				
				case 1110078046:
				{
					return new global::haxe.lang.Closure(this, "removeHero", 1110078046);
				}
				
				case 176314557:
				{
					return new global::haxe.lang.Closure(this, "boostHero", 176314557);
				}
				
				case 1763957148:
				{
					return new global::haxe.lang.Closure(this, "getMaxHeroLevel", 1763957148);
				}
				
				case 118681018:
				{
					return new global::haxe.lang.Closure(this, "calculateSkillPower", 118681018);
				}
				
				case 694097117:
				{
					return new global::haxe.lang.Closure(this, "checkHeroAvailability", 694097117);
				}
				
				case 1425535359:
				{
					return new global::haxe.lang.Closure(this, "calculateHeroStats", 1425535359);
				}
				
				case 35587541:
				{
					return new global::haxe.lang.Closure(this, "moveHeroToStorage", 35587541);
				}
				
				case 429070268:
				{
					return new global::haxe.lang.Closure(this, "moveRedundantHeroesToStorage", 429070268);
				}
				
				case 1404876948:
				{
					return new global::haxe.lang.Closure(this, "removeHeroFromMap", 1404876948);
				}
				
				case 1008504484:
				{
					return new global::haxe.lang.Closure(this, "applyResGeneratorHeroBonus", 1008504484);
				}
				
				case 166810236:
				{
					return new global::haxe.lang.Closure(this, "getResGeneratorHeroBonus", 166810236);
				}
				
				case 2017384317:
				{
					return new global::haxe.lang.Closure(this, "clearHeroesFromMap", 2017384317);
				}
				
				case 781074515:
				{
					return new global::haxe.lang.Closure(this, "getHeroOfSquad", 781074515);
				}
				
				case 936360419:
				{
					return new global::haxe.lang.Closure(this, "setHeroToSquad", 936360419);
				}
				
				case 423217249:
				{
					return new global::haxe.lang.Closure(this, "placeHero", 423217249);
				}
				
				case 500185147:
				{
					return new global::haxe.lang.Closure(this, "fuseHero", 500185147);
				}
				
				case 835755822:
				{
					return new global::haxe.lang.Closure(this, "calculateHeroFuseCost", 835755822);
				}
				
				case 21527227:
				{
					return new global::haxe.lang.Closure(this, "addHero", 21527227);
				}
				
				case 458338820:
				{
					return new global::haxe.lang.Closure(this, "incrementHeroId", 458338820);
				}
				
				case 427267567:
				{
					return this.context;
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Calls a method by name with arguments in an array, converting each to the type the
		/// method takes; methods returning values are boxed and returned.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 2099570109:
				{
					this.tickHeroDeath(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 1265609967:
				{
					this.reviveHero(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
					break;
				}
				
				case 1250239160:
				{
					this.speedUpHeroDeath(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 1214875883:
				{
					this.markHeroDead(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 152506869:
				{
					return this.convertAddHeroPartsResult(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), dynargs.__get(3));
				}
				
				case 2029830245:
				{
					return this.addHeroParts(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
				}
				
				case 673884392:
				{
					this.removeHeroBoostConsumable(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 1629373018:
				{
					this.sellHeroBoostConsumable(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 157971688:
				{
					this.addHeroBoostConsumables(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 132424323:
				{
					return this.calculateHeroBoost(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), dynargs.__get(1), ((global::haxe.root.Array) (dynargs.__get(2)) ));
				}
				
				case 71266828:
				{
					return ((object) (this.calculateHeroSacrificeExp(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ))) );
				}
				
				case 1110078046:
				{
					this.removeHero(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				case 176314557:
				{
					return this.boostHero(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), dynargs.__get(1), ((global::haxe.root.Array) (dynargs.__get(2)) ), global::haxe.lang.Runtime.toDouble(dynargs.__get(3)), global::haxe.lang.Runtime.toBool(dynargs.__get(4)));
				}
				
				case 1763957148:
				{
					return ((object) (this.getMaxHeroLevel(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ))) );
				}
				
				case 118681018:
				{
					return ((object) (this.calculateSkillPower(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ))) );
				}
				
				case 694097117:
				{
					this.checkHeroAvailability(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ));
					break;
				}
				
				case 1425535359:
				{
					return this.calculateHeroStats(dynargs.__get(0), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
				}
				
				case 35587541:
				{
					this.moveHeroToStorage(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 429070268:
				{
					return this.moveRedundantHeroesToStorage(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
				}
				
				case 1404876948:
				{
					this.removeHeroFromMap(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ));
					break;
				}
				
				case 1008504484:
				{
					this.applyResGeneratorHeroBonus(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), dynargs.__get(2));
					break;
				}
				
				case 166810236:
				{
					return ((object) (this.getResGeneratorHeroBonus(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), global::haxe.lang.Runtime.toDouble(dynargs.__get(3)), dynargs.__get(4), dynargs.__get(5))) );
				}
				
				case 2017384317:
				{
					this.clearHeroesFromMap(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				}
				
				case 781074515:
				{
					return ((object) (this.getHeroOfSquad(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ))) );
				}
				
				case 936360419:
				{
					this.setHeroToSquad(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ));
					break;
				}
				
				case 423217249:
				{
					this.placeHero(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(1))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(2))) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(3))) ));
					break;
				}
				
				case 500185147:
				{
					this.fuseHero(((int) (global::haxe.lang.Runtime.toInt(dynargs.__get(0))) ), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
					break;
				}
				
				case 835755822:
				{
					return this.calculateHeroFuseCost(dynargs.__get(0));
				}
				
				case 21527227:
				{
					return ((object) (this.addHero(global::haxe.lang.Runtime.toString(dynargs.__get(0)), dynargs.__get(1))) );
				}
				
				case 458338820:
				{
					return ((object) (this.incrementHeroId()) );
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			// Methods that return nothing reach here after break, so the call gives null.
			return null;
		}
		
		
		/// <summary>
		/// Adds the one instance field, context, to the field list before the base class adds its
		/// own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
} // end namespace rambo.modules
} // end namespace rambo
