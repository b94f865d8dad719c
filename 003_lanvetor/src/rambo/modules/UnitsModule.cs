/*
 * Manages squads of units trained on training grounds. It works out how many units fit on a ground
 * and what recruiting them costs, then starts training by writing a squad record and a "training"
 * ground state with start and end times. Later it credits trained units in proportion to elapsed
 * time, and can finish, speed up or abort the training. Squad records live in context.storage
 * under self.squads.<groundId>.units with defId, count and trainingCount, while ground states go
 * through context.mapStorage. recruitUnits builds on calculateUnitRecruit and
 * calculateUnitCapacity. The update, speed-up and abort paths all go through updateTraining, and
 * finishTraining moves every remaining trainingCount into count and sets the ground idle.
 */
using System;
using global::haxe.lang;

namespace rambo.modules
{
	public class UnitsModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Constructor that leaves context unset and registers no listener; every method below
		/// dereferences context, so an instance made this way needs context assigned (for example
		/// through __hx_setField) before use.
		/// </summary>
		public UnitsModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		/// <summary>
		/// Normal constructor; the shared static body below does the real setup so the same
		/// initialisation is reachable by name.
		/// </summary>
		public UnitsModule(global::rambo.Context context)
		{
			global::rambo.modules.UnitsModule.__hx_ctor_rambo_modules_UnitsModule(this, context);
		}
		
		/// <summary>
		/// Stores the context first, then adds a TrainingGroundListener to mapStorage; each call
		/// adds another listener, so constructing the module twice on one context registers two.
		/// </summary>
		public static void __hx_ctor_rambo_modules_UnitsModule(global::rambo.modules.UnitsModule __hx_this, global::rambo.Context context)
		{
			__hx_this.context = context;
			context.mapStorage.addChangeListener(new global::rambo.modules.TrainingGroundListener(context));
		}
		
		/// <summary>
		/// Shared game context: defs for static definitions, storage for player data, mapStorage
		/// for map item states and modules for the other game systems called here.
		/// </summary>
		public global::rambo.Context context;
		
		/// <summary>
		/// Returns how many units of unitDef fit on a ground of the given level: (level capacity +
		/// TrainingGroundCapacity perk value) divided as a double by the unit's requiredSpace, then
		/// truncated. Example: capacity 100, perk 20, requiredSpace 7 gives 120 / 7.0 = 17.14, so
		/// 17.
		/// </summary>
		public virtual int calculateUnitCapacity(int groundLevel, object unitDef)
		{
			// Always reads the fixed mapItems.trainingGround definition, not the ground's own
			// defId; recruitUnitsToAllSquads does the reverse and reads the ground's defId.
			object groundDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", "trainingGround"}));
			// A missing definition is not allowed to fall through; the empty branch continues and
			// the else throws a wrapped exception.
			if ((groundDef != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:33: characters 24-87)");
			}
			
			// groundLevel indexes the levels array directly, so it must be a valid index. The perk
			// is read with getPerksValue, unlike getPerksValueFromSelf in recruitUnitsToAllSquads.
			return (int) ((double) ((int) (((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::rambo.CastTools.to_TrainingGroundDef(groundDef), "levels", 609205871, true))).__get(groundLevel), "capacity", 1136329018, true))) + ((int) (this.context.modules.perks.getPerksValue("TrainingGroundCapacity", null))))) / global::haxe.lang.Runtime.toDouble(((int) (global::haxe.lang.Runtime.getField_f(unitDef, "requiredSpace", 975901415, true)))));
		}
		
		
		/// <summary>
		/// Plans a recruitment for ground and unitDefId without changing storage. Returns a dynamic
		/// object with cost, type, duration, count and instantCost, which recruitUnits reads back
		/// by field.
		/// </summary>
		public virtual object calculateUnitRecruit(object ground, string unitDefId, bool instant)
		{
			// The unit definition must exist; its levels array is then indexed by the research
			// level reported by the research module.
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", unitDefId}));
			if ((unitDef != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:39: characters 22-63)");
			}
			
			object unitDefLevel = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true))).__get(this.context.modules.research.getUnitLevel(unitDefId));
			// Starts from the full capacity for the ground's level; the Refill branch below
			// reduces it, and the New and Change branches keep the full value.
			int realCapacity = this.calculateUnitCapacity(((int) (global::haxe.lang.Runtime.getField_f(ground, "level", 1919096196, true))), unitDef);
			// The squad record is keyed by the ground's itemId turned into a string, the same key
			// recruitUnits uses when it writes the record back.
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(ground, "itemId", 151629774, true)))), "units"}));
			object existingSquad = squadData != null ? squadData : null;
			global::rambo.modules._UnitsModule.RecruitType type = null;
			// No squad record on this ground: the recruitment is a brand new squad at full
			// capacity.
			if (existingSquad == null)
			{
				type = global::rambo.modules._UnitsModule.RecruitType.New;
			}
			else if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(existingSquad, "defId", 1461859584, true)), unitDefId))
			{
				// Same unit type already on the ground: only the free room is recruited. Example:
				// capacity 40, count 30, trainingCount 5 gives 40 - (30 + 5) = 5. A full or
				// overfull ground gives 0 or less, which recruitUnits rejects.
				realCapacity -= ((int) (global::haxe.lang.Runtime.getField_f(existingSquad, "count", 1248019663, true))) + (global::haxe.root.Reflect.hasField(existingSquad, "trainingCount") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(existingSquad, "trainingCount", 423710805, true)) : 0);
				type = global::rambo.modules._UnitsModule.RecruitType.Refill;
			}
			else
			{
				// A different unit type is on the ground: the squad will be replaced, so the old
				// type's definition is needed to price the units being given up.
				object currentUnitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(existingSquad, "defId", 1461859584, true))}));
				if ((currentUnitDef != null))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:55: characters 37-87)");
				}
				
				int unitsToRecruit = ((int) (global::haxe.lang.Runtime.getField_f(existingSquad, "count", 1248019663, true)));
				int existingSquadUnits = global::haxe.root.Reflect.hasField(existingSquad, "trainingCount") ? global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(existingSquad, "trainingCount", 423710805, true)) : 0;
				// Change carries the value of the old squad: the old type's buyCost at its current
				// research level times count plus trainingCount. recruitUnits later nets this
				// against the new cost.
				type = global::rambo.modules._UnitsModule.RecruitType.Change(global::rambo.ResourceTools.mul(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(currentUnitDef, "levels", 609205871, true))).__get(this.context.modules.research.getUnitLevel(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(existingSquad, "defId", 1461859584, true)))), "buyCost", 185780403, true), unitsToRecruit + existingSquadUnits));
			}
			
			// Total cost scales buyCost by the number of units actually recruited. Example:
			// buyCost of 10 of a resource with realCapacity 5 gives 50.
			object totalCost = global::rambo.ResourceTools.mul(global::haxe.lang.Runtime.getField(unitDefLevel, "buyCost", 185780403, true), realCapacity);
			int instantCost = 0;
			// For instant recruitment the price in the resource exchange is the resource cost
			// converted by getResourcesCost plus the price of skipping the full training time.
			if (instant)
			{
				instantCost = this.context.modules.resourceExchange.getResourcesCost(totalCost);
				int timeCost = ((int) (global::haxe.lang.Runtime.getField_f(unitDefLevel, "trainDuration", 658794300, true))) * realCapacity;
				// timeCost is passed as both arguments of exchangeTime; speedUpTraining passes the
				// time left and the full duration instead.
				instantCost += this.context.modules.resourceExchange.exchangeTime(timeCost, timeCost);
			}
			
			// Duration grows linearly with the unit count. Example: trainDuration 10 and
			// realCapacity 5 give 50, which recruitUnits adds to the start time to get the end
			// time.
			int duration = ((int) (global::haxe.lang.Runtime.getField_f(unitDefLevel, "trainDuration", 658794300, true))) * realCapacity;
			// Dynamic object with the object fields cost and type and the numeric fields duration,
			// count and instantCost. instantCost stays 0 when instant is false.
			return new global::haxe.lang.DynamicObject(new int[]{1103412813, 1292432058}, new object[]{totalCost, type}, new int[]{344854356, 1248019663, 1552172494}, new double[]{((int) (duration)), ((int) (realCapacity)), ((int) (instantCost))});
		}
		
		
		/// <summary>
		/// Starts recruitment on the ground with id groundId. It writes the training state and the
		/// squad record, then charges the player: either the resource cost, or real currency for
		/// instant completion. Replacing a squad of another type also credits the difference in
		/// value.
		/// </summary>
		public virtual void recruitUnits(int groundId, string unitDefId, bool spendReal, bool instant, double time)
		{
			object groundItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((int) (groundId)))}));
			if ((groundItem != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:80: characters 21-68)");
			}
			
			object ground = global::rambo.CastTools.to_TrainingGround(groundItem);
			// The plan is computed before anything is written, so a missing definition or a full
			// ground throws while storage is still untouched.
			object state = this.calculateUnitRecruit(ground, unitDefId, instant);
			// A count of zero or less means there is no free room on the ground, and recruitment
			// is refused with an exception.
			if (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(state, "count", 1248019663, true))), ((int) (0))) <= 0)
			{
				throw global::haxe.lang.HaxeException.wrap("Плац заполнен!");
			}
			
			object groundState = default(object);
			// The end time is the caller's time plus the planned duration. Example: time 1000 and
			// duration 50 give an end time of 1050.
			double recruitEndTime = time + ((int) (global::haxe.lang.Runtime.getField_f(state, "duration", 344854356, true)));
			// The new state holds stateId "training", startTime = time and endTime =
			// recruitEndTime. It is set before the squad record, and finishTraining later checks
			// for this state.
			groundState = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"training"}, new int[]{99632527, 790726024}, new double[]{time, recruitEndTime});
			this.context.mapStorage.setMapItemState(ground, groundState);
			object resources = global::haxe.lang.Runtime.getField(state, "cost", 1103412813, true);
			object refundedResources = default(object);
			global::rambo.modules._UnitsModule.RecruitType recruitType = ((global::rambo.modules._UnitsModule.RecruitType) (global::haxe.lang.Runtime.getField(state, "type", 1292432058, true)));
			// Dispatches on the index of the RecruitType chosen by calculateUnitRecruit.
			switch (recruitType.index)
			{
				// New squad: the record gets the requested defId, trainingCount = the planned
				// count and count = 0, so the units only join the squad when training progresses
				// or finishes.
				case 0:
				{
					object squad = default(object);
					int count = ((int) (global::haxe.lang.Runtime.getField_f(state, "count", 1248019663, true)));
					squad = new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{unitDefId}, new int[]{423710805, 1248019663}, new double[]{((int) (count)), ((int) (0))});
					object newSquad = squad;
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}), newSquad);
					break;
				}
				
				
				// Refill: only trainingCount is overwritten with the planned count. The existing
				// count and defId stay as they are.
				case 1:
				{
					object units = global::haxe.lang.Runtime.getField_f(state, "count", 1248019663, true);
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units", "trainingCount"}), units);
					break;
				}
				
				
				// Change: params[0] is the value of the old squad. The amount spent becomes cost
				// minus that value, and refundedResources becomes that value minus cost. Both go
				// through ResourceTools.sub, and the two results are then spent and added.
				case 2:
				{
					object refund = recruitType.@params[0];
					resources = global::rambo.ResourceTools.sub(resources, refund);
					refundedResources = global::rambo.ResourceTools.sub(refund, global::haxe.lang.Runtime.getField(state, "cost", 1103412813, true));
					object squad1 = default(object);
					int count1 = ((int) (global::haxe.lang.Runtime.getField_f(state, "count", 1248019663, true)));
					// The old squad is replaced outright: the previous count and trainingCount are
					// dropped and the new type starts with count 0 and every planned unit in
					// training.
					squad1 = new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{unitDefId}, new int[]{423710805, 1248019663}, new double[]{((int) (count1)), ((int) (0))});
					object changedSquad = squad1;
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}), changedSquad);
					break;
				}
				
				
			}
			
			// Instant recruitment completes at once through finishTraining, which needs the
			// training state and the trainingCount written above. That is why it runs after the
			// switch.
			if (instant)
			{
				this.finishTraining(groundId, time);
				// For instant recruitment only instantCost is charged, in the "real" resource; the
				// cost resources computed above are not spent on this path.
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((int) (global::haxe.lang.Runtime.getField_f(state, "instantCost", 1552172494, true)))), global::rambo.ResourceChangeReason.UnitRecruitInstant(unitDefId), null);
			}
			else
			{
				// The normal path spends the (possibly netted) resources and passes spendReal to
				// the player module as its third argument.
				this.context.modules.player.spendResources(resources, global::rambo.ResourceChangeReason.UnitRecruitStart(unitDefId), ((object) (spendReal)));
			}
			
			// refundedResources is set only in the Change branch, so New and Refill never add
			// resources here.
			if (refundedResources != null)
			{
				this.context.modules.player.addResources(refundedResources, global::rambo.ResourceChangeReason.UnitRecruitStart(unitDefId));
			}
		}
		
		
		/// <summary>
		/// Adds count units straight to an existing squad's count without changing training or
		/// ground state and without any capacity check. It throws when the ground has no squad
		/// count stored.
		/// </summary>
		public virtual void freeReinforce(int groundId, int count)
		{
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units", "count"}));
			int existingSquadCount = 0;
			if ((squadData != null))
			{
				existingSquadCount = ((int) (global::haxe.lang.Runtime.toInt(squadData)));
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:138: characters 16-77)");
			}
			
			int newSquadCount = existingSquadCount + count;
			// Logs the new total through the Haxe trace facility before it is written.
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat("New squad count:", global::haxe.lang.Runtime.toString(((int) (newSquadCount)))), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"freeReinforce", "rambo.modules.UnitsModule", "UnitsModule.hx"}, new int[]{1981972957}, new double[]{((int) (140))}));
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units", "count"}), ((int) (newSquadCount)));
		}
		
		
		/// <summary>
		/// Tries to top up every squad whose ground is idle, using the same spending options for
		/// each. Grounds in any other state are skipped.
		/// </summary>
		public virtual void recruitUnitsToAllSquads(bool spendReal, bool instantly, double time)
		{
			// Unlike updateAllSquads, a missing squads collection throws here instead of being
			// treated as empty.
			object groundItems = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
			if ((groundItems != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:145: characters 21-60)");
			}
			
			int index = 0;
			// Keys of self.squads are ground item ids as strings; each one is also used to look up
			// map.items and is parsed back to an int for recruitUnits.
			global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(groundItems);
			while (( index < ((int) (keys.length) )))
			{
				string key = global::haxe.lang.Runtime.toString(keys.__get(index));
				 ++ index;
				object squadItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", key}));
				if ((squadItem != null))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:147: characters 25-71)");
				}
				
				object squadGround = global::rambo.CastTools.to_TrainingGround(squadItem);
				// Only idle grounds are topped up, so a ground already in training is left for the
				// update methods.
				if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(squadGround, "state", 67859985, true), "stateId", 912399436, true)), "idle")))
				{
					continue;
				}
				
				object groundDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadGround, "defId", 1461859584, true))}));
				if ((groundDef != null))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:151: characters 28-75)");
				}
				
				object groundDefTG = global::rambo.CastTools.to_TrainingGroundDef(groundDef);
				// squadData comes from the collection read before the loop, not from storage
				// again, so a write made by recruitUnits for one key is not seen through
				// groundItems.
				object squadData = global::haxe.root.Reflect.@field(groundItems, key);
				object squad = default(object);
				if (global::haxe.root.Reflect.hasField(squadData, "units"))
				{
					squad = global::haxe.lang.Runtime.getField(squadData, "units", 652700015, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
				}
				
				object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squad, "defId", 1461859584, true))}));
				if ((unitDef != null))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:153: characters 26-69)");
				}
				
				// Capacity here uses the ground's own definition and getPerksValueFromSelf;
				// recruitUnits then recalculates through calculateUnitCapacity with the fixed
				// trainingGround definition.
				int maxCapacity = ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(groundDefTG, "levels", 609205871, true))).__get(((int) (global::haxe.lang.Runtime.getField_f(squadGround, "level", 1919096196, true)))), "capacity", 1136329018, true)));
				maxCapacity += ((int) (this.context.modules.perks.getPerksValueFromSelf("TrainingGroundCapacity", null)));
				// maxCount is a double and is truncated in the comparison below. Example: capacity
				// 120 and requiredSpace 7 give 17.14, so squads with fewer than 17 units are
				// refilled.
				double maxCount = ((int) (maxCapacity)) / global::haxe.lang.Runtime.toDouble(((int) (global::haxe.lang.Runtime.getField_f(unitDef, "requiredSpace", 975901415, true))));
				if (global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(squad, "count", 1248019663, true))), ((int) (((int) (maxCount))))) < 0)
				{
					// An exception from recruitUnits, such as a full ground, stops the loop;
					// squads recruited earlier in the loop keep their changes.
					this.recruitUnits(global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(key)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squad, "defId", 1461859584, true)), spendReal, instantly, time);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Credits the units trained so far on one ground and keeps the rest in training. It is
		/// only allowed on the player's primary owned map and only while the ground is training.
		/// </summary>
		public virtual void updateUnits(int groundId, double time)
		{
			if (! (this.context.modules.map.isPrimaryOwnedMap()))
			{
				throw global::haxe.lang.HaxeException.wrap("Нельзя обновлять отряды на несвоей карте");
			}
			
			object groundItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((int) (groundId)))}));
			if ((groundItem != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:167: characters 21-68)");
			}
			
			object ground = global::rambo.CastTools.to_TrainingGround(groundItem);
			if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "stateId", 912399436, true)), "training")))
			{
				throw global::haxe.lang.HaxeException.wrap("Плац должен быть в состоянии тренировки");
			}
			
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}));
			if ((squadData != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:171: characters 20-75)");
			}
			
			// Passing a default abort means false, so untrained units stay in training with a new
			// start time.
			this.updateTraining(ground, squadData, time, default(object));
		}
		
		
		/// <summary>
		/// Completes a training at once for real currency. It first credits the units already
		/// trained, then prices the rest and finishes the training.
		/// </summary>
		public virtual void speedUpTraining(int groundId, double time)
		{
			object groundItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((int) (groundId)))}));
			if ((groundItem != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:176: characters 21-68)");
			}
			
			object ground = global::rambo.CastTools.to_TrainingGround(groundItem);
			if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "stateId", 912399436, true)), "training")))
			{
				throw global::haxe.lang.HaxeException.wrap("Плац должен быть в состоянии тренировки");
			}
			
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}));
			if ((squadData != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:180: characters 20-75)");
			}
			
			object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true))}));
			if ((unitDef != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:181: characters 22-67)");
			}
			
			// The research level comes from self.units.<defId>.level in storage, with 0 when no
			// entry exists; the other methods ask the research module instead.
			int reasearchLevel = 0;
			object unitInfo = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true))}));
			if ((unitInfo != null))
			{
				reasearchLevel = ((int) (global::haxe.lang.Runtime.getField_f(unitInfo, "level", 1919096196, true)));
			}
			
			// After this call trainingCount holds only the untrained units, and the ground's start
			// time has moved to time when some are left.
			int recruitCount = this.updateTraining(ground, squadData, time, false);
			// exchangeTime receives the time left until endTime and the full training time of the
			// remaining units. Example: endTime 1050 at time 1030 with 4 units of trainDuration 10
			// gives arguments 20 and 40.
			int cost = this.context.modules.resourceExchange.exchangeTime(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "endTime", 790726024, true) - time)), ((int) (global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true))).__get(reasearchLevel), "trainDuration", 658794300, true))) * recruitCount);
			global::rambo.ResourceChangeReason changeReason = global::rambo.ResourceChangeReason.UnitRecruitSpeedup(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true)));
			this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((int) (cost))), changeReason, null);
			// finishTraining re-reads the squad from storage, so it adds the remaining
			// trainingCount that updateTraining just wrote.
			this.finishTraining(groundId, time);
		}
		
		
		/// <summary>
		/// Ends a training: moves all of trainingCount into count, removes trainingCount and sets
		/// the ground idle with startTime = time and endTime 0. The ground must be in the training
		/// state and trainingCount must exist, otherwise it throws.
		/// </summary>
		public virtual void finishTraining(int groundId, double time)
		{
			object groundItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((int) (groundId)))}));
			if ((groundItem != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:195: characters 21-68)");
			}
			
			object ground = global::rambo.CastTools.to_TrainingGround(groundItem);
			if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "stateId", 912399436, true)), "training")))
			{
				throw global::haxe.lang.HaxeException.wrap("Плац должен быть в состоянии тренировки");
			}
			
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}));
			if ((squadData != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:199: characters 20-75)");
			}
			
			int currentCount = ((int) (global::haxe.lang.Runtime.getField_f(squadData, "count", 1248019663, true)));
			int trainingCount = 0;
			if (global::haxe.root.Reflect.hasField(squadData, "trainingCount"))
			{
				trainingCount = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squadData, "trainingCount", 423710805, true))));
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"trainingCount\" is missing");
			}
			
			// Example: count 3 and trainingCount 7 give count 10. Deleting the field afterwards
			// lets later code treat an absent trainingCount as nothing in training.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units", "count"}), currentCount + trainingCount);
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units", "trainingCount"}));
			this.context.mapStorage.setMapItemState(ground, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0.0}));
		}
		
		
		/// <summary>
		/// Cancels a training: credits the units trained so far, sets the ground idle and refunds
		/// the buy cost of the units that were not trained.
		/// </summary>
		public virtual void abortTraining(int groundId, double time)
		{
			object groundItem = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", global::haxe.root.Std.@string(((int) (groundId)))}));
			if ((groundItem != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:214: characters 21-68)");
			}
			
			object ground = global::rambo.CastTools.to_TrainingGround(groundItem);
			if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "stateId", 912399436, true)), "training")))
			{
				throw global::haxe.lang.HaxeException.wrap("Плац должен быть в состоянии тренировки");
			}
			
			object squadData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (groundId))), "units"}));
			if ((squadData != null))
			{
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:218: characters 20-75)");
			}
			
			// With abort true, updateTraining always sets the ground idle and deletes
			// trainingCount, and returns how many units were still untrained.
			int trainingCount = this.updateTraining(ground, squadData, time, true);
			if (trainingCount > 0)
			{
				object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true))}));
				if ((unitDef != null))
				{
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:221: characters 26-69)");
				}
				
				// The refund is buyCost at the current research level times the untrained count.
				// Example: 10 units, 30 of 100 seconds elapsed, gives 3 credited and 7 refunded.
				object resources = global::rambo.ResourceTools.mul(global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true))).__get(this.context.modules.research.getUnitLevel(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true)))), "buyCost", 185780403, true), trainingCount);
				this.context.modules.player.addResources(resources, global::rambo.ResourceChangeReason.UnitRecruitAbort(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadData, "defId", 1461859584, true))));
			}
			
		}
		
		
		/// <summary>
		/// Moves units from trainingCount into count in proportion to elapsed time and returns how
		/// many are still untrained. It either restarts the clock for the rest or ends the training
		/// when aborting or when nothing is left. abort may be a default value, which counts as
		/// false.
		/// </summary>
		public virtual int updateTraining(object ground, object units, double time, object abort)
		{
			bool abortBool = abort == default(object) ? ((bool) (default(bool))) : global::haxe.lang.Runtime.toBool(abort);
			// Despite its name, timeLeft is the time elapsed since startTime; timeMax is the whole
			// startTime-to-endTime window.
			double timeLeft = time - global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "startTime", 99632527, true));
			double timeMax = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "endTime", 790726024, true)) - global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "startTime", 99632527, true));
			int trainingCount = 0;
			if (global::haxe.root.Reflect.hasField(units, "trainingCount"))
			{
				trainingCount = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(units, "trainingCount", 423710805, true))));
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"trainingCount\" is missing");
			}
			
			int recruitedUnits = trainingCount;
			// When the window has passed every unit is credited; otherwise the share is truncated
			// toward zero. Example: 10 units, 30 of 100 elapsed gives int(3.0) = 3.
			if (timeLeft < timeMax)
			{
				recruitedUnits = ((int) (trainingCount * (timeLeft / timeMax)));
			}
			
			trainingCount -= recruitedUnits;
			// The new count is the count of the passed units object plus the credited units, so
			// units must reflect the current stored squad.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(ground, "itemId", 151629774, true)))), "units", "count"}), ((int) (global::haxe.lang.Runtime.getField_f(units, "count", 1248019663, true))) + ((int) (recruitedUnits)));
			// When continuing, startTime moves to time while endTime stays the same, so the next
			// call divides the rest over the remaining window. Example: 7 left over 30..100, at 65
			// gives int(7 * 35 / 70) = 3, leaving 4.
			if (! (abortBool) && trainingCount > 0)
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(ground, "itemId", 151629774, true)))), "units", "trainingCount"}), ((int) (trainingCount)));
				this.context.mapStorage.setMapItemState(ground, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"training"}, new int[]{99632527, 790726024}, new double[]{time, global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ground, "state", 67859985, true), "endTime", 790726024, true))}));
			}
			else
			{
				// Abort or nothing left: the ground goes idle, and trainingCount is removed even
				// if untrained units remain. abortTraining refunds those through the returned
				// count.
				this.context.mapStorage.setMapItemState(ground, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0.0}));
				this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "squads", global::haxe.root.Std.@string(((int) (global::haxe.lang.Runtime.getField_f(ground, "itemId", 151629774, true)))), "units", "trainingCount"}));
			}
			
			return ((int) (trainingCount));
		}
		
		
		/// <summary>
		/// Runs updateTraining for every squad whose ground is training, credits progress on each
		/// and keeps the rest training. It is only allowed on the player's primary owned map.
		/// </summary>
		public virtual void updateAllSquads(double time)
		{
			global::rambo.modules.UnitsModule thisModule = this;
			if (! (this.context.modules.map.isPrimaryOwnedMap()))
			{
				throw global::haxe.lang.HaxeException.wrap("Нельзя обновлять отряды на несвоей карте");
			}
			
			// When no squads collection exists nothing is done, instead of throwing.
			object groundItemsData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
			if ((groundItemsData != null))
			{
				int index = 0;
				global::haxe.root.Array keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(groundItemsData);
				while (( index < ((int) (keys.length) )))
				{
					string key = global::haxe.lang.Runtime.toString(keys.__get(index));
					 ++ index;
					object squadItem = thisModule.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items", key}));
					if ((squadItem != null))
					{
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/UnitsModule.hx:259: characters 29-76)");
					}
					
					object squadGround = global::rambo.CastTools.to_TrainingGround(squadItem);
					if (! (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(squadGround, "state", 67859985, true), "stateId", 912399436, true)), "training")))
					{
						continue;
					}
					
					object squadData = global::haxe.root.Reflect.@field(groundItemsData, key);
					object squad = default(object);
					if (global::haxe.root.Reflect.hasField(squadData, "units"))
					{
						squad = global::haxe.lang.Runtime.getField(squadData, "units", 652700015, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
					}
					
					// Each squad's units object comes from the collection read once before the
					// loop; every call writes only to its own ground's entry.
					thisModule.updateTraining(squadGround, squad, time, default(object));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic field write by name hash; only the context field is stored here, and other
		/// hashes go to the base object.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::rambo.Context) (value));
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic field read: method names return a Closure bound to this instance, and the
		/// context hash returns the field.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 1994408241:
				{
					return new global::haxe.lang.Closure(this, "updateAllSquads", 1994408241);
				}
				
				
				case 726333763:
				{
					return new global::haxe.lang.Closure(this, "updateTraining", 726333763);
				}
				
				
				case 507370:
				{
					return new global::haxe.lang.Closure(this, "abortTraining", 507370);
				}
				
				
				case 735513997:
				{
					return new global::haxe.lang.Closure(this, "finishTraining", 735513997);
				}
				
				
				case 1466000892:
				{
					return new global::haxe.lang.Closure(this, "speedUpTraining", 1466000892);
				}
				
				
				case 209703590:
				{
					return new global::haxe.lang.Closure(this, "updateUnits", 209703590);
				}
				
				
				case 518335022:
				{
					return new global::haxe.lang.Closure(this, "recruitUnitsToAllSquads", 518335022);
				}
				
				
				case 2003906119:
				{
					return new global::haxe.lang.Closure(this, "freeReinforce", 2003906119);
				}
				
				
				case 958582993:
				{
					return new global::haxe.lang.Closure(this, "recruitUnits", 958582993);
				}
				
				
				case 1978432980:
				{
					return new global::haxe.lang.Closure(this, "calculateUnitRecruit", 1978432980);
				}
				
				
				case 363138660:
				{
					return new global::haxe.lang.Closure(this, "calculateUnitCapacity", 363138660);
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
		/// Dynamic method call: converts each dynargs entry with the runtime helpers, then calls
		/// the matching method. Methods returning void break out and end with a default return,
		/// while updateTraining, calculateUnitRecruit and calculateUnitCapacity return their
		/// results.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1994408241:
				{
					this.updateAllSquads(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 726333763:
				{
					return this.updateTraining(dynargs.__get(0), dynargs.__get(1), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), dynargs.__get(3));
				}
				
				
				case 507370:
				{
					this.abortTraining(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 735513997:
				{
					this.finishTraining(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 1466000892:
				{
					this.speedUpTraining(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 209703590:
				{
					this.updateUnits(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 518335022:
				{
					this.recruitUnitsToAllSquads(global::haxe.lang.Runtime.toBool(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
					break;
				}
				
				
				case 2003906119:
				{
					this.freeReinforce(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				
				case 958582993:
				{
					this.recruitUnits(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)), global::haxe.lang.Runtime.toDouble(dynargs.__get(4)));
					break;
				}
				
				
				case 1978432980:
				{
					return this.calculateUnitRecruit(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
				}
				
				
				case 363138660:
				{
					return this.calculateUnitCapacity(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), dynargs.__get(1));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the instance fields for reflection: context is added before the base class adds
		/// its own fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
