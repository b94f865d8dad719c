/*
 * Manages the airport's contract slots, all kept in the shared context storage under self.airport.
 * Each slot holds an optional data object (contract type, icon and levelInfo with cost, duration,
 * base and optional rewards) and a state object (stateId, startTime, endTime) that moves through
 * Empty, Ready, Blocked, Processing, Finished and Replacing. updateContracts is the periodic pass:
 * it creates missing slots, resets the daily counter when its reset time passes, refills slots,
 * then blocks or unblocks Ready slots against the daily limit and any running contract.
 * startContract, finishContract, collectContractReward, replaceContract and updateContract drive
 * single slots. The reward pickers build new contracts from the definitions, and the plundering
 * and overhead methods adjust resources that could not be paid out.
 */
using System;
using haxe.lang;

namespace rambo.modules
{
	/// <summary>
	/// Contract logic over shared storage; the instance keeps no state of its own beyond the two
	/// references below, so every method reads and writes slot data through context.storage.
	/// </summary>
	public class ContractsModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Leaves both fields null; any method called before they are set fails on the first
		/// context access.
		/// </summary>
		public ContractsModule(global::haxe.lang.EmptyObject empty) 
		{
		}
		
		
		/// <summary>
		/// Delegates to the static initializer so that the field setup also works on instances
		/// created through the empty constructor.
		/// </summary>
		public ContractsModule(global::rambo.Context context, global::rambo.modules.ConditionProcessor conditions) 
		{
			global::rambo.modules.ContractsModule.__hx_ctor_rambo_modules_ContractsModule(this, context, conditions);
		}
		
		
		/// <summary>
		/// Only stores the references; nothing is read from storage here, so slots are created
		/// lazily by contractSlotsCountCheck.
		/// </summary>
		public static void __hx_ctor_rambo_modules_ContractsModule(global::rambo.modules.ContractsModule __hx_this, global::rambo.Context context, global::rambo.modules.ConditionProcessor conditions)
		{
			__hx_this.context = context;
			__hx_this.conditions = conditions;
		}
		
		
		#pragma warning disable 109
		/// <summary>
		/// Stored by the constructor and exposed through the dynamic field accessors below.
		/// </summary>
		public global::rambo.modules.ConditionProcessor conditions;
		#pragma warning restore 109
		
		#pragma warning disable 109
		/// <summary>
		/// Gives access to player storage (storage), static definitions (defs), map storage,
		/// sibling modules and the command event queue that all methods use.
		/// </summary>
		public global::rambo.Context context;
		#pragma warning restore 109
		
		/// <summary>
		/// Runs one full refresh of every slot at the given time. Does nothing when there is no
		/// airport record yet. The order is fixed: slots are created first so the loop sees them,
		/// the daily counter is reset before availability is used, and each slot is refilled before
		/// blockContractCheck decides whether it may stay Ready.
		/// </summary>
		public virtual void updateContracts(double time)
		{
			global::rambo.modules.ContractsModule _gthis = this;
			// A null airport means the player has none yet; the whole pass is skipped rather than
			// creating slots.
			object airport = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport"}));
			if (( airport != default(object) ))
			{
				// The daily counter check must run before any availability test below, or a new
				// day would still see yesterday's count.
				_gthis.contractSlotsCountCheck();
				_gthis.completedContractsCountCheck(time, airport);
				object contractSlots = global::haxe.lang.Runtime.getField(airport, "contractSlots", 546050115, true);
				// Computed once before the loop; refilling a slot only ever sets Ready, so the
				// running slot cannot change during this pass.
				string processingContractSlotId = _gthis.getProcessingContractSlotId(contractSlots);
				{
					int _g = 0;
					// Keys are slot ids as strings ("0", "1", ...), visited in orderedKeys order.
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractSlots);
					while (( _g < _g1.length ))
					{
						string contractSlotId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
						// Decides whether the slot may receive a new contract: a slot with no
						// state, or in the Empty state, qualifies; a slot in another state
						// qualifies only when it has no data and is not Replacing; a slot that
						// already has data never does.
						bool needNewContractCheck = false;
						if (( global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true) != default(object) ))
						{
							object stateSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
							object state = default(object);
							if (global::haxe.root.Reflect.hasField(stateSlot, "state"))
							{
								state = global::haxe.lang.Runtime.getField(stateSlot, "state", 67859985, true);
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
							}
							// Empty slots skip the data test and go straight to the refill check,
							// which still honours the Empty endTime wait in newContractCheck.
							if (!(string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Empty")))
							{
								if (( global::haxe.lang.Runtime.getField(contractSlot, "data", 1113806378, true) == default(object) ))
								{
									object stateSlot1 = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
									object state1 = default(object);
									if (global::haxe.root.Reflect.hasField(stateSlot1, "state"))
									{
										state1 = global::haxe.lang.Runtime.getField(stateSlot1, "state", 67859985, true);
									}
									else
									{
										throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
									}
									// A Replacing slot has had its data removed on purpose and is
									// left for updateContract to refill after its delay.
									needNewContractCheck = !(string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state1, "stateId", 912399436, true)), "Replacing"));
								}
								else
								{
									needNewContractCheck = false;
								}
							}
							else
							{
								needNewContractCheck = true;
							}
						}
						else
						{
							needNewContractCheck = true;
						}
						if (needNewContractCheck)
						{
							// Slot "0" gets the fixed contract type "fastest" whenever
							// self.tutorialStage is set (read through the tutorial module's
							// context). This path calls setContractData directly, so it skips the
							// endTime wait and the daily-limit test that newContractCheck applies.
							if (( ( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(contractSlotId)) == 0 ) && !(string.Equals(global::haxe.lang.Runtime.toString(_gthis.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}))), default(string))) ))
							{
								_gthis.setContractData(contractSlotId, time, "fastest");
							}
							else
							{
								// True for the second argument enables both the endTime wait and
								// the available-contracts test.
								_gthis.newContractCheck(contractSlotId, true, time);
							}
						}
						// Runs for every slot, refilled or not, so a slot that just became Ready
						// is blocked at once if the limit is used up or another slot is
						// Processing.
						_gthis.blockContractCheck(contractSlotId, processingContractSlotId);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Ensures slots "0" to maxDailyContractsCount-1 exist. It only adds missing keys as empty
		/// objects and never removes extra slots. For example, with a limit of 3 and only slot "0"
		/// stored, slots "1" and "2" are created. With a limit of 0 or less, nothing is added.
		/// </summary>
		public virtual void contractSlotsCountCheck()
		{
			// Throws when the airport has no contractSlots object at all; this method adds entries
			// but never creates the container.
			object contractSlots = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots"}));
			if (( contractSlots == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:47: characters 27-81)");
			}
			int maxDailyContractsCount = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "maxDailyContractsCount"})));
			{
				int _g1 = 0;
				int _g = maxDailyContractsCount;
				while (( _g1 < _g ))
				{
					int i = _g1++;
					// Slot keys are the decimal string of the index, matching the ids parsed with
					// parseInt elsewhere.
					if (( ! (global::haxe.root.Reflect.hasField(contractSlots, global::haxe.root.Std.@string(((object) (i) )))) ))
					{
						// A new slot has neither state nor data, which updateContracts treats as
						// needing a contract.
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", global::haxe.root.Std.@string(((object) (i) ))}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
					}
				}
			}
		}
		
		
		/// <summary>
		/// Returns the id of the first slot, in orderedKeys order, whose stateId is "Processing",
		/// or "-1" when none is. Callers detect "none" by parsing the result and comparing it with
		/// -1. Slots without a state are skipped.
		/// </summary>
		public virtual string getProcessingContractSlotId(object contractSlots)
		{
			string processingContractSlotId = "-1";
			{
				int _g = 0;
				global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractSlots);
				while (( _g < _g1.length ))
				{
					string contractSlotId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					 ++ _g;
					if (( global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(contractSlots, contractSlotId), "state", 67859985, true) != default(object) ))
					{
						object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
						object state = default(object);
						if (global::haxe.root.Reflect.hasField(contractSlot, "state"))
						{
							state = global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true);
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
						}
						// The loop stops at the first match, so if several slots were Processing
						// only the first one found is reported.
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Processing"))
						{
							processingContractSlotId = contractSlotId;
							break;
						}
					}
				}
			}
			return processingContractSlotId;
		}
		
		
		/// <summary>
		/// Resets completedContractsCount to 0 once time reaches airport.nextContractsAddTime, then
		/// moves that time to the next local day start plus commonVariables.globalUpdateTimeOffset.
		/// When time is still earlier, nothing changes.
		/// </summary>
		public virtual void completedContractsCountCheck(double time, object airport)
		{
			// The comparison uses the airport object passed in, so callers must read it from
			// storage at the same moment.
			if (( global::haxe.lang.Runtime.compare(((object) (time) ), ((object) (global::haxe.lang.Runtime.getField_f(airport, "nextContractsAddTime", 84701888, true)) )) >= 0 ))
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}), ((object) (0) ));
				global::elravan.core.DataStorage _this = this.context.storage;
				global::rambo.modules.TimeZoneModule _this1 = this.context.modules.timeZone;
				// The time zone offset is read from the time zone module's storage and defaults to
				// 0 when it is missing.
				object tz = _this1.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int tzOffset;
				if (( tz != default(object) ))
				{
					tzOffset = global::haxe.lang.Runtime.toInt(tz);
				}
				else
				{
					tzOffset = 0;
				}
				// 8.64E+07 is one day in milliseconds. The expression floors time to the start of
				// its local day, then adds a day and the offset. With time 90,000,000, tzOffset 0
				// and an offset of 0: 90,000,000 % 86,400,000 = 3,600,000, so the day starts at
				// 86,400,000 and the next reset is 172,800,000. With tzOffset 3,600,000 the local
				// day starts at 82,800,000.
				_this._set(new global::haxe.root.Array(new object[]{"self", "airport", "nextContractsAddTime"}), ((object) (( ( global::System.Math.Floor(( ( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 8.64E+07 ) ) - tzOffset ) + 0.5 )) + 8.64E+07 ) + global::haxe.lang.Runtime.toDouble(_this1.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "globalUpdateTimeOffset"}))) )) ));
			}
		}
		
		
		/// <summary>
		/// Switches one slot between Ready and Blocked. A Ready slot becomes Blocked when no
		/// contracts are left for today or when a different slot is Processing. A Blocked slot
		/// becomes Ready again only when contracts are left and no slot is Processing. Slots
		/// without a state and slots in any other state are left alone.
		/// </summary>
		public virtual void blockContractCheck(string contractSlotId, string processingContractSlotId)
		{
			object contractSlots = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots"}));
			if (( contractSlots == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:87: characters 28-82)");
			}
			object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
			// completedContractsCount must already exist; completedContractsCountCheck or earlier
			// play is expected to have written it, otherwise this throws.
			object compledtedContractsCount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}));
			int completedContractsCountInt = default(int);
			if (( compledtedContractsCount != default(object) ))
			{
				completedContractsCountInt = global::haxe.lang.Runtime.toInt(compledtedContractsCount);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:89: characters 42-106)");
			}
			// Can be zero or negative. For example, a limit of 5 with 5 started contracts gives 0.
			int availableContracts = ( global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "maxDailyContractsCount"}))) - completedContractsCountInt );
			// The slot object is tested for a state, but the state itself is read again through
			// the storage path so it reflects the latest write.
			if (( global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true) != default(object) ))
			{
				object state = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state"}));
				if (( state == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:94: characters 32-108)");
				}
				// processingContractSlotId "-1" means no contract is running. A running contract
				// in this very slot does not block it.
				if (( ( ( availableContracts <= 0 ) || ( ( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(processingContractSlotId)) != -1 ) && ! (string.Equals(processingContractSlotId, contractSlotId)) ) ) ))
				{
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Ready"))
					{
						// Both times are set to 0 because Blocked and Ready carry no timer.
						this.setContractState(contractSlotId, "Blocked", 0, 0);
					}
				}
				else if (( ( availableContracts > 0 ) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Blocked") ))
				{
					// Reached only with contracts left. A Blocked slot stays Blocked while any
					// other slot is Processing.
					if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(processingContractSlotId)) == -1 ))
					{
						this.setContractState(contractSlotId, "Ready", 0, 0);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Returns maxDailyContractsCount minus completedContractsCount. The result may go below
		/// zero: a limit of 3 with a count of 4 gives -1, so callers test for &lt;= 0 rather than
		/// == 0. Throws if the counter is missing.
		/// </summary>
		public virtual int getAvailableContracts()
		{
			object compledtedContractsCount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}));
			int completedContractsCountInt = default(int);
			if (( compledtedContractsCount != default(object) ))
			{
				completedContractsCountInt = global::haxe.lang.Runtime.toInt(compledtedContractsCount);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:112: characters 42-106)");
			}
			return ( global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "maxDailyContractsCount"}))) - completedContractsCountInt );
		}
		
		
		/// <summary>
		/// Tries to put a new random contract into a slot and returns true only when it did. With
		/// needAvailableToAddCheck true, it refuses while the current state's endTime is still
		/// ahead and when no contracts are left today. With false, both tests are skipped. A slot
		/// that already has both state and data is never refilled.
		/// </summary>
		public virtual bool newContractCheck(string contractSlotId, bool needAvailableToAddCheck, double time)
		{
			object contractSlots = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots"}));
			if (( contractSlots == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:118: characters 28-82)");
			}
			object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
			// The wait applies only to slots that already have a state; a brand-new slot is never
			// delayed.
			if (( ( global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true) != default(object) ) && needAvailableToAddCheck ))
			{
				object state = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state"}));
				if (( state == default(object) ))
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:124: characters 32-108)");
				}
				// For example, an Empty state with endTime 1,000 refuses at time 900 and allows a
				// contract from time 1,000 on.
				if (( global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(state, "endTime", 790726024, true)) ), ((object) (time) )) > 0 ))
				{
					return false;
				}
			}
			int availableContracts = this.getAvailableContracts();
			// A slot qualifies when either part is missing. updateContract deletes data just
			// before calling, so there the result depends only on the wait and the daily limit.
			if (( ( global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true) == default(object) ) || ( global::haxe.lang.Runtime.getField(contractSlot, "data", 1113806378, true) == default(object) ) ))
			{
				if (( needAvailableToAddCheck && ( availableContracts <= 0 ) ))
				{
					return false;
				}
				// The contract type is drawn using the current headquarters level; setContractData
				// then stores the data and marks the slot Ready.
				this.setContractData(contractSlotId, time, this.getRandomContractType());
				if (needAvailableToAddCheck)
				{
					-- availableContracts;
				}
				return true;
			}
			// Reached when the slot holds both a state and data.
			return false;
		}
		
		
		/// <summary>
		/// Swaps the contract in one slot for a new one. It optionally charges premium currency for
		/// the time left, removes the old data and tries a refill. If the refill is refused, the
		/// slot is set to Empty until the next daily reset. The slot must already have a state, or
		/// this throws.
		/// </summary>
		public virtual void updateContract(string contractSlotId, bool needAvailableToAddCheck, bool speedUp, double time)
		{
			object airport = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport"}));
			if (( airport != default(object) ))
			{
				// Applies a due daily reset first, so the availability test inside
				// newContractCheck sees the current day's counter.
				this.completedContractsCountCheck(time, airport);
			}
			object contractSlots = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots"}));
			if (( contractSlots == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:158: characters 22-76)");
			}
			object contractSlot1 = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
			object state = default(object);
			// A slot without a state field cannot be updated.
			if (global::haxe.root.Reflect.hasField(contractSlot1, "state"))
			{
				state = global::haxe.lang.Runtime.getField(contractSlot1, "state", 67859985, true);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
			}
			if (speedUp)
			{
				// exchangeTime receives the milliseconds left (endTime - time) and the full length
				// (endTime - startTime), both truncated to int. Its result is spent as the "real"
				// resource with reason ContractReplaceSpeedUp.
				int exchangedRealResources = this.context.modules.resourceExchange.exchangeTime(((int) (( global::haxe.lang.Runtime.getField_f(state, "endTime", 790726024, true) - time )) ), ((int) (( global::haxe.lang.Runtime.getField_f(state, "endTime", 790726024, true) - global::haxe.lang.Runtime.getField_f(state, "startTime", 99632527, true) )) ));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (exchangedRealResources) )), global::rambo.ResourceChangeReason.ContractReplaceSpeedUp, default(object));
			}
			double startTime = global::haxe.lang.Runtime.getField_f(state, "startTime", 99632527, true);
			int tzOffset;
			object tz = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
			if (( tz != default(object) ))
			{
				tzOffset = global::haxe.lang.Runtime.toInt(tz);
			}
			else
			{
				tzOffset = 0;
			}
			// Compares startTime with the start of the current local day. If the old state began
			// on an earlier day, both checks are turned off and the refill cannot be refused. For
			// example, at time 90,000,000 with tzOffset 0 the day starts at 86,400,000, so a
			// startTime of 80,000,000 disables the checks.
			if (( startTime < global::System.Math.Floor(( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 8.64E+07 ) ) - tzOffset ) + 0.5) ))
			{
				needAvailableToAddCheck = false;
			}
			// Data is removed before the refill test so the slot always counts as lacking data in
			// newContractCheck.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			if (!(this.newContractCheck(contractSlotId, needAvailableToAddCheck, time)))
			{
				global::rambo.modules.TimeZoneModule _this = this.context.modules.timeZone;
				object tz1 = _this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int tzOffset1;
				if (( tz1 != default(object) ))
				{
					tzOffset1 = global::haxe.lang.Runtime.toInt(tz1);
				}
				else
				{
					tzOffset1 = 0;
				}
				// The Empty state runs from now until the next reset time (next local day start
				// plus globalUpdateTimeOffset). updateContracts' endTime wait keeps it empty until
				// then.
				this.clearContractSlot(contractSlotId, time, ( ( global::System.Math.Floor(( ( ( time + tzOffset1 ) - ( ( time + tzOffset1 ) % 8.64E+07 ) ) - tzOffset1 ) + 0.5) + 8.64E+07 ) + global::haxe.lang.Runtime.toDouble(_this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "globalUpdateTimeOffset"}))) ));
			}
			// The running slot is looked up again because this call may come while another slot is
			// Processing, and the new Ready slot must be blocked in that case.
			this.blockContractCheck(contractSlotId, this.getProcessingContractSlotId(contractSlots));
		}
		
		
		/// <summary>
		/// Removes the contract and marks the slot Empty for the given window. The endTime becomes
		/// the earliest time newContractCheck will refill the slot when waiting is enabled.
		/// </summary>
		public virtual void clearContractSlot(string contractSlotId, double startTime, double endTime)
		{
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			this.setContractState(contractSlotId, "Empty", startTime, endTime);
		}
		
		
		/// <summary>
		/// Replaces the whole state object, so any other fields on the previous state are dropped.
		/// </summary>
		public virtual void setContractState(string contractSlotId, string stateId, double startTime, double endTime)
		{
			// The new state has only stateId, startTime and endTime.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{stateId}, new int[]{99632527, 790726024}, new double[]{startTime, endTime})) ));
		}
		
		
		/// <summary>
		/// Builds a fresh contract of the given type for the slot and marks it Ready with zero
		/// times. The previous data is deleted first, so the slot never keeps parts of the old
		/// contract.
		/// </summary>
		public virtual void setContractData(string contractSlotId, double time, string contractType)
		{
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			object contractData = this.getNewContractData(contractType);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}), contractData);
			// Always Ready; updateContracts and updateContract follow with blockContractCheck,
			// which may turn it into Blocked.
			this.setContractState(contractSlotId, "Ready", 0, 0);
		}
		
		
		/// <summary>
		/// Starts the contract in a slot. It spends levelInfo.cost, marks the slot Processing for
		/// levelInfo.duration, counts the start toward today's limit, refreshes all slots and puts
		/// the airport map item into a matching "processing" state. The slot must hold data with a
		/// duration, and an airport must exist on the map, or it throws.
		/// </summary>
		public virtual void startContract(string contractSlotId, bool spendReal, double time)
		{
			object contractData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			if (( contractData == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:214: characters 27-102)");
			}
			// The spendReal flag is passed straight to spendResources; the reason carries the
			// contract type.
			this.context.modules.player.spendResources(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(contractData, "levelInfo", 2072677394, true), "cost", 1103412813, true), global::rambo.ResourceChangeReason.StartContract(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractData, "contractType", 1420160748, true))), ((object) (spendReal) ));
			object contractDuration = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data", "levelInfo", "duration"}));
			int contractDurationInt = default(int);
			if (( contractDuration != default(object) ))
			{
				contractDurationInt = global::haxe.lang.Runtime.toInt(contractDuration);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:217: characters 82-176)");
			}
			// For example, time 1,000 with duration 60,000 gives Processing from 1,000 to 61,000.
			this.setContractState(contractSlotId, "Processing", time, ( time + contractDurationInt ));
			object compledtedContractsCount = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}));
			int compledtedContractsCountInt = default(int);
			if (( compledtedContractsCount != default(object) ))
			{
				compledtedContractsCountInt = global::haxe.lang.Runtime.toInt(compledtedContractsCount);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:219: characters 42-106)");
			}
			// The counter grows when a contract starts, not when it is collected, so the limit
			// caps contracts started per day.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}), ((object) (( compledtedContractsCountInt + 1 )) ));
			// The refresh sees this slot as Processing, so every other Ready slot becomes Blocked.
			this.updateContracts(time);
			// The airport check comes after the slot state and counter have been written.
			object airport = this.context.modules.map.getAirport();
			if (( airport == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Чтобы выполнять контракты, нужен аэропорт");
			}
			global::rambo.StateMapStorage _this = this.context.mapStorage;
			object contractDuration1 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data", "levelInfo", "duration"}));
			int contractDurationInt1 = default(int);
			if (( contractDuration1 != default(object) ))
			{
				contractDurationInt1 = global::haxe.lang.Runtime.toInt(contractDuration1);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:234: characters 28-122)");
			}
			// The map item's window is the same as the slot's, using the duration read again from
			// storage.
			_this.setMapItemState(airport, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"processing"}, new int[]{99632527, 790726024}, new double[]{time, ( time + contractDurationInt1 )}));
		}
		
		
		/// <summary>
		/// Ends a running contract. With speedUp it charges premium currency for the time left,
		/// then marks the slot Finished and keeps the original start and end times. Every slot is
		/// then re-evaluated as if none were Processing, and the airport map item goes back to
		/// "idle". Both the slot state and data must exist, or it throws.
		/// </summary>
		public virtual void finishContract(string contractSlotId, bool speedUp, double time)
		{
			object contractSlotState = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state"}));
			if (( contractSlotState == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:240: characters 28-104)");
			}
			object contractData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			if (( contractData == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:241: characters 27-102)");
			}
			if (speedUp)
			{
				// exchangeTime gets the milliseconds left (endTime - time) and the contract's full
				// duration from levelInfo, both truncated to int. Its result is spent as "real"
				// with reason ContractSpeedUp and the contract type.
				int exchangedRealResources = this.context.modules.resourceExchange.exchangeTime(((int) (( global::haxe.lang.Runtime.getField_f(contractSlotState, "endTime", 790726024, true) - time )) ), ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(contractData, "levelInfo", 2072677394, true), "duration", 344854356, true)) ));
				global::rambo.ResourceChangeReason reason = global::rambo.ResourceChangeReason.ContractSpeedUp(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractData, "contractType", 1420160748, true)));
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (exchangedRealResources) )), reason, default(object));
			}
			// Only stateId changes; the times are copied from the old state, so
			// collectContractReward can still compare startTime with the day start.
			this.setContractState(contractSlotId, "Finished", global::haxe.lang.Runtime.getField_f(contractSlotState, "startTime", 99632527, true), global::haxe.lang.Runtime.getField_f(contractSlotState, "endTime", 790726024, true));
			object contractSlots = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots"}));
			if (( contractSlots == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:250: characters 28-82)");
			}
			{
				int _g1 = 0;
				global::haxe.root.Array _g2 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractSlots);
				while (( _g1 < _g2.length ))
				{
					string contractSlotId1 = global::haxe.lang.Runtime.toString(_g2.__get(_g1));
					 ++ _g1;
					// Passing "-1" says no slot is running. Blocked slots become Ready when
					// contracts are left, and Ready slots are blocked only if the daily limit is
					// used up.
					this.blockContractCheck(contractSlotId1, "-1");
				}
			}
			object airport = this.context.modules.map.getAirport();
			// The idle state starts now and has endTime 0.
			this.context.mapStorage.setMapItemState(airport, new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{99632527, 790726024}, new double[]{time, 0}));
		}
		
		
		/// <summary>
		/// Lets the player pay to clear today's contract counter early. It charges premium currency
		/// for the time left until the next reset, sets the counter to 0 and ends the wait of every
		/// Empty slot now. The full refresh then refills them. nextContractsAddTime is not changed,
		/// so the scheduled reset still happens later.
		/// </summary>
		public virtual void resetCompletedContractsCount(double time)
		{
			global::rambo.modules.ContractsModule _gthis = this;
			global::rambo.modules.TimeZoneModule _this = this.context.modules.timeZone;
			object tz = _this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
			int tzOffset;
			if (( tz != default(object) ))
			{
				tzOffset = global::haxe.lang.Runtime.toInt(tz);
			}
			else
			{
				tzOffset = 0;
			}
			// Despite its name, the value is the milliseconds from time until the next reset. At
			// time 90,000,000 with tzOffset 0 and an offset of 0, the reset is at 172,800,000 and
			// the value is 82,800,000.
			int elapsedHoursFromDayStart = ((int) (( ( ( global::System.Math.Floor(( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 8.64E+07 ) ) - tzOffset ) + 0.5) + 8.64E+07 ) + global::haxe.lang.Runtime.toDouble(_this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "globalUpdateTimeOffset"}))) ) - time )) );
			// The same value is passed as both the remaining and the total time.
			int exchangedRealResources = this.context.modules.resourceExchange.exchangeTime(elapsedHoursFromDayStart, elapsedHoursFromDayStart);
			this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("real", ((object) (exchangedRealResources) )), global::rambo.ResourceChangeReason.CompletedContractsCountReset, default(object));
			// Reset before the slot loop so the refresh below sees the full daily allowance.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "completedContractsCount"}), ((object) (0) ));
			object airport = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport"}));
			if (( airport != default(object) ))
			{
				object contractSlots = global::haxe.lang.Runtime.getField(airport, "contractSlots", 546050115, true);
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractSlots);
					while (( _g < _g1.length ))
					{
						string contractSlotId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						bool needProlongContractState = false;
						if (( global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(contractSlots, contractSlotId), "state", 67859985, true) != default(object) ))
						{
							object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
							object state = default(object);
							if (global::haxe.root.Reflect.hasField(contractSlot, "state"))
							{
								state = global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true);
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
							}
							// Only Empty slots are shortened; Replacing and other timed states
							// keep their endTime.
							needProlongContractState = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Empty");
						}
						else
						{
							needProlongContractState = false;
						}
						if (needProlongContractState)
						{
							// Setting endTime to now satisfies the endTime > time test in
							// newContractCheck, so the refresh may refill the slot at once.
							_gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state", "endTime"}), ((object) (time) ));
						}
					}
				}
			}
			// Runs the normal pass, which also reapplies blocking with the new allowance.
			this.updateContracts(time);
		}
		
		
		/// <summary>
		/// Removes a slot's contract and starts the Replacing wait, which lasts
		/// commonVariables.manuallyReplaceContractDelay from now. updateContracts does not refill a
		/// Replacing slot; updateContract is the call that gives it a new contract.
		/// </summary>
		public virtual void replaceContract(string contractSlotId, double time)
		{
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			this.setContractState(contractSlotId, "Replacing", time, ( time + global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "manuallyReplaceContractDelay"}))) ));
		}
		
		
		/// <summary>
		/// Draws a contract type weighted by headquarters level. contractSettings.levelWeights is
		/// an array indexed by the headquarters level, and each element maps contract type to
		/// weight. The keys are the candidates, and the weight function is built around the same
		/// element.
		/// </summary>
		public virtual string getRandomContractType()
		{
			object hqInfo = this.context.mapStorage.getHeadquarters();
			// The level is truncated to int and used as an index, so each level from 0 up needs an
			// entry.
			object contractLevelWeight = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"contractSettings", "levelWeights"}))) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hqInfo, "level", 1919096196, true)) ));
			return global::haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractLevelWeight), new global::rambo.modules.ContractsModule_getRandomContractType_296__Fun(contractLevelWeight)));
		}
		
		
		/// <summary>
		/// Builds the data object for a new contract of the given type at the current headquarters
		/// level. The result holds icon, contractType and levelInfo (cost, duration, baseReward,
		/// optionalRewards). Throws if contracts has no entry for the type.
		/// </summary>
		public virtual object getNewContractData(string contractType)
		{
			object contractTypeDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"contracts", contractType}));
			if (( contractTypeDef == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:302: characters 27-75)");
			}
			object hqInfo = this.context.mapStorage.getHeadquarters();
			// The level entry is passed through copyObjectDynamic before use, and the headquarters
			// level selects it from the type's levels array.
			object contractLevelDef = global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(contractTypeDef, "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(hqInfo, "level", 1919096196, true)) )));
			// Shared by the base and optional choices. Each pick adds to it, and later picks skip
			// what it holds, so a contract does not repeat a resource type or category.
			global::haxe.root.Array takenCategories = new global::haxe.root.Array(new object[]{});
			// The base category is chosen first so its resource type is already taken when the
			// optional rewards are drawn.
			object baseCategory = this.chooseBaseContractRewardCategory(contractLevelDef, takenCategories);
			object baseContractReward = default(object);
			object cost = global::haxe.lang.Runtime.getField(contractLevelDef, "cost", 1103412813, true);
			int duration = ((int) (global::haxe.lang.Runtime.getField_f(contractLevelDef, "duration", 344854356, true)) );
			object baseReward = this.getRewardFromCategory(baseCategory);
			// Optional rewards are rolled after the base reward, so the order of random calls is:
			// base category, base amount, then each optional category and amount.
			global::haxe.root.Array optionalRewards = this.chooseOptionalContractRewards(contractLevelDef, takenCategories);
			baseContractReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{1103412813, 1609273956, 1665817184}, new object[]{cost, optionalRewards, baseReward}, new int[]{344854356}, new double[]{((double) (duration) )})) );
			string contractIconPath = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractTypeDef, "icon", 1169352569, true));
			return ((object) (new global::haxe.lang.DynamicObject(new int[]{1169352569, 1420160748, 2072677394}, new object[]{contractIconPath, contractType, baseContractReward}, new int[]{}, new double[]{})) );
		}
		
		
		/// <summary>
		/// Rolls optionalRewardCount optional rewards, each from a newly chosen category. Throws
		/// when the count is below 1. takenCategories grows with each pick, so later rewards avoid
		/// earlier categories.
		/// </summary>
		public virtual global::haxe.root.Array chooseOptionalContractRewards(object contractLevelDef, global::haxe.root.Array takenCategories)
		{
			int optionalRewardCount = ((int) (global::haxe.lang.Runtime.getField_f(contractLevelDef, "optionalRewardCount", 1823118112, true)) );
			if (( optionalRewardCount < 1 ))
			{
				throw global::haxe.lang.HaxeException.wrap("Кол-во наград в контракте < 1");
			}
			global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
			{
				int _g = 0;
				while (( _g < optionalRewardCount ))
				{
					 ++ _g;
					// The category choice must come before the amount roll because it records the
					// category in takenCategories.
					object optionalCategory = this.chooseOptionalContractRewardCategory(contractLevelDef, takenCategories);
					result.push(this.getRewardFromCategory(optionalCategory));
				}
			}
			return result;
		}
		
		
		/// <summary>
		/// Turns a reward category into a concrete reward with a rolled amount. The first key of
		/// category.reward picks the kind, and the result is an object with that one key. Any other
		/// key throws "invalid choice".
		/// </summary>
		public virtual object getRewardFromCategory(object rewardCategory)
		{
			object reward = default(object);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true)).__get(0)))
			{
				case "heroBoostConsumables":
				{
					object result = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true), "heroBoostConsumables", 758636583, true);
					int min = ((int) (global::haxe.lang.Runtime.getField_f(result, "min", 5443986, true)) );
					int max = ((int) (global::haxe.lang.Runtime.getField_f(result, "max", 5442212, true)) );
					string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
					// The amount is min plus a truncated random() times (max - min + 1). If
					// random() returns values in [0, 1), the result is an integer from min to max.
					// For example, min 2 and max 4 gives 2, 3 or 4.
					int amount = min + ((int) (this.context.modules.random.random() * ( max - min + 1 )) );
					object baseHeroItem = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{id}, new int[]{1426264536}, new double[]{amount})) );
					reward = new global::haxe.lang.DynamicObject(new int[]{758636583}, new object[]{baseHeroItem}, new int[]{}, new double[]{});
					break;
				}
				
				case "heroPart":
				{
					object result = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true), "heroPart", 1472908557, true);
					int min = ((int) (global::haxe.lang.Runtime.getField_f(result, "min", 5443986, true)) );
					int max = ((int) (global::haxe.lang.Runtime.getField_f(result, "max", 5442212, true)) );
					string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "defId", 1461859584, true));
					int amount = min + ((int) (this.context.modules.random.random() * ( max - min + 1 )) );
					object baseHeroPart = ((object) (new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{defId}, new int[]{1426264536}, new double[]{amount})) );
					reward = new global::haxe.lang.DynamicObject(new int[]{1472908557}, new object[]{baseHeroPart}, new int[]{}, new double[]{});
					break;
				}
				
				case "resource":
				{
					object result = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(rewardCategory, "reward", 186260335, true), "resource", 312499406, true);
					// Resource amounts vary by a tenth of the defined amount, truncated. An amount
					// of 100 gives a range of 90 to 110. An amount of 5 gives 5/10 = 0.5,
					// truncated to 0, so the reward is exactly 5.
					int min = ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) - ((int) (((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) / 10.0) );
					int max = ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) + ((int) (((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) / 10.0) );
					string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
					int amount = min + ((int) (this.context.modules.random.random() * ( max - min + 1 )) );
					object baseResource = ((object) (new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{type}, new int[]{1426264536}, new double[]{amount})) );
					reward = new global::haxe.lang.DynamicObject(new int[]{312499406}, new object[]{baseResource}, new int[]{}, new double[]{});
					break;
				}
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
			}
			return reward;
		}
		
		
		/// <summary>
		/// Picks the base reward from baseRewardCategories.resources, filtered against
		/// takenCategories. If it is a resource, its type is recorded so no optional reward repeats
		/// it. Hero rewards record nothing.
		/// </summary>
		public virtual object chooseBaseContractRewardCategory(object contractLevelDef, global::haxe.root.Array takenCategories)
		{
			// This field lookup is the only one in this file that does not ask for errors on a
			// missing field.
			object category = this.chooseContractRewardCategory(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(contractLevelDef, "baseRewardCategories", 546812252, true), "resources", 967890917, false)) ), takenCategories);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(category, "reward", 186260335, true)).__get(0)))
			{
				case "heroBoostConsumables":
				case "heroPart":
				{
					//Do Nothing
					break;
				}
				
				case "resource":
				{
					// The resource type, not a category name, goes into takenCategories; the
					// optional filters then compare it with resource types.
					takenCategories.push(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(category, "reward", 186260335, true), "resource", 312499406, true), "type", 1292432058, true)));
					break;
				}
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
			}
			
			return category;
		}
		
		
		/// <summary>
		/// Picks one optional reward entry. It chooses a random urn from optionalRewardUrns, draws
		/// a category name by weight from that urn until the name is acceptable, records it, and
		/// then picks a concrete entry from optionalRewardCategories under that name.
		/// </summary>
		public virtual object chooseOptionalContractRewardCategory(object contractLevelDef, global::haxe.root.Array takenCategories)
		{
			object rewardsUrn = default(object);
			// This value is the urn count minus one, and the next line multiplies by it plus one,
			// so the index is random() times the urn count, truncated. With 3 urns, values in [0,
			// 1) map to index 0, 1 or 2.
			int rewardsUrnCount = ( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(contractLevelDef, "optionalRewardUrns", 1421311665, true)) ).length - 1 );
			rewardsUrn = global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(contractLevelDef, "optionalRewardUrns", 1421311665, true)) ).__get(((int) (( this.context.modules.random.random() * ( rewardsUrnCount + 1 ) )) )));
			string optionalCategory = default(string);
			// The draw repeats until it is accepted; the urn must keep at least one acceptable
			// key, or the loop does not end.
			while (true)
			{
				optionalCategory = global::haxe.lang.Runtime.toString(this.context.modules.random.weightedRandom(global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(rewardsUrn), new global::rambo.modules.ContractsModule_chooseOptionalContractRewardCategory_382__Fun(rewardsUrn)));
				// A name is accepted when it is not already in takenCategories and, once "Part"
				// has been taken, does not contain "Part". As a result a contract gets at most one
				// optional category whose name contains "Part".
				if (( ( ( takenCategories.indexOf(optionalCategory, default(object)) == -1 ) && ( takenCategories.indexOf("Part", default(object)) == -1 || global::haxe.lang.StringExt.indexOf(optionalCategory, "Part", default(object)) == -1 ) ) ))
				{
					break;
				}
			}
			// Any category containing "Part" is stored as "Part" itself, which is what the test
			// above looks for.
			if (( global::haxe.lang.StringExt.indexOf(optionalCategory, "Part", default(object)) != -1 ))
			{
				takenCategories.push("Part");
			}
			else
			{
				takenCategories.push(optionalCategory);
			}
			// takenCategories is passed on so resource entries whose type is already used are
			// dropped inside that category as well.
			return this.chooseContractRewardCategory(((global::haxe.root.Array) (global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(contractLevelDef, "optionalRewardCategories", 1986381547, true), optionalCategory)) ), takenCategories);
		}
		
		
		/// <summary>
		/// Picks one entry from a list of reward entries by weight, after dropping those not
		/// allowed. Consumable rewards always stay. Hero part rewards stay only when the hero's
		/// restriction is met, or it has none. Resource rewards stay only when their type is not in
		/// takenCategories. Unknown reward kinds throw.
		/// </summary>
		public virtual object chooseContractRewardCategory(global::haxe.root.Array rewards, global::haxe.root.Array takenCategories)
		{
			global::rambo.modules.ContractsModule _gthis = this;
			global::haxe.root.Array resourceArray = new global::haxe.root.Array(new object[]{});
			{
				int _g = 0;
				while (( _g < rewards.length ))
				{
					object reward = rewards.__get(_g);
					 ++ _g;
					bool rewardCheck = false;
					// As in getRewardFromCategory, only the first key of reward decides the kind.
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true)).__get(0)))
					{
						case "heroBoostConsumables":
						{
							rewardCheck = true;
							break;
						}
						
						case "heroPart":
						{
							string defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true), "heroPart", 1472908557, true), "defId", 1461859584, true));
							bool restrictionMet = true;
							// The hero must exist in heroes definitions, otherwise the whole
							// choice throws rather than skipping the entry.
							object heroDef = _gthis.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", defId}));
							if (( heroDef == default(object) ))
							{
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:399: characters 12-51)");
							}
							if (global::haxe.root.Reflect.hasField(heroDef, "restriction"))
							{
								if (( _gthis.context.defs._get(new global::haxe.root.Array(new object[]{"heroes", defId})) == default(object) ))
								{
									throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:399: characters 12-51)");
								}
								// Only heroes with a restriction field are tested; the rest always
								// pass.
								restrictionMet = _gthis.context.modules.restrictions.areRestrictionsMet(global::haxe.lang.Runtime.getField(heroDef, "restriction", 996864012, true));
							}
							rewardCheck = restrictionMet;
							break;
						}
						
						case "resource":
						{
							// For example, with takenCategories holding a type already given as
							// the base reward, any entry of that type is left out.
							rewardCheck = ( takenCategories.indexOf(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(reward, "reward", 186260335, true), "resource", 312499406, true), "type", 1292432058, true)), default(object)) == -1 );
							break;
						}
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
					}
					if (rewardCheck)
					{
						resourceArray.push(reward);
					}
				}
			}
			global::rambo.modules.RandomModule random = this.context.modules.random;
			global::rambo.modules.ContractsModule_chooseContractRewardCategory_421__Fun weightFunction;
			// The weight function holds no data of its own here, so one instance is created on
			// first use and kept in its static __hx_current for later calls.
			if (( global::rambo.modules.ContractsModule_chooseContractRewardCategory_421__Fun.__hx_current != null ))
			{
				weightFunction = global::rambo.modules.ContractsModule_chooseContractRewardCategory_421__Fun.__hx_current;
			}
			else
			{
				weightFunction = new global::rambo.modules.ContractsModule_chooseContractRewardCategory_421__Fun();
				global::rambo.modules.ContractsModule_chooseContractRewardCategory_421__Fun.__hx_current = weightFunction;
			}
			// The candidates are the filtered entries, so an entry removed above can never be
			// drawn.
			return random.weightedRandom(resourceArray, weightFunction);
		}
		
		
		/// <summary>
		/// Retries paying out the airport's overheadResources, the amounts left over when a reward
		/// could not be fully granted. For each resource type, the amount still left is stored
		/// back, or the key is removed when nothing is left. The whole map is deleted when it ends
		/// up empty. Nothing happens without an airport or without that field.
		/// </summary>
		public virtual void collectOverheadResources(double time)
		{
			global::rambo.modules.ContractsModule _gthis = this;
			object airport = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport"}));
			if (( ( airport != default(object) ) && global::haxe.root.Reflect.hasField(airport, "overheadResources") ))
			{
				object airportResources = default(object);
				if (global::haxe.root.Reflect.hasField(airport, "overheadResources"))
				{
					airportResources = global::haxe.lang.Runtime.getField(airport, "overheadResources", 603624657, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"overheadResources\" is missing");
				}
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(airportResources);
					while (( _g < _g1.length ))
					{
						string resourceType = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						// Amounts are read from the airport object taken at the start, and each
						// one is passed to the player module.
						int amount = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(airportResources, resourceType));
						// The returned value is stored as what is still owed;
						// collectContractReward treats addOneResource's return as the part not
						// granted.
						int added = _gthis.context.modules.player.addOneResource(resourceType, amount, global::rambo.ResourceChangeReason.CollectContractReward("Overhead"));
						// Zero or less means the full amount was granted, so the key is removed.
						if (( added > 0 ))
						{
							_gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources", resourceType}), ((object) (added) ));
						}
						else
						{
							_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources", resourceType}));
						}
					}
				}
				if (global::haxe.root.Reflect.hasField(airport, "overheadResources"))
				{
					airportResources = global::haxe.lang.Runtime.getField(airport, "overheadResources", 603624657, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"overheadResources\" is missing");
				}
				// The map is read again from the airport object and removed once no types remain,
				// so a later collectContractReward or this method sees no field.
				if (( global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(airportResources).length == 0 ))
				{
					_gthis.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources"}));
				}
			}
		}
		
		
		/// <summary>
		/// Scales down resource rewards by a per-type multiplier: the new amount is the old amount
		/// times resRemoveMultiplier[type], truncated to int. It applies to the base and optional
		/// rewards of every Finished slot that still has data, and to the airport's
		/// overheadResources. Hero rewards are never changed.
		/// </summary>
		public virtual void applyPlundering(object resRemoveMultiplier)
		{
			global::rambo.modules.ContractsModule _gthis = this;
			object airport = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport"}));
			if (( airport != default(object) ))
			{
				object contractSlots = global::haxe.lang.Runtime.getField(airport, "contractSlots", 546050115, true);
				_gthis.getProcessingContractSlotId(contractSlots);
				{
					int _g = 0;
					global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(contractSlots);
					while (( _g < _g1.length ))
					{
						string contractSlotId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						 ++ _g;
						object contractSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
						// Only Finished contracts with data are changed; running, ready or empty
						// slots keep their rewards.
						bool needApplyPlundering = false;
						bool isFinished = false;
						if (( global::haxe.lang.Runtime.getField(contractSlot, "state", 67859985, true) != default(object) ))
						{
							object stateSlot = global::haxe.root.Reflect.field(contractSlots, contractSlotId);
							object state = default(object);
							if (global::haxe.root.Reflect.hasField(stateSlot, "state"))
							{
								state = global::haxe.lang.Runtime.getField(stateSlot, "state", 67859985, true);
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"state\" is missing");
							}
							isFinished = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(state, "stateId", 912399436, true)), "Finished");
						}
						else
						{
							isFinished = false;
						}
						if (isFinished)
						{
							needApplyPlundering = !(( global::haxe.lang.Runtime.getField(contractSlot, "data", 1113806378, true) == default(object) ));
						}
						else
						{
							needApplyPlundering = false;
						}
						if (needApplyPlundering)
						{
							object data = default(object);
							if (global::haxe.root.Reflect.hasField(contractSlot, "data"))
							{
								data = global::haxe.lang.Runtime.getField(contractSlot, "data", 1113806378, true);
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"data\" is missing");
							}
							object baseReward = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data, "levelInfo", 2072677394, true), "baseReward", 1665817184, true);
							switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(baseReward).__get(0)))
							{
								case "heroBoostConsumables":
								case "heroPart":
								{
									//Do Nothing
									break;
								}
								
								case "resource":
								{
									object result = global::haxe.lang.Runtime.getField(baseReward, "resource", 312499406, true);
									// For example, an amount of 100 with a multiplier of 0.7
									// becomes 70.
									int newAmount = ((int) (((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resRemoveMultiplier, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))))) );
									string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
									object newReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{type}, new int[]{1426264536}, new double[]{newAmount})) );
									// The base reward is rewritten even when it becomes 0, so it
									// always stays present.
									_gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data", "levelInfo", "baseReward"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{312499406}, new object[]{newReward}, new int[]{}, new double[]{})) ));
									break;
								}
								
								default:
								{
									throw global::haxe.lang.HaxeException.wrap("invalid choice");
								}
							}
							
							object data1 = default(object);
							if (global::haxe.root.Reflect.hasField(contractSlot, "data"))
							{
								data1 = global::haxe.lang.Runtime.getField(contractSlot, "data", 1113806378, true);
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"data\" is missing");
							}
							// The optional list is rebuilt rather than edited in place, then
							// written back as a whole.
							global::haxe.root.Array optionalRewards = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(data1, "levelInfo", 2072677394, true), "optionalRewards", 1609273956, true)) );
							global::haxe.root.Array newOptionalRewards = new global::haxe.root.Array(new object[]{});
							{
								int _g2 = 0;
								while (( _g2 < optionalRewards.length ))
								{
									object reward = optionalRewards.__get(_g2);
									 ++ _g2;
									switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
									{
										case "heroBoostConsumables":
										{
											newOptionalRewards.push(reward);
											break;
										}
										
										case "heroPart":
										{
											newOptionalRewards.push(reward);
											break;
										}
										
										case "resource":
										{
											object result = global::haxe.lang.Runtime.getField(reward, "resource", 312499406, true);
											int newAmount = ((int) (((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resRemoveMultiplier, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))))) );
											// A resource reward that drops to 0 or below is
											// removed. For example, 3 times 0.2 is 0.6, which
											// becomes 0, so the entry is dropped.
											if (( newAmount > 0 ))
											{
												string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
												object newReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{type}, new int[]{1426264536}, new double[]{newAmount})) );
												newOptionalRewards.push(((object) (new global::haxe.lang.DynamicObject(new int[]{312499406}, new object[]{newReward}, new int[]{}, new double[]{})) ));
											}
											break;
										}
										
										default:
										{
											throw global::haxe.lang.HaxeException.wrap("invalid choice");
										}
									}
									
								}
							}
							_gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data", "levelInfo", "optionalRewards"}), ((object) (newOptionalRewards) ));
						}
					}
				}
				if (global::haxe.root.Reflect.hasField(airport, "overheadResources"))
				{
					object airportResources = default(object);
					if (global::haxe.root.Reflect.hasField(airport, "overheadResources"))
					{
						airportResources = global::haxe.lang.Runtime.getField(airport, "overheadResources", 603624657, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"overheadResources\" is missing");
					}
					{
						int _g = 0;
						global::haxe.root.Array _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(airportResources);
						while (( _g < _g1.length ))
						{
							string resourceType = global::haxe.lang.Runtime.toString(_g1.__get(_g));
							 ++ _g;
							int amount = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(airportResources, resourceType));
							// Leftover amounts are scaled the same way and written back even when
							// they become 0; collectOverheadResources later removes zero entries.
							_gthis.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources", resourceType}), ((object) (((int) (( amount * global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(resRemoveMultiplier, resourceType)) )) )) ));
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Grants a finished contract's rewards, records any resource amounts that could not be
		/// granted as airport overheadResources, and then clears or refills the slot. The returned
		/// object summarizes what was given: the granted base resource amount, a converted hero
		/// part result, the last optional resource and the list of consumable ids. It also queues a
		/// CollectContractReward event. The slot must have data and a state, or it throws.
		/// </summary>
		public virtual object collectContractReward(string contractSlotId, double time)
		{
			// Any earlier leftovers are dropped before this contract's leftovers are stored.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources"}));
			object contractData = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "data"}));
			if (( contractData == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:510: characters 27-102)");
			}
			// Starts with a default entry under the same key that the resource branch replaces;
			// hero base rewards keep the default.
			object overheadResources = ((object) (new global::haxe.lang.DynamicObject(new int[]{110295551}, new object[]{new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{""}, new int[]{1426264536}, new double[]{0})}, new int[]{}, new double[]{})) );
			object baseReward = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(contractData, "levelInfo", 2072677394, true), "baseReward", 1665817184, true);
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(baseReward).__get(0)))
			{
				case "heroBoostConsumables":
				{
					object result = global::haxe.lang.Runtime.getField(baseReward, "heroBoostConsumables", 758636583, true);
					this.context.modules.heroes.addHeroBoostConsumables(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ));
					break;
				}
				
				case "heroPart":
				{
					object result = global::haxe.lang.Runtime.getField(baseReward, "heroPart", 1472908557, true);
					this.context.modules.heroes.addHeroParts(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ));
					break;
				}
				
				case "resource":
				{
					object result = global::haxe.lang.Runtime.getField(baseReward, "resource", 312499406, true);
					// addOneResource's return is treated as the part that could not be granted; a
					// positive value is kept as overhead for that type.
					int newAmount = this.context.modules.player.addOneResource(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ), global::rambo.ResourceChangeReason.CollectContractReward(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractData, "contractType", 1420160748, true))));
					if (( newAmount > 0 ))
					{
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}), ((object) (newAmount) ));
					}
					string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
					// For example, a reward of 100 with 30 not granted reports 70 and stores 30 as
					// overhead.
					int gotAmount = ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) - newAmount;
					object rewardGet = ((object) (new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{type}, new int[]{1426264536}, new double[]{gotAmount})) );
					overheadResources = ((object) (new global::haxe.lang.DynamicObject(new int[]{110295551}, new object[]{rewardGet}, new int[]{}, new double[]{})) );
					break;
				}
				
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
			}
			
			global::haxe.root.Array optionalRewards = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(contractData, "levelInfo", 2072677394, true), "optionalRewards", 1609273956, true)) );
			global::haxe.root.Array consumables = new global::haxe.root.Array(new object[]{});
			{
				int _g = 0;
				global::haxe.root.Array _g1 = optionalRewards;
				while (( _g < _g1.length ))
				{
					object reward = _g1.__get(_g);
					 ++ _g;
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
					{
						case "heroBoostConsumables":
						{
							object result = global::haxe.lang.Runtime.getField(reward, "heroBoostConsumables", 758636583, true);
							this.context.modules.heroes.addHeroBoostConsumables(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ));
							// Optional consumable rewards must have an amount of at most 1; a
							// larger amount throws with the contract type in the message.
							if (( global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) )) ), ((object) (1) )) > 0 ))
							{
								throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Кол-во медалей в награде за контракт ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractData, "contractType", 1420160748, true))), " > 1! Должна быть ОДНА!"));
							}
							string id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true));
							// Only the id is reported per consumable; all of them are gathered
							// into one list.
							object rewardGet = ((object) (new global::haxe.lang.DynamicObject(new int[]{1380487884}, new object[]{id}, new int[]{}, new double[]{})) );
							consumables.push(rewardGet);
							break;
						}
						
						case "heroPart":
						{
							object result = global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true);
							object addHeroPartResult = this.context.modules.heroes.addHeroParts(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "defId", 1461859584, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ));
							// Each heroPart reward overwrites this field, so the summary holds
							// only the last one.
							global::haxe.lang.Runtime.setField(overheadResources, "heroPart", 1472908557, this.context.modules.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(addHeroPartResult, "heroId", 138734197, true)) )) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "defId", 1461859584, true)), false, addHeroPartResult));
							break;
						}
						
						case "resource":
						{
							object result = global::haxe.lang.Runtime.getField(reward, "resource", 312499406, true);
							int newAmount = this.context.modules.player.addOneResource(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true)), ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ), global::rambo.ResourceChangeReason.CollectContractReward(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(contractData, "contractType", 1420160748, true))));
							if (( newAmount > 0 ))
							{
								// Overhead is stored per type with a plain set, so a later reward
								// of the same type replaces an earlier leftover for it.
								this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "airport", "overheadResources", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}), ((object) (newAmount) ));
							}
							string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true));
							int gotAmount = ((int) (global::haxe.lang.Runtime.getField_f(result, "amount", 1426264536, true)) ) - newAmount;
							object rewardGet = ((object) (new global::haxe.lang.DynamicObject(new int[]{1292432058}, new object[]{type}, new int[]{1426264536}, new double[]{gotAmount})) );
							// Like heroPart, only the last optional resource appears in the
							// summary.
							global::haxe.lang.Runtime.setField(overheadResources, "optionalResource", 107571342, rewardGet);
							break;
						}
						
						default:
						{
							throw global::haxe.lang.HaxeException.wrap("invalid choice");
						}
					}
					
				}
			}
			// The consumables field is added only when at least one consumable was granted.
			if (( consumables.length > 0 ))
			{
				global::haxe.lang.Runtime.setField(overheadResources, "consumables", 1021241968, ((object) (consumables) ));
			}
			int availableContracts = this.getAvailableContracts();
			object contractState = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "airport", "contractSlots", contractSlotId, "state"}));
			if (( contractState == default(object) ))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/ContractsModule.hx:566: characters 28-104)");
			}
			double startTime = global::haxe.lang.Runtime.getField_f(contractState, "startTime", 99632527, true);
			int tzOffset;
			object tz = this.context.modules.timeZone.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
			if (( tz != default(object) ))
			{
				tzOffset = global::haxe.lang.Runtime.toInt(tz);
			}
			else
			{
				tzOffset = 0;
			}
			// True when the contract's state began before the start of the current local day, for
			// example startTime 80,000,000 against a day start of 86,400,000.
			bool contractDoneAfterNightCheck = ( startTime < global::System.Math.Floor(( ( ( time + tzOffset ) - ( ( time + tzOffset ) % 8.64E+07 ) ) - tzOffset ) + 0.5) );
			// With contracts left and a same-day start, the slot is simply emptied until the next
			// reset. Otherwise updateContract decides. There a start on an earlier day always
			// yields a new contract, while no contracts left on the same day ends with the slot
			// Empty until the next reset.
			if (( availableContracts > 0 && ! (contractDoneAfterNightCheck) ))
			{
				global::rambo.modules.TimeZoneModule _this = this.context.modules.timeZone;
				object tz1 = _this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
				int tzOffset1;
				if (( tz1 != default(object) ))
				{
					tzOffset1 = global::haxe.lang.Runtime.toInt(tz1);
				}
				else
				{
					tzOffset1 = 0;
				}
				this.clearContractSlot(contractSlotId, time, ( ( global::System.Math.Floor(( ( ( time + tzOffset1 ) - ( ( time + tzOffset1 ) % 8.64E+07 ) ) - tzOffset1 ) + 0.5) + 8.64E+07 ) + global::haxe.lang.Runtime.toDouble(_this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "globalUpdateTimeOffset"}))) ));
			}
			else
			{
				// Passes true for the checks and false for speedUp, so nothing is charged here.
				this.updateContract(contractSlotId, true, false, time);
			}
			// The event is queued after all slot changes, so handlers see the slot's final state.
			this.context.commandEvents.events.push(global::rambo.Event.CollectContractReward);
			return overheadResources;
		}
		
		
		/// <summary>
		/// Dynamic setter: each case pairs a hash with the field it names in that case, and unknown
		/// hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::rambo.Context) (value) );
					return value;
				}
				
				
				case 825785976:
				{
					this.conditions = ((global::rambo.modules.ConditionProcessor) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic getter: returns the two fields directly, and returns each method as a closure
		/// bound to this instance under its name and hash. Anything else is delegated to the base
		/// class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					return this.context;
				}
				
				
				case 825785976:
				{
					return this.conditions;
				}
				
				
				case 1306072939:
				{
					return new global::haxe.lang.Closure(this, "collectContractReward", 1306072939);
				}
				
				
				case 1333647316:
				{
					return new global::haxe.lang.Closure(this, "applyPlundering", 1333647316);
				}
				
				
				case 1802678215:
				{
					return new global::haxe.lang.Closure(this, "collectOverheadResources", 1802678215);
				}
				
				
				case 1270718582:
				{
					return new global::haxe.lang.Closure(this, "chooseContractRewardCategory", 1270718582);
				}
				
				
				case 824265526:
				{
					return new global::haxe.lang.Closure(this, "chooseOptionalContractRewardCategory", 824265526);
				}
				
				
				case 17856743:
				{
					return new global::haxe.lang.Closure(this, "chooseBaseContractRewardCategory", 17856743);
				}
				
				
				case 1249696461:
				{
					return new global::haxe.lang.Closure(this, "getRewardFromCategory", 1249696461);
				}
				
				
				case 1977944411:
				{
					return new global::haxe.lang.Closure(this, "chooseOptionalContractRewards", 1977944411);
				}
				
				
				case 64167654:
				{
					return new global::haxe.lang.Closure(this, "getNewContractData", 64167654);
				}
				
				
				case 802052037:
				{
					return new global::haxe.lang.Closure(this, "getRandomContractType", 802052037);
				}
				
				
				case 1662859110:
				{
					return new global::haxe.lang.Closure(this, "replaceContract", 1662859110);
				}
				
				
				case 1722242762:
				{
					return new global::haxe.lang.Closure(this, "resetCompletedContractsCount", 1722242762);
				}
				
				
				case 1835525765:
				{
					return new global::haxe.lang.Closure(this, "finishContract", 1835525765);
				}
				
				
				case 1013793172:
				{
					return new global::haxe.lang.Closure(this, "startContract", 1013793172);
				}
				
				
				case 1756767518:
				{
					return new global::haxe.lang.Closure(this, "setContractData", 1756767518);
				}
				
				
				case 1714273437:
				{
					return new global::haxe.lang.Closure(this, "setContractState", 1714273437);
				}
				
				
				case 1665873757:
				{
					return new global::haxe.lang.Closure(this, "clearContractSlot", 1665873757);
				}
				
				
				case 1826345531:
				{
					return new global::haxe.lang.Closure(this, "updateContract", 1826345531);
				}
				
				
				case 200281046:
				{
					return new global::haxe.lang.Closure(this, "newContractCheck", 200281046);
				}
				
				
				case 1663064142:
				{
					return new global::haxe.lang.Closure(this, "getAvailableContracts", 1663064142);
				}
				
				
				case 1378293449:
				{
					return new global::haxe.lang.Closure(this, "blockContractCheck", 1378293449);
				}
				
				
				case 349845295:
				{
					return new global::haxe.lang.Closure(this, "completedContractsCountCheck", 349845295);
				}
				
				
				case 1319792148:
				{
					return new global::haxe.lang.Closure(this, "getProcessingContractSlotId", 1319792148);
				}
				
				
				case 1865489308:
				{
					return new global::haxe.lang.Closure(this, "contractSlotsCountCheck", 1865489308);
				}
				
				
				case 1400644056:
				{
					return new global::haxe.lang.Closure(this, "updateContracts", 1400644056);
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Dynamic call dispatch by hash. Each case converts dynargs by position to the method's
		/// parameter types; methods with results return them, and void methods fall through to a
		/// null result.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 1802678215:
				{
					this.collectOverheadResources(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 1662859110:
				{
					this.replaceContract(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 1722242762:
				{
					this.resetCompletedContractsCount(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 1835525765:
				{
					this.finishContract(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
					break;
				}
				
				
				case 1013793172:
				{
					this.startContract(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
					break;
				}
				
				
				case 1400644056:
				{
					this.updateContracts(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				case 1865489308:
				{
					this.contractSlotsCountCheck();
					break;
				}
				
				
				case 1319792148:
				{
					return this.getProcessingContractSlotId(dynargs.__get(0));
				}
				
				
				case 349845295:
				{
					this.completedContractsCountCheck(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1));
					break;
				}
				
				
				case 1378293449:
				{
					this.blockContractCheck(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				}
				
				
				case 1663064142:
				{
					return ((object) (this.getAvailableContracts()) );
				}
				
				
				case 200281046:
				{
					return ((object) (this.newContractCheck(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)))) );
				}
				
				
				case 1826345531:
				{
					this.updateContract(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)), global::haxe.lang.Runtime.toDouble(dynargs.__get(3)));
					break;
				}
				
				
				case 1665873757:
				{
					this.clearContractSlot(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)));
					break;
				}
				
				
				case 1714273437:
				{
					this.setContractState(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), global::haxe.lang.Runtime.toDouble(dynargs.__get(3)));
					break;
				}
				
				
				case 1756767518:
				{
					this.setContractData(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
					break;
				}
				
				
				case 802052037:
				{
					return this.getRandomContractType();
				}
				
				
				case 64167654:
				{
					return this.getNewContractData(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 1977944411:
				{
					return this.chooseOptionalContractRewards(dynargs.__get(0), ((global::haxe.root.Array) (dynargs.__get(1)) ));
				}
				
				
				case 1249696461:
				{
					return this.getRewardFromCategory(dynargs.__get(0));
				}
				
				
				case 17856743:
				{
					return this.chooseBaseContractRewardCategory(dynargs.__get(0), ((global::haxe.root.Array) (dynargs.__get(1)) ));
				}
				
				
				case 824265526:
				{
					return this.chooseOptionalContractRewardCategory(dynargs.__get(0), ((global::haxe.root.Array) (dynargs.__get(1)) ));
				}
				
				
				case 1270718582:
				{
					return this.chooseContractRewardCategory(((global::haxe.root.Array) (dynargs.__get(0)) ), ((global::haxe.root.Array) (dynargs.__get(1)) ));
				}
				
				
				case 1333647316:
				{
					this.applyPlundering(dynargs.__get(0));
					break;
				}
				
				
				case 1306072939:
				{
					return this.collectContractReward(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			// Reached only by the void-method cases, which break out of the switch.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's two field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("conditions");
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
	}
}
