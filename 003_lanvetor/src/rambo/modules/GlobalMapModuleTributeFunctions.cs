/*
 * Computes tribute for opened global-map cells through function objects that capture their inputs
 * and take a cell id, a cell definition and that cell's last tribute time. The zone callback
 * gathers tribute times and restamps zone and story cells. The mine callback adds one resource's
 * output into a shared running total and moves the cell's last tribute time. The rate callback
 * sums a per-cell production rate with hero and perk bonuses. Single-element arrays carry totals
 * that these objects share, and storage keys under "self" hold per-cell state. A small two-value
 * enum is declared alongside.
 */
namespace rambo.modules {
	/// <summary>
	/// Callback for zone and story cells that records each such cell's previous tribute time and
	/// stamps the cell as collected at the captured command time.
	/// </summary>
	public class GlobalMapModule_collectZonesTribute_668__Fun : global::haxe.lang.Function {
		
		/// <summary>
		/// The base call records three arguments, matching the three-argument invoke override; the
		/// captured list is appended to, not replaced.
		/// </summary>
		public GlobalMapModule_collectZonesTribute_668__Fun(global::haxe.root.Array orderedTributeTimes, double commandTime, global::rambo.modules.GlobalMapModule _gthis) : base(3, 0) {
			this.orderedTributeTimes = orderedTributeTimes;
			this.commandTime = commandTime;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			// Each argument arrives as a float/dynamic pair: when the dynamic half equals the
			// runtime's undefined marker, the value was passed as the raw double; otherwise the
			// dynamic half is converted.
			double lastTributeTime = ( (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
			object cellDef = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float2) )) : (((object) (__fn_dyn2) )) );
			string cellId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			// Only cells whose definition type is "zone" or "story" are handled; every other type
			// leaves both the list and storage untouched.
			if (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone") || string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "story") )) {
				// The time pushed is the old value, read before the storage write below overwrites
				// it.
				this.orderedTributeTimes.push(((object) (lastTributeTime) ));
				// Resets the cell's lastTributeTime to the command time, so the next collection
				// measures from now.
				this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), ((string) (cellId) ), ((string) ("lastTributeTime") )}), ((object) (this.commandTime) ));
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Receives one entry per matching cell, in the order the callback is invoked.
		/// </summary>
		public global::haxe.root.Array orderedTributeTimes;
		
		public double commandTime;
		
		public global::rambo.modules.GlobalMapModule _gthis;
		
	}
	
	
}


namespace rambo.modules {
	/// <summary>
	/// Comparator over two times, returning a float as the two-argument invoke requires.
	/// </summary>
	public class GlobalMapModule_collectZonesTribute_676__Fun : global::haxe.lang.Function {
		
		public GlobalMapModule_collectZonesTribute_676__Fun() : base(2, 1) {
		}
		
		
		public override double __hx_invoke2_f(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			double a1 = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (__fn_float2) : (global::haxe.lang.Runtime.toDouble(__fn_dyn2)) );
			double a2 = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (__fn_float1) : (global::haxe.lang.Runtime.toDouble(__fn_dyn1)) );
			// Returns the first argument minus the second, truncated to an int, so smaller times
			// sort first; for example, (5.7, 2.1) gives 3, while (2.5, 2.0) gives 0 and counts as
			// equal.
			return ((double) (((int) ((a2 - a1)) )) );
		}
		
		
		public static global::rambo.modules.GlobalMapModule_collectZonesTribute_676__Fun __hx_current;
		
	}
	
	
}


namespace rambo.modules {
	/// <summary>
	/// Callback that adds one resource type's mine output for one cell into the shared total in
	/// totalTribute[0], bounded by remainCapacity, and then updates that cell's stored state.
	/// </summary>
	public class GlobalMapModule_collectMinesTribute_710__Fun : global::haxe.lang.Function {
		
		public GlobalMapModule_collectMinesTribute_710__Fun(int[] totalTribute, string resType, int remainCapacity, double commandTime, global::rambo.modules.GlobalMapModule _gthis) : base(3, 0) {
			this.totalTribute = totalTribute;
			this.resType = resType;
			this.remainCapacity = remainCapacity;
			this.commandTime = commandTime;
			this._gthis = _gthis;
		}
		
		
		/// <summary>
		/// Cells that are not mines, or whose rate table lacks resType, are skipped with no change;
		/// otherwise the open cell record and the heroes map must exist or a wrapped exception is
		/// thrown.
		/// </summary>
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			double lastTributeTime = ( (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
			object cellDef = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float2) )) : (((object) (__fn_dyn2) )) );
			string cellId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			object def = CastTools.as_GlobalMapCellMineDef(cellDef);
			if (( (def != null) && global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(def, "rate", 1269060320, true), this.resType) )) {
				object openCell = this._gthis.context.storage._get(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), ((string) (cellId) )}));
				object openCellChecked = null;
				if (openCell != null) {
					openCellChecked = openCell;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:714: characters 31-89)");
				}
				
				object cell = CastTools.as_MineMapCell(openCellChecked);
				int rate = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(def, "rate", 1269060320, true), this.resType));
				int capacity = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(def, "capacity", 1136329018, true), this.resType));
				// A missing accumulatedBonus object is treated as empty, so storedAccumulated
				// falls back to 0.
				object accumulatedBonus = ( (global::haxe.root.Reflect.hasField(cell, "accumulatedBonus")) ? (global::haxe.lang.Runtime.getField(cell, "accumulatedBonus", 1245937341, true)) : (new global::haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0])) );
				int storedAccumulated = ( (global::haxe.root.Reflect.hasField(accumulatedBonus, this.resType)) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(accumulatedBonus, this.resType))) : (0) );
				// Base output is elapsed time times rate divided by 3600000, truncated, plus any
				// stored bonus. For example, elapsed 3,600,000 at rate 100 gives 100; with 5
				// stored that makes 105, which capacity 80 then cuts to 80.
				int resTribute = ((int) ((((commandTime - lastTributeTime) * rate) / 3600000)) ) + storedAccumulated;
				if (resTribute > capacity) {
					resTribute = capacity;
				}
				
				int accumulatedAdded = 0;
				object heroes = this._gthis.context.storage._get(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("heroes") )}));
				object heroesChecked = null;
				if (heroes != null) {
					heroesChecked = heroes;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:724: characters 29-68)");
				}
				
				int heroIndex = 0;
				// Heroes are visited in orderedKeys order; only heroes that have a mapId equal to
				// the cell's non-null playerMapId contribute a bonus.
				global::haxe.root.Array heroKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(heroesChecked);
				while (( heroIndex < heroKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(heroKeys.__get(heroIndex));
					 ++ heroIndex;
					object hero = global::haxe.root.Reflect.field(heroesChecked, key);
					if (global::haxe.root.Reflect.hasField(hero, "mapId")) {
						string mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true));
						string playerMapId = global::haxe.lang.Runtime.toString(this._gthis.context.storage._get(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), ((string) (cellId) ), ((string) ("playerMapId") )})));
						if (( ! string.Equals(playerMapId, default(string)) && string.Equals(mapId, playerMapId) )) {
							// A matching hero must have a skill id and that skill an effects list,
							// or the whole callback throws before the total or storage change.
							string skillDefId = global::haxe.lang.Runtime.toString(this._gthis.context.defs._get(new global::haxe.root.Array(new object[]{((string) ("heroes") ), ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))) ), ((string) ("skillId") )})));
							string skillDefId1 = null;
							if (! string.Equals(skillDefId, default(string))) {
								skillDefId1 = skillDefId;
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:730: characters 46-97)");
							}
							
							int effectIndex = 0;
							global::haxe.root.Array skillEffectsRaw = ((global::haxe.root.Array) (this._gthis.context.defs._get(new global::haxe.root.Array(new object[]{((string) ("heroSkills") ), ((string) (skillDefId1) ), ((string) ("effects") )}))) );
							global::haxe.root.Array skillEffects = null;
							if (skillEffectsRaw != null) {
								skillEffects = skillEffectsRaw;
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:731: characters 47-99)");
							}
							
							while (( effectIndex < skillEffects.length )) {
								object eff = skillEffects.__get(effectIndex);
								 ++ effectIndex;
								// An effect counts only when its first field is resGenIncrease.
								if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(eff).__get(0)), "resGenIncrease")) {
									object effectValue = global::haxe.lang.Runtime.getField(eff, "resGenIncrease", 664142578, true);
									int stage = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
									// fusionCounter indexes the multiplier list and is clamped to
									// the last entry; for example, counter 5 with [0.1, 0.2, 0.3]
									// picks 0.3.
									double multiplier = ( (( stage >= ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).length )) ? (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).__get((((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).length - 1)))) : (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).__get(stage))) );
									bool flag;
									bool flag1;
									if (global::haxe.root.Reflect.hasField(effectValue, "resourceId")) {
										string resourceId;
										if (global::haxe.root.Reflect.hasField(effectValue, "resourceId")) {
											resourceId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(effectValue, "resourceId", 1091300425, true));
										}
										else {
											throw global::haxe.lang.HaxeException.wrap("Field \"resourceId\" is missing");
										}
										
										flag1 = string.Equals(resourceId, this.resType);
									}
									else {
										flag1 = false;
									}
									
									// The effect applies when its resourceId equals resType or
									// when it has no resourceId at all.
									if (flag1) {
										flag = true;
									}
									else {
										flag = ! global::haxe.root.Reflect.hasField(effectValue, "resourceId");
									}
									
									// Heroes without placeTime add nothing, even when the effect
									// matches.
									if (( flag && global::haxe.root.Reflect.hasField(hero, "placeTime") )) {
										double dt = lastTributeTime;
										double hTime;
										if (global::haxe.root.Reflect.hasField(hero, "placeTime")) {
											hTime = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true));
										}
										else {
											throw global::haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
										}
										
										// Bonus time starts at the later of the last tribute and
										// the hero's placement, so a hero placed mid-period earns
										// only from placement onward.
										if ((dt < hTime)) {
											double hTime1;
											if (global::haxe.root.Reflect.hasField(hero, "placeTime")) {
												hTime1 = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(hero, "placeTime", 556489844, true));
											}
											else {
												throw global::haxe.lang.HaxeException.wrap("Field \"placeTime\" is missing");
											}
											
											dt = hTime1;
										}
										
										// Hero bonus uses the base formula scaled by the
										// multiplier and is capped at capacity times the
										// multiplier; for example, elapsed 3,600,000, rate 100 and
										// multiplier 0.3 give 30, capped at int(80 * 0.3) = 24.
										int partialRes = ((int) ((((((commandTime - dt) * rate) / 3600000) * multiplier))) );
										int partialCapacity = ((int) ((capacity * multiplier)) );
										if (partialRes > partialCapacity) {
											partialRes = partialCapacity;
										}
										
										accumulatedAdded += partialRes;
									}
								}
							}
						}
					}
				}
				
				// Perk bonus is the base tribute times the MineProduce perk value for this
				// resource, truncated, and joins the hero bonuses.
				accumulatedAdded += ((int) ((resTribute * this._gthis.context.modules.perks.getPerksValueFromSelf("MineProduce", this.resType))) );
				// Overflow is how far the running total plus this cell's base tribute would exceed
				// remainCapacity.
				int resOverflow = ((totalTribute[0] + resTribute) - this.remainCapacity);
				// On overflow, the excess is turned back into time at this rate. For example,
				// total 50, tribute 80 and remaining 100 give overflow 30; at rate 100 that is
				// 1,080,000, and resTribute drops to 50.
				double restoreTime = ( (( resOverflow > 0 )) ? (((double) (((int) ((resOverflow * (3600000 / ((double) (rate))))) )) )) : (0.0) );
				// When there is overflow, every hero and perk bonus is dropped; otherwise the
				// bonuses are added and the sum is cut again to fit remainCapacity.
				if (resOverflow > 0) {
					resTribute -= resOverflow;
				}
				else {
					resTribute += accumulatedAdded;
					int finalOverflow = ((totalTribute[0] + resTribute) - this.remainCapacity);
					if (finalOverflow > 0) {
						resTribute -= finalOverflow;
					}
					
				}
				
				// totalTribute is a shared one-slot array, so this addition is seen by every later
				// cell handled with the same array.
				int[] tributeSlot = this.totalTribute;
				tributeSlot[0] = (tributeSlot[0] + resTribute);
				// The stored bonus has been consumed into this tribute, so it is deleted.
				this._gthis.context.storage._delete(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), ((string) (cellId) ), ((string) ("accumulatedBonus") )}));
				// Subtracting restoreTime backdates the cell, so output that did not fit stays
				// pending for the next collection; without overflow, restoreTime is 0.
				this._gthis.context.storage._set(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("globalMap") ), ((string) ("openCells") ), ((string) (cellId) ), ((string) ("lastTributeTime") )}), ((object) ((this.commandTime - restoreTime)) ));
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Running total of collected units for resType, kept in element 0 and shared across
		/// invocations.
		/// </summary>
		public int[] totalTribute;
		
		public string resType;
		
		/// <summary>
		/// Upper bound that totalTribute[0] may reach after each cell is added.
		/// </summary>
		public int remainCapacity;
		
		public double commandTime;
		
		public global::rambo.modules.GlobalMapModule _gthis;
		
	}
	
	
}


namespace rambo.modules {
	/// <summary>
	/// Callback that adds one mine cell's boosted production rate for resource type into rate1[0],
	/// a one-slot accumulator shared across invocations.
	/// </summary>
	public class GlobalMapModule_getResTributeRate_834__Fun : global::haxe.lang.Function {
		
		public GlobalMapModule_getResTributeRate_834__Fun(string type, int[] rate1, double perkBonus, object openCells, global::rambo.modules.GlobalMapModule _gthis) : base(3, 0) {
			this.type = type;
			this.rate1 = rate1;
			this.perkBonus = perkBonus;
			this.openCells = openCells;
			this._gthis = _gthis;
		}
		
		
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			double lastTributeTime = ( (( __fn_dyn3 == global::haxe.lang.Runtime.undefined )) ? (__fn_float3) : (global::haxe.lang.Runtime.toDouble(__fn_dyn3)) );
			object cellDef = ( (( __fn_dyn2 == global::haxe.lang.Runtime.undefined )) ? (((object) (__fn_float2) )) : (((object) (__fn_dyn2) )) );
			string cellId = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (global::haxe.lang.Runtime.toString(__fn_float1)) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			object def = CastTools.as_GlobalMapCellMineDef(cellDef);
			// Non-mine cells and mines whose rate table lacks this type add nothing; a missing
			// heroes map throws.
			if (( (def != null) && global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(def, "rate", 1269060320, true), this.type) )) {
				object heroes = this._gthis.context.storage._get(new global::haxe.root.Array(new object[]{((string) ("self") ), ((string) ("heroes") )}));
				object heroesChecked = null;
				if (heroes != null) {
					heroesChecked = heroes;
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:838: characters 37-76)");
				}
				
				// Starts at 1.0, so with no bonuses the cell contributes exactly its base rate.
				double gMul = 1.0;
				int heroIndex = 0;
				global::haxe.root.Array heroKeys = global::haxe.root.Reflect.fields(heroesChecked);
				while (( heroIndex < heroKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(heroKeys.__get(heroIndex));
					 ++ heroIndex;
					object hero = global::haxe.root.Reflect.field(heroesChecked, key);
					// A hero counts when its mapId equals the playerMapId of this cell's entry in
					// the captured openCells object; no mapId presence check is made here.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "mapId", 52439447, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(this.openCells, cellId), "playerMapId", 167693942, true)))) {
						string skillDefId = global::haxe.lang.Runtime.toString(this._gthis.context.defs._get(new global::haxe.root.Array(new object[]{((string) ("heroes") ), ((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(hero, "defId", 1461859584, true))) ), ((string) ("skillId") )})));
						// A hero whose skill id is null is skipped, but a skill with no effects
						// list throws.
						if (! string.Equals(skillDefId, default(string))) {
							int effectIndex = 0;
							global::haxe.root.Array skillEffectsRaw = ((global::haxe.root.Array) (this._gthis.context.defs._get(new global::haxe.root.Array(new object[]{((string) ("heroSkills") ), ((string) (skillDefId) ), ((string) ("effects") )}))) );
							global::haxe.root.Array skillEffects = null;
							if (skillEffectsRaw != null) {
								skillEffects = skillEffectsRaw;
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/GlobalMapModule.hx:845: characters 47-99)");
							}
							
							while (( effectIndex < skillEffects.length )) {
								object eff = skillEffects.__get(effectIndex);
								 ++ effectIndex;
								if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(eff).__get(0)), "resGenIncrease")) {
									object effectValue = global::haxe.lang.Runtime.getField(eff, "resGenIncrease", 664142578, true);
									// Effects tied to a different resourceId are skipped; effects
									// with no resourceId apply to every type.
									if (( global::haxe.root.Reflect.hasField(effectValue, "resourceId") && ! string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(effectValue, "resourceId", 1091300425, true)), this.type) )) {
										continue;
									}
									
									int stage = ((int) (global::haxe.lang.Runtime.getField_f(hero, "fusionCounter", 245947224, true)) );
									// Adds the fusion-stage multiplier, clamped to the list's last
									// entry, to the running multiplier.
									gMul += ( (( stage >= ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).length )) ? (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).__get((((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).length - 1)))) : (global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(effectValue, "multiplier", 18409345, true)) ).__get(stage))) );
								}
								
							}
						}
					}
				}
				
				// Example: rate 100 with hero multipliers 0.2 and 0.1 and perkBonus 0.05 gives
				// gMul 1.35, which adds int(100 * 1.35) = 135.
				gMul += this.perkBonus;
				int[] rateSlot = this.rate1;
				rateSlot[0] = (rateSlot[0] + ((int) ((((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(def, "rate", 1269060320, true), this.type))) * gMul))) ));
			}
			
			return default(object);
		}
		
		
		public string type;
		
		public int[] rate1;
		
		public double perkBonus;
		
		/// <summary>
		/// Open cell records keyed by cell id, read here only for each cell's playerMapId.
		/// </summary>
		public object openCells;
		
		public global::rambo.modules.GlobalMapModule _gthis;
		
	}
	
	
}


namespace rambo.modules {
	/// <summary>
	/// Two-value enum whose index selects its tag: 0 is AddedParts and 1 is AddedHero.
	/// </summary>
	public class AddHeroPartsResultKind : global::haxe.lang.Enum {
		
		public AddHeroPartsResultKind(int index) : base(index) {
		}
		
		
		public static readonly string[] __hx_constructs = new string[]{"AddedParts", "AddedHero"};
		
		public static readonly global::rambo.modules.AddHeroPartsResultKind AddedParts = new global::rambo.modules.AddHeroPartsResultKind(0);
		
		public static readonly global::rambo.modules.AddHeroPartsResultKind AddedHero = new global::rambo.modules.AddHeroPartsResultKind(1);
		
		/// <summary>
		/// Looks up the tag name by index in __hx_constructs, so the array order must match the
		/// indices of the two instances.
		/// </summary>
		public override string getTag() {
			return __hx_constructs[index];
		}
		
		
	}
}
