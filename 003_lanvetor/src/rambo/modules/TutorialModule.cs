/*
 * Drives a player's tutorial as a small state machine kept in `context.storage`. The active stage
 * id lives under `self.tutorialStage`, finished stages are `true` entries under
 * `self.tutorialStagesDone`, and stages that could not start yet wait in
 * `self.tutorialStageQueue`, ordered by priority. `tryExecute` matches an incoming command against
 * the active stage's `actions` in `context.defs` and runs the method that the matching action
 * names, through the haxe reflection helpers at the bottom of the class. That method then marks
 * the stage done and moves on to the next stage or the queue. Game events (battles, cells, mines,
 * session start) call the `tryStart*`, `setTutorStage` and `releaseTutorStage` methods to open and
 * close stages. The skip paths mark stages done and then rebuild the world state that skipped
 * stages would have produced.
 */
using System;

namespace rambo.modules {
	/// <summary>
	/// One instance serves one `Context`. Every method reads and writes that context's shared
	/// storage and defs directly, so no tutorial state is kept on the object apart from
	/// `commandTime`.
	/// </summary>
	public class TutorialModule : global::haxe.lang.HxObject {
		
		/// <summary>
		/// Builds an instance without running the real constructor body, so `context` stays null
		/// and no listeners are registered until the fields are set some other way.
		/// </summary>
		public TutorialModule(global::haxe.lang.EmptyObject empty) {
		}
		
		
		/// <summary>
		/// Delegates to the static constructor body, so both construction paths share one
		/// initialiser.
		/// </summary>
		public TutorialModule(global::rambo.Context context) {
			global::rambo.modules.TutorialModule.__hx_ctor_rambo_modules_TutorialModule(this, context);
		}
		
		
		/// <summary>
		/// `context.modules.battle` and `context.modules.player` must already exist when this runs,
		/// because their change handlers receive listeners here.
		/// </summary>
		public static void __hx_ctor_rambo_modules_TutorialModule(global::rambo.modules.TutorialModule __hx_this, global::rambo.Context context) {
			// `context` has to be assigned before the listeners are registered, because every
			// later call goes through it.
			__hx_this.context = context;
			// Three listener objects are built with the same context and hooked to map storage
			// changes, battle changes and player changes; their behaviour lives in their own
			// classes.
			context.mapStorage.addChangeListener(new global::rambo.modules._TutorialModule.TutorialListener(context));
			context.modules.battle.changeHandler.addListener(new global::rambo.modules._TutorialModule.TutorialBattleListener(context));
			context.modules.player.changeHandler.addListener(new global::rambo.modules._TutorialModule.PlayerLevelTutorialListener(context));
		}
		
		
		/// <summary>
		/// The context shared with every other module; all storage paths and defs lookups in this
		/// class go through it.
		/// </summary>
		public global::rambo.Context context;
		
		/// <summary>
		/// Timestamp of the tutorial command that is running now. `tryExecute`, `skipTutorial` and
		/// `skipAllTutorials` set it. The action wrappers below pass it on to other modules as the
		/// time of the operation, so a wrapper invoked on its own uses whatever time was stored
		/// last.
		/// </summary>
		public double commandTime;
		
		/// <summary>
		/// Returns `None` when no stage is active or the command does not match the stage, and
		/// otherwise `Some` of the invoked method's return value. If the reflected method throws,
		/// `onAfterTutorialExecute` is never reached and the stage stays as it was.
		/// </summary>
		public virtual global::haxe.ds.Option tryExecute(double time, string name, global::haxe.root.Array args) {
			// The active stage id is stored as a string; no stored value means no tutorial is
			// running.
			string tutorDef = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			string tutorStageId = ( ( tutorDef != default(string) ) ? (tutorDef) : (default(string)) );
			if (tutorStageId == default(string)) {
				return global::haxe.ds.Option.None;
			}
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("cur tutor stage : ", tutorStageId), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"tryExecute", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (39) )}));
			// The active stage must have a definition under `tutorial/<id>`; a stored id without
			// one throws instead of silently doing nothing.
			object currentStageDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", tutorStageId}));
			if (currentStageDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:40: characters 30-77)");
			}
			// Yields the name of a method on this class, or null when the command does not match.
			string method = this.getTutorialMethod(currentStageDef, name, args);
			if (method == default(string)) {
				return global::haxe.ds.Option.None;
			}
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("tutor execute : ", method), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"tryExecute", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (46) )}));
			// Stored before the reflective call so that the invoked wrapper, and anything it
			// calls, sees the command's time through `commandTime`.
			this.commandTime = time;
			// The method name comes from the defs' `execute` field and is resolved through
			// `__hx_getField` below, which returns a closure for each public method. `args` is
			// passed through positionally, so its order must match the target method's parameters.
			object result = global::haxe.root.Reflect.callMethod(( (object) (this) ), global::haxe.root.Reflect.field(( (object) (this) ), method), args);
			// Runs only after a successful call, so the stage is advanced exactly once per matched
			// command.
			this.onAfterTutorialExecute(tutorStageId, currentStageDef);
			return global::haxe.ds.Option.Some(result);
		}
		
		
		/// <summary>
		/// Scans the stage's `actions` in order and stops at the first action whose `name` equals
		/// `name`. That action alone decides the result: if any of its argument constraints fails,
		/// null is returned without trying later actions that have the same name.
		/// </summary>
		public virtual string getTutorialMethod(object currentStageDef, string name, global::haxe.root.Array args) {
			{
				int i = 0;
				// `actions` must be an array on the stage definition; it is cast directly.
				global::haxe.root.Array actions = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(currentStageDef, "actions", 1731068925, true)) );
				while (( i < actions.length )) {
					object action = actions.__get(i);
					++i;
					// Names are compared as strings with exact, case-sensitive equality.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(action, "name", 1224700491, true)), name)) {
						{
							int j = 0;
							// An action's `args` is an object keyed by argument position written
							// as a string. For example `{"0": "tower"}` pins the first argument to
							// "tower". Positions that are not listed are not checked.
							global::haxe.root.Array argKeys = global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(action, "args", 1081380189, true));
							while (( j < argKeys.length )) {
								string argIndex = global::haxe.lang.Runtime.toString(argKeys.__get(j));
								++j;
								// The key text is parsed as an integer to index the incoming
								// `args` array.
								int intArgIndex = global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(argIndex));
								bool isBreak = false;
								// Both sides are compared as strings. Example: with action args
								// `{"0":"tower"}` and the call args `["tower", 3, 4, true]`,
								// position 0 gives "tower", which equals "tower", so the check
								// passes.
								if (( args.length > intArgIndex )) {
									string value = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(action, "args", 1081380189, true), argIndex));
									isBreak = ! (string.Equals(global::haxe.lang.Runtime.toString(args.__get(intArgIndex)), value));
								}
								else {
									// A constraint on a position the caller did not supply counts
									// as a mismatch.
									isBreak = true;
								}
								if (isBreak) {
									return default(string);
								}
							}
						}
						// Every listed constraint matched, so the action's `execute` field names
						// the method to run.
						return global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(action, "execute", 1275922997, true));
					}
				}
			}
			// Reached when no action has the requested name, including when `actions` is empty.
			return default(string);
		}
		
		
		/// <summary>
		/// Always marks the finished stage done before changing stages. A `nextStage` in the
		/// definition becomes the active stage directly, which bypasses the done, `canStart` and
		/// queue checks in `setTutorStage`. Without one, the stage is cleared and the next queued
		/// stage may start.
		/// </summary>
		public virtual void onAfterTutorialExecute(string stageId, object stageDef) {
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stageId}), true);
			if (global::haxe.root.Reflect.hasField(stageDef, "nextStage")) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}), global::haxe.lang.Runtime.getField(stageDef, "nextStage", 726697163, true));
			}
			else {
				this.releaseTutorStage();
			}
		}
		
		
		/// <summary>
		/// Runs once per session. A stored stage is first offered to `trySkipStage`: stages that
		/// are not main tutor stages are marked done and dropped. Main stages are dropped only when
		/// their start condition no longer holds.
		/// </summary>
		public virtual void SessionStart() {
			global::rambo.modules.TutorialModule self = this;
			string tutorStageId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			if (( tutorStageId != default(string) )) {
				// Thanks to `||` short-circuiting, `canStartTutorialStage` is consulted only for
				// main tutor stages, since `trySkipStage` has already marked the others done and
				// returned true.
				if (( self.trySkipStage(tutorStageId) || ! (self.canStartTutorialStage(tutorStageId)) )) {
					self.releaseTutorStage();
				}
			}
			// Runs after the release so that any listener due this session finds no active stage
			// and starts directly instead of being queued.
			this.checkSessionListeners();
		}
		
		
		/// <summary>
		/// Sets only the done flag; it leaves the active stage and the queue untouched.
		/// </summary>
		public void setStageDone(string stageId) {
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stageId}), true);
		}
		
		
		/// <summary>
		/// Returns true, after marking the stage done, for every stage whose definition lacks
		/// `mainTutor` or has it false. Only stages flagged `mainTutor: true` survive into a new
		/// session. Throws when the stage has no definition.
		/// </summary>
		public virtual bool trySkipStage(string curStage) {
			object currentStageDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", curStage}));
			if (currentStageDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:90: characters 30-73)");
			}
			// The field is checked for presence first, so a missing flag means the stage can be
			// skipped.
			if (global::haxe.root.Reflect.hasField(currentStageDef, "mainTutor")) {
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(currentStageDef, "mainTutor", 835547325, true))) {
					return false;
				}
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", curStage}), true);
			return true;
		}
		
		
		/// <summary>
		/// Session listeners map a stage id to the session number from which it should start. At
		/// most one listener fires per call, because of the `break` below. Entries whose stage is
		/// already done are pruned first.
		/// </summary>
		public virtual void checkSessionListeners() {
			global::rambo.modules.TutorialModule self = this;
			object sessionListenersObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialSessionListeners"}));
			if (sessionListenersObj != null) {
				// Works on a copy so that deleting entries does not change the stored object until
				// it is written back explicitly.
				object sessionListeners = global::elravan.core.CopyObject.copyObjectDynamic(sessionListenersObj);
				bool needSave = false;
				// Any stage id in the done map is removed from the listeners, whatever its flag
				// value; only keys are examined.
				object tutorStagesDone = self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone"}));
				if (tutorStagesDone != null) {
					int i = 0;
					global::haxe.root.Array doneKeys = global::haxe.root.Reflect.fields(tutorStagesDone);
					while (( i < doneKeys.length )) {
						string key = global::haxe.lang.Runtime.toString(doneKeys.__get(i));
						++i;
						// `deleteField` returns true only when the key existed, so `needSave` is
						// set only when something was actually removed.
						if (global::haxe.root.Reflect.deleteField(sessionListeners, key)) {
							needSave = true;
						}
					}
				}
				// `self.sessionNumber` must be set whenever any listeners exist, otherwise this
				// throws.
				object sessionNumberObj = self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}));
				int sessionNumber = 0;
				if (sessionNumberObj != null) {
					sessionNumber = global::haxe.lang.Runtime.toInt(sessionNumberObj);
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:109: characters 32-78)");
				}
				// Ordered keys give a deterministic order, so when several listeners are due the
				// first one in that order wins. Example: at session 5 with `{a: 7, b: 4}`, `a` is
				// skipped because 5 < 7, and `b` fires because 5 >= 4.
				global::haxe.root.Array orderedSessionListeners = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(sessionListeners);
				{
					int i = 0;
					while (( i < orderedSessionListeners.length )) {
						string listenerStageId = global::haxe.lang.Runtime.toString(orderedSessionListeners.__get(i));
						++i;
						// A listener fires once the current session number reaches its stored
						// threshold.
						if (( sessionNumber >= global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(sessionListeners, listenerStageId)) )) {
							global::haxe.root.Reflect.deleteField(sessionListeners, listenerStageId);
							self.setTutorStage(listenerStageId);
							needSave = true;
							// The listener is removed even when `setTutorStage` declines or only
							// queues the stage, so it never fires again.
							break;
						}
					}
				}
				// Storage is written only when listeners were pruned or fired, which avoids
				// recording a change when nothing moved.
				if (needSave) {
					self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialSessionListeners"}), sessionListeners);
				}
			}
		}
		
		
		/// <summary>
		/// Schedules a stage to start a number of sessions from now. Does nothing for stages
		/// already done, and throws when the session number or the stage's
		/// `tutorialSessionListeners` def is missing.
		/// </summary>
		public virtual void addSessionListener(string tutorStage) {
			object stageDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutorStage}));
			// A done flag that is present but false does not count as done.
			if (( ( stageDone != default(object) ) && global::haxe.lang.Runtime.toBool(stageDone) )) {
				return;
			}
			object sessionNumberObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}));
			int sessionNumber = 0;
			if (sessionNumberObj != null) {
				sessionNumber = global::haxe.lang.Runtime.toInt(sessionNumberObj);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:127: characters 35-81)");
			}
			// The def value is the delay in sessions for this stage.
			object sessionListenerCntObj = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorialSessionListeners", tutorStage}));
			int sessionListenerCnt = 0;
			if (sessionListenerCntObj != null) {
				sessionListenerCnt = global::haxe.lang.Runtime.toInt(sessionListenerCntObj);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:128: characters 33-94)");
			}
			// The threshold is the current session plus the delay. Example: session 3 with a delay
			// of 2 stores 5, and `checkSessionListeners` fires it in session 5. Re-adding the same
			// stage overwrites the earlier threshold.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialSessionListeners", tutorStage}), ( sessionNumber + sessionListenerCnt ));
		}
		
		
		public virtual void skipTutorStage() {
		}
		
		
		/// <summary>
		/// Treats the main tutorial as finished once `stage10` has any entry in the done map; the
		/// entry's value is not checked.
		/// </summary>
		public virtual bool checkMainTutorialDone() {
			object stagesDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone"}));
			if (( stagesDone != null )) {
				return global::haxe.root.Reflect.hasField(stagesDone, "stage10");
			}
			return false;
		}
		
		
		/// <summary>
		/// For every map item that casts to a training ground, sums the recruit cost for the unit
		/// type of the squad stored under the same key. It then hands the player the total cost
		/// minus current resources, so that the tutorial recruitment can be paid for.
		/// </summary>
		public virtual void getResourcesForStrengthenSquad() {
			object items = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));
			if (items != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:147: characters 23-60)");
			}
			object resourceNeeded = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			{
				int i = 0;
				// The map item key doubles as the squad key under `self.squads`, so each training
				// ground must have a matching squad, or this throws.
				global::haxe.root.Array itemsOrderedKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( i < itemsOrderedKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(itemsOrderedKeys.__get(i));
					++i;
					object localTrainingGround = global::rambo.CastTools.as_TrainingGround(global::haxe.root.Reflect.field(items, key));
					if (localTrainingGround != null) {
						// The squad record must exist even for grounds that are never recruited
						// into.
						object squad = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", key, "units"}));
						if (squad != null) {
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:154: characters 36-87)");
						}
						// The recruit cost is calculated without spending real currency (`false`),
						// and each ground's `cost` is accumulated into `resourceNeeded`.
						resourceNeeded = global::rambo.ResourceTools.add(resourceNeeded, global::haxe.lang.Runtime.getField(this.context.modules.units.calculateUnitRecruit(localTrainingGround, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squad, "defId", 1461859584, true)), false), "cost", 1103412813, true));
					}
				}
			}
			object resourceAvailable = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources"}));
			if (resourceAvailable != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:160: characters 30-79)");
			}
			// How negative differences are handled depends on `ResourceTools.sub`; the result is
			// passed to `addResources` unchanged.
			resourceNeeded = global::rambo.ResourceTools.sub(resourceNeeded, resourceAvailable);
			this.context.modules.player.addResources(resourceNeeded, global::rambo.ResourceChangeReason.Tutorial);
		}
		
		
		/// <summary>
		/// Recruits into all squads at `commandTime`. It then rewrites each training ground's state
		/// and revives heroes whose squad sits on a training ground.
		/// </summary>
		public virtual void strengthenSquadsTutor(bool spendReal, bool instant) {
			global::rambo.modules.TutorialModule self = this;
			// Runs first, so the loop below sees grounds that this recruitment has just put into
			// "training".
			this.context.modules.units.recruitUnitsToAllSquads(spendReal, instant, this.commandTime);
			object items = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));
			if (items != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:169: characters 23-60)");
			}
			{
				int i = 0;
				global::haxe.root.Array itemsOrderedKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(items);
				while (( i < itemsOrderedKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(itemsOrderedKeys.__get(i));
					++i;
					object localTrainingGround = global::rambo.CastTools.as_TrainingGround(global::haxe.root.Reflect.field(items, key));
					if (localTrainingGround != null) {
						// Only grounds currently in the "training" state get a new state; grounds
						// in any other state are left alone.
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(localTrainingGround, "state", 67859985, true), "stateId", 912399436, true)), "training")) {
							object squad = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", key, "units"}));
							if (squad != null) {
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:175: characters 38-89)");
							}
							// When the player does not own the unit yet, the level used below
							// falls back to 0.
							object unit = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squad, "defId", 1461859584, true))}));
							object localUnit;
							if (unit != default(object)) {
								localUnit = unit;
							}
							else {
								localUnit = default(object);
							}
							object unitDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squad, "defId", 1461859584, true))}));
							if (unitDef != null) {
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:177: characters 34-85)");
							}
							object trainingState = default(object);
							// The end time is `commandTime` plus the `trainDuration` of the unit's
							// current level entry, truncated to an int. Example: `commandTime`
							// 1000, unit level 2 and `levels[2].trainDuration` 60 give 1060. A
							// level beyond the `levels` array is not guarded.
							double trainingEnd = ( this.commandTime + ((int) (global::haxe.lang.Runtime.getField_f(( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(unitDef, "levels", 609205871, true)) ).__get(( (localUnit != null) ? (((int) (global::haxe.lang.Runtime.getField_f(localUnit, "level", 1919096196, true)) )) : (0) )), "trainDuration", 658794300, true)) ) );
							// Replaces the whole state object with a fresh "training" state whose
							// two numeric fields hold `commandTime` and the computed end.
							trainingState = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"training"}, new int[]{99632527, 790726024}, new double[]{this.commandTime, trainingEnd});
							this.context.storage._set(new global::haxe.root.Array(new object[]{"map", "items", key, "state"}), trainingState);
						}
						// This hero check runs for every training ground, whether or not it was
						// training.
						object heroIdObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads", key, "heroId"}));
						if (heroIdObj != null) {
							int heroId = global::haxe.lang.Runtime.toInt(heroIdObj);
							if (( self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "deathEndTime"})) != default(object) )) {
								// A dead hero's death timer is cut to `commandTime` plus the free
								// speed-up duration, so it comes back no later than a free
								// speed-up would allow.
								double deathEndTime = ( self.commandTime + self.context.modules.resourceExchange.getFreeSpeedUpDuration() );
								self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "deathEndTime"}), deathEndTime);
							}
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// The contracts module takes slot ids as strings, so the integer slot is converted.
		/// </summary>
		public virtual void startContract(int contractSlotId, bool spendReal) {
			this.context.modules.contracts.startContract(global::haxe.root.Std.@string(contractSlotId), spendReal, this.commandTime);
		}
		
		
		/// <summary>
		/// Marks the fixed stage id `strengthenSquad0` done, whatever the active stage is.
		/// </summary>
		public virtual void setStrengthenTutorComplete() {
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "strengthenSquad0"}), true);
		}
		
		
		/// <summary>
		/// Creates the item at (x, y) at `commandTime`; any free-placement logic belongs to the map
		/// module.
		/// </summary>
		public virtual void buildSniperTower(string defId, int x, int y, bool spendReal) {
			this.context.modules.map.createItem(this.commandTime, defId, x, y, spendReal, default(string));
		}
		
		
		/// <summary>
		/// Active means a stage id is stored; queued stages do not count.
		/// </summary>
		public  bool isTutorActive() {
			string tutorDef = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			return ( tutorDef != default(string) );
		}
		
		
		/// <summary>
		/// A stage with no entry, or with a false entry, is reported as not done.
		/// </summary>
		public  bool isTutorDone(string stageId) {
			object varStageDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stageId}));
			if (( varStageDone != default(object) )) {
				return global::haxe.lang.Runtime.toBool(varStageDone);
			}
			return false;
		}
		
		
		/// <summary>
		/// Both real-player stages depend on the same condition: the global map must know at least
		/// one enemy player base cell.
		/// </summary>
		public virtual bool canStartRealBaseTutorial() {
			return ( this.context.modules.globalMap.getFirstPlayerEnemyBaseCellId() != default(string) );
		}
		
		
		public virtual bool canStartLoseRealPlayerTutorial() {
			return ( this.context.modules.globalMap.getFirstPlayerEnemyBaseCellId() != default(string) );
		}
		
		
		/// <summary>
		/// True only when the `openGlobalMap0` definition's `args` has `cellId` as its first field
		/// and that cell is not yet among the player's open cells. Any other shape yields false. A
		/// missing definition throws.
		/// </summary>
		public virtual bool canStartOpenGlobalMapTutorial() {
			bool resultCanStart = false;
			object tutorDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", "openGlobalMap0"}));
			if (tutorDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:229: characters 17-81)");
			}
			if (global::haxe.root.Reflect.hasField(tutorDef, "args")) {
				object tutorDefArgs = global::haxe.lang.Runtime.getField(tutorDef, "args", 1081380189, true);
				// Only the first field name is checked, so the order of fields in the def matters.
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(tutorDefArgs).__get(0)), "cellId")) {
					resultCanStart = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tutorDefArgs, "cellId", 75664925, true))})) == default(object) );
				}
			}
			return resultCanStart;
		}
		
		
		/// <summary>
		/// Only `realBase0`, `loseRealPlayer0` and `openGlobalMap0` have start conditions; every
		/// other stage id may always start.
		/// </summary>
		public virtual bool canStartTutorialStage(string stageId) {
			bool ret = true;
			if (string.Equals(stageId, "realBase0")) {
				if (! (this.canStartRealBaseTutorial())) {
					ret = false;
				}
			}
			else if (string.Equals(stageId, "loseRealPlayer0")) {
				if (! (this.canStartLoseRealPlayerTutorial())) {
					ret = false;
				}
			}
			else if (string.Equals(stageId, "openGlobalMap0")) {
				if (! (this.canStartOpenGlobalMapTutorial())) {
					ret = false;
				}
			}
			// A refusal is logged but not stored; callers decide whether to drop or keep the
			// stage.
			if (! (ret)) {
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("WARRING: cant start tutorial: ", stageId), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"canStartTutorialStage", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (260) )}));
			}
			return ret;
		}
		
		
		/// <summary>
		/// Returns true when the stage becomes active or joins the queue. Returns false when it is
		/// done, fails its start condition, is already active or is already queued. The start
		/// condition is checked only when nothing is active; queued stages are checked again when
		/// `releaseTutorStage` pops them.
		/// </summary>
		public virtual bool setTutorStage(string stageId) {
			object varStageDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stageId}));
			// Done stages are never restarted or queued.
			if (( ( varStageDone != default(object) ) && global::haxe.lang.Runtime.toBool(varStageDone) )) {
				return false;
			}
			// With no active stage, the stage either starts now or is refused; it is never queued
			// on this path.
			if (string.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}))), default(string))) {
				if (! (this.canStartTutorialStage(stageId))) {
					return false;
				}
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}), stageId);
			}
			else {
				// Re-requesting the active stage is refused so that it does not queue behind
				// itself.
				if (string.Equals(stageId, global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}))))) {
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("WARRING: tutorial ", stageId), " already started!"), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"setTutorStage", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (279) )}));
					return false;
				}
				global::haxe.root.Array tutorQueue = ( (global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStageQueue"}))) );
				// Works on a copy of the stored queue, or a new empty array, and writes it back
				// only after insertion.
				global::haxe.root.Array tutorQueueArr = ( (global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(( (tutorQueue != null) ? (tutorQueue) : (new global::haxe.root.Array(new object[]{})) ))) );
				{
					int i = 0;
					while (( i < tutorQueueArr.length )) {
						string queueStageId = global::haxe.lang.Runtime.toString(tutorQueueArr.__get(i));
						++i;
						if (string.Equals(queueStageId, stageId)) {
							global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("WARRING: tutorial ", stageId), " already queued!"), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"setTutorStage", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (289) )}));
							return false;
						}
					}
				}
				// A stage without a `priority` def counts as priority 0.
				object tmpValue = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", stageId, "priority"}));
				int nextStagePriority;
				if (tmpValue != default(object)) {
					nextStagePriority = global::haxe.lang.Runtime.toInt(tmpValue);
				}
				else {
					nextStagePriority = ((int) (0) );
				}
				bool pushed = false;
				{
					int i = 0;
					int queueLength = tutorQueueArr.length;
					while (( i < queueLength )) {
						int checkIndex = i++;
						object tmpValue1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", global::haxe.lang.Runtime.toString(tutorQueueArr.__get(checkIndex)), "priority"}));
						int checkPriority;
						if (tmpValue1 != default(object)) {
							checkPriority = global::haxe.lang.Runtime.toInt(tmpValue1);
						}
						else {
							checkPriority = ((int) (0) );
						}
						// Inserts before the first entry of strictly lower priority, so stages
						// with equal priority keep their arrival order. Example: for queue `[a(5),
						// b(1)]` and new stage `c(3)`, 3 > 5 fails at index 0 and 3 > 1 succeeds
						// at index 1, giving `[a, c, b]`.
						if (( nextStagePriority > checkPriority )) {
							pushed = true;
							tutorQueueArr.insert(checkIndex, stageId);
							break;
						}
					}
				}
				// No lower-priority entry was found, including the empty-queue case, so the stage
				// goes at the end.
				if (! (pushed)) {
					tutorQueueArr.push(stageId);
				}
				global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("Tutorial queued: ", stageId), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"setTutorStage", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (307) )}));
				// The whole queue array is replaced in storage.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStageQueue"}), ( (object) (tutorQueueArr) ));
			}
			return true;
		}
		
		
		/// <summary>
		/// Clears the active stage, then pops the queue front to back until one stage starts.
		/// Stages that are refused along the way (done, failing their condition) are dropped for
		/// good. The leftover queue is saved, or the queue key is deleted when it ends up empty.
		/// </summary>
		public virtual void releaseTutorStage() {
			global::rambo.modules.TutorialModule self = this;
			// The active stage must be cleared first: `setTutorStage` starts a stage directly only
			// while none is active, and would otherwise push popped stages straight back into the
			// queue.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}));
			global::haxe.root.Array tutorQueue = ( (global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStageQueue"}))) );
			if (tutorQueue != null) {
				global::haxe.root.Array tutorQueueArr = ( (global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(tutorQueue)) );
				// Each popped id is consumed whether or not it starts, so the loop ends either on
				// the first success or once the queue is empty.
				while (( tutorQueueArr.length > 0 )) {
					if (self.setTutorStage(global::haxe.lang.Runtime.toString(tutorQueueArr.shift()))) {
						break;
					}
				}
				// Example: a queue `[x, y, z]` where `x` is done and `y` starts leaves `[z]`
				// stored.
				if (( tutorQueueArr.length > 0 )) {
					self.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStageQueue"}), ( (object) (tutorQueueArr) ));
				}
				else {
					self.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "tutorialStageQueue"}));
				}
			}
		}
		
		
		/// <summary>
		/// Finishes construction normally, without spending real currency.
		/// </summary>
		public virtual void sniperTowerDone(int itemId) {
			this.context.modules.map.finishCreateItem(this.commandTime, itemId, false);
		}
		
		
		/// <summary>
		/// Finishes the item with a speed-up but keeps the stored real-currency balance unchanged.
		/// The balance is read before the call and written back after it; a missing balance is
		/// written back as 0.
		/// </summary>
		public virtual void sniperTowerSpeedUp(int itemId) {
			// Must be read before `finishCreateItem`, because the speed-up may change this value.
			object bucks = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources", "real"}));
			this.context.modules.map.finishCreateItem(this.commandTime, itemId, true);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "resources", "real"}), ( (bucks != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(bucks)) )) : (((int) (0) )) ));
		}
		
		
		/// <summary>
		/// Always grants and opens a `tutorChestFirst` chest, whatever `defId` is. `defId` only
		/// selects the player's chest entry that gets deleted.
		/// </summary>
		public virtual global::haxe.root.Array openTutorChest(string defId) {
			this.context.modules.chests.addChests("tutorChestFirst", 1, global::rambo.ChestAddReason.Tutorial);
			// Runs between adding and opening, and removes the chest entry named by `defId` from
			// the player's storage.
			this.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "chests", defId}));
			return this.context.modules.chests.openChest("tutorChestFirst", global::rambo.ChestOpenReason.Tutorial);
		}
		
		
		/// <summary>
		/// Grants one chest of the given def and opens it at once, so the player ends with the
		/// chest's rewards and no extra chest.
		/// </summary>
		public virtual global::haxe.root.Array openTutorDefenseChest(string defId) {
			this.context.modules.chests.addChests(defId, 1, global::rambo.ChestAddReason.Tutorial);
			return this.context.modules.chests.openChest(defId, global::rambo.ChestOpenReason.Tutorial);
		}
		
		
		/// <summary>
		/// Opens one granted chest and looks at the first reward. When it is a hero boost
		/// consumable, the player also gets enough bucks to apply it to their most expensive hero.
		/// </summary>
		public virtual global::haxe.root.Array openTutorBoostChest(string defId) {
			this.context.modules.chests.addChests(defId, 1, global::rambo.ChestAddReason.Tutorial);
			global::haxe.root.Array result = this.context.modules.chests.openChest(defId, global::rambo.ChestOpenReason.Tutorial);
			object reward = result.__get(0);
			// The reward kind is the first field name of the first reward object. "hero" and
			// "heroPart" need nothing extra, and any other kind throws after the chest has already
			// been opened.
			switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0))) {
				case "hero":
				{
					break;
				}
				
				case "heroBoostConsumable":
				{
					string boostId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "heroBoostConsumable", 1380487884, true));
					object heroesObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
					if (heroesObj != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:362: characters 17-56)");
					}
					// Throws when the player owns no heroes, because the maximum cost below would
					// be meaningless.
					if (( global::haxe.root.Reflect.fields(heroesObj).length <= 0 )) {
						throw global::haxe.lang.HaxeException.wrap("Куда делись все герои?");
					}
					int maxBoostCost = 0;
					{
						int i = 0;
						global::haxe.root.Array heroKeys = global::haxe.root.Reflect.fields(heroesObj);
						while (( i < heroKeys.length )) {
							string key = global::haxe.lang.Runtime.toString(heroKeys.__get(i));
							++i;
							object currentHero = global::haxe.root.Reflect.field(heroesObj, key);
							// Prices one unit of the boost for each hero, with no extra heroes,
							// and keeps the highest `cost`. Example: costs 20, 45 and 30 give 45.
							object boostPrice = this.context.modules.heroes.calculateHeroBoost(((int) (global::haxe.lang.Runtime.getField_f(currentHero, "heroId", 138734197, true)) ), global::haxe.root._DynamicObject.DynamicObject_Impl_.make(boostId, 1), new global::haxe.root.Array(new object[]{}));
							if (( maxBoostCost < ((int) (global::haxe.lang.Runtime.getField_f(boostPrice, "cost", 1103412813, true)) ) )) {
								maxBoostCost = ((int) (global::haxe.lang.Runtime.getField_f(boostPrice, "cost", 1103412813, true)) );
							}
						}
					}
					// Grants exactly the largest single-hero cost, so the boost is affordable
					// whichever hero the player picks.
					this.context.modules.player.addOneResource("bucks", maxBoostCost, global::rambo.ResourceChangeReason.Tutorial);
					break;
				}
				
				case "heroPart":
				{
					break;
				}
				
				// Throwing here leaves the chest opened and its rewards applied, with no extra
				// bucks.
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
				
			}
			return result;
		}
		
		
		/// <summary>
		/// Thin wrapper that passes `commandTime` on as the time of the hero assignment.
		/// </summary>
		public virtual void addHeroToTrainingGroundInTutor(int squadId, int heroId) {
			this.context.modules.heroes.setHeroToSquad(this.commandTime, squadId, heroId);
		}
		
		
		/// <summary>
		/// Pays the player one attack's worth of bucks, taken from the level table, but only while
		/// the active stage is `stage6`.
		/// </summary>
		public virtual void AddTutorialBattleCoins() {
			global::rambo.modules.TutorialModule self = this;
			string tutorDef = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			if (( ( tutorDef != default(string) ) && string.Equals(tutorDef, "stage6") )) {
				global::rambo.modules.PlayerModule player = self.context.modules.player;
				object expObj = player.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
				int level = player.getLevel(( (expObj != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(expObj)) )) : (((int) (0) )) ));
				global::haxe.root.Array arr = ( (global::haxe.root.Array) (self.context.defs._get(new global::haxe.root.Array(new object[]{"playerLevelsTable"}))) );
				// A level past the end of the table is clamped to the last row. Example: level 12
				// with a 10-row table reads row 9.
				int idx = ( (level < arr.length) ? (level) : (( arr.length - 1 )) );
				self.context.modules.player.addOneResource("bucks", ((int) (global::haxe.lang.Runtime.getField_f(arr.__get(idx), "attackCost", 2079025717, true)) ), global::rambo.ResourceChangeReason.Tutorial);
			}
		}
		
		
		/// <summary>
		/// During `openGlobalMap0` only, tops up each resource the player lacks to open the stage's
		/// target cell. The definition must name the cell through `args.cellId`, as its first
		/// field.
		/// </summary>
		public virtual void AddTutorialOpenCellCoins() {
			global::rambo.modules.TutorialModule self = this;
			string tutorStage = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			if (( ( tutorStage != default(string) ) && string.Equals(tutorStage, "openGlobalMap0") )) {
				object tutorDef = self.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", tutorStage}));
				if (tutorDef != null) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:400: characters 19-59)");
				}
				if (global::haxe.root.Reflect.hasField(tutorDef, "args")) {
					object tutorDefArgs = global::haxe.lang.Runtime.getField(tutorDef, "args", 1081380189, true);
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(tutorDefArgs).__get(0)), "cellId")) {
						object cellCost = self.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tutorDefArgs, "cellId", 75664925, true)), "cost"}));
						if (cellCost != null) {
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:404: characters 17-69)");
						}
						object available = self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources"}));
						if (available != null) {
						}
						else {
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:406: characters 29-78)");
						}
						// The difference between the cell cost and current resources decides how
						// much is granted per resource.
						object overCost = global::rambo.ResourceTools.sub(cellCost, available);
						{
							int i = 0;
							global::haxe.root.Array resNames = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(overCost);
							while (( i < resNames.length )) {
								string resName = global::haxe.lang.Runtime.toString(resNames.__get(i));
								++i;
								// Only positive entries are granted. Example: a difference of
								// `{wood: 60, stone: -10}` adds 60 wood and nothing else.
								if (( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(overCost, resName)) > 0 )) {
									self.context.modules.player.addOneResource(resName, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(overCost, resName)), global::rambo.ResourceChangeReason.Tutorial);
								}
							}
						}
					}
				}
			}
		}
		
		
		/// <summary>
		/// Recruits and then instantly finishes training on a ground, restoring the stored
		/// real-currency balance afterwards so that neither step changes it.
		/// </summary>
		public virtual void recruitUnitsTutor(int groundId, string unitId, bool spendReal) {
			// Captured before both calls so that any real currency they spend is written back.
			object bucks = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources", "real"}));
			this.context.modules.units.recruitUnits(groundId, unitId, spendReal, false, this.commandTime);
			// Must run after recruitment; it speeds up the training that `recruitUnits` has just
			// started.
			this.context.modules.units.speedUpTraining(groundId, this.commandTime);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "resources", "real"}), ( (bucks != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(bucks)) )) : (((int) (0) )) ));
		}
		
		
		/// <summary>
		/// Ends the current battle at `commandTime`, passing 0 as the last argument of `endBattle`.
		/// </summary>
		public virtual object battleEndTutor(global::haxe.root.Array actions) {
			return this.context.modules.battle.endBattle(this.commandTime, actions, ((int) (0) ));
		}
		
		
		/// <summary>
		/// Does nothing when no stage is active. Otherwise it marks the active stage done and
		/// releases it, which may start the next queued stage. It then updates missions and
		/// finalizes the tutorial world state.
		/// </summary>
		public virtual void skipTutorial(double time) {
			string tutorDef = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			string tutorStageId = ( ( tutorDef != default(string) ) ? (tutorDef) : (default(string)) );
			if (tutorStageId != default(string)) {
				this.commandTime = time;
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutorStageId}), true);
				// Releasing after the done flag is set keeps the skipped stage from being
				// re-queued or restarted.
				this.releaseTutorStage();
				this.context.modules.missions.updateMissions(time);
				this.finalizeTutor();
				// Skipping any of the first three stages also recreates what those stages would
				// have built: the sniper tower and the first hero. Both helpers return early when
				// their item already exists.
				switch (tutorStageId) {
					case "stage1":
					case "stage2":
					case "stage3":
					{
						this.skipBuildSniperTower();
						this.skipGetFirstHero();
						break;
					}
					
				}
			}
		}
		
		
		/// <summary>
		/// Marks every stage in `defs.tutorial` done, overwriting the done map, and then runs the
		/// same cleanup as `skipTutorial` unconditionally.
		/// </summary>
		public virtual void skipAllTutorials(double time) {
			this.commandTime = time;
			// A fresh object replaces the stored done map entirely, so flags for ids outside the
			// defs are discarded.
			object tutorDonesObj = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			int i = 0;
			global::haxe.root.Array stageIds = global::haxe.root.Reflect.fields(this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial"})));
			while (( i < stageIds.length )) {
				string tutorStageId = global::haxe.lang.Runtime.toString(stageIds.__get(i));
				++i;
				global::haxe.root.Reflect.setField(tutorDonesObj, tutorStageId, true);
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone"}), tutorDonesObj);
			// Because every defined stage is now done, `setTutorStage` refuses each queued id, the
			// queue drains, and its key is deleted.
			this.releaseTutorStage();
			this.context.modules.missions.updateMissions(time);
			this.finalizeTutor();
			this.skipBuildSniperTower();
			this.skipGetFirstHero();
		}
		
		
		/// <summary>
		/// Makes sure the player owns the sniper tower that stage 1 builds. Does nothing when any
		/// map item already has the tower's def id; otherwise it builds one near a fixed spot and
		/// finishes it instantly.
		/// </summary>
		public virtual void skipBuildSniperTower() {
			object items = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "items"}));
			if (items != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:466: characters 20-57)");
			}
			object stage1Def = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", "stage1"}));
			if (stage1Def != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:467: characters 23-66)");
			}
			// The tower's def id is the value of argument "0" of the first action of `stage1`, so
			// the defs must keep that action first.
			string sniperTowerDefId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(stage1Def, "actions", 1731068925, true)) ).__get(0), "args", 1081380189, true), "0"));
			{
				int i = 0;
				global::haxe.root.Array itemKeys = global::haxe.root.Reflect.fields(items);
				while (( i < itemKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(itemKeys.__get(i));
					++i;
					// Any existing item with that def id counts, whatever its state.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(items, key), "defId", 1461859584, true)), sniperTowerDefId)) {
						return;
					}
				}
			}
			object mapItemDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", sniperTowerDefId}));
			if (mapItemDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:474: characters 18-69)");
			}
			global::rambo.modules.MapModule map = this.context.modules.map;
			int size = ((int) (global::haxe.lang.Runtime.getField_f(mapItemDef, "size", 1280549057, true)) );
			string primaryLocation = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "primaryLocation"})));
			if (primaryLocation != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:475: characters 74-122)");
			}
			// Asks the map module for the free rectangle of the tower's size nearest to (17, 6) in
			// the player's primary location.
			object coords = map.getNearestFreeRect(((int) (17) ), ((int) (6) ), size, primaryLocation);
			this.buildSniperTower(sniperTowerDefId, ((int) (global::haxe.lang.Runtime.getField_f(coords, "x", 120, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(coords, "y", 121, true)) ), true);
			// Relies on `createItem` having updated `map.lastItemId`, so this must be read
			// straight after `buildSniperTower`, before anything else creates an item.
			object itemIdObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "lastItemId"}));
			int itemId = 0;
			if (itemIdObj != null) {
				itemId = global::haxe.lang.Runtime.toInt(itemIdObj);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:477: characters 25-67)");
			}
			// `buildSniperTower` was called with `spendReal` set to true; the speed-up then keeps
			// the stored real-currency balance unchanged.
			this.sniperTowerSpeedUp(itemId);
		}
		
		
		/// <summary>
		/// Gives the player the hero that the tutorial chest would grant, unless a hero with that
		/// def id is already owned.
		/// </summary>
		public virtual void skipGetFirstHero() {
			object heroesObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes"}));
			if (heroesObj != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:482: characters 21-60)");
			}
			object heroesDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"chests", "tutorChestFirst"}));
			if (heroesDef != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:483: characters 28-78)");
			}
			// Uses the `hero` reward category of the `tutorChestFirst` chest definition.
			global::haxe.root.Array heroWeights = ( (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(heroesDef, "rewardCategories", 2097871659, true), "hero", 1158363130, false)) );
			string heroDefId = default(string);
			{
				int i = 0;
				while (( i < heroWeights.length )) {
					object heroWeight = heroWeights.__get(i);
					++i;
					// The first entry whose reward's first field is "hero" and whose weight is
					// above 0 supplies the def id; entries with zero weight are ignored.
					if (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(heroWeight, "reward", 186260335, true)).__get(0)), "hero") && ( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(heroWeight, "weight", 27685240, true)) ), 0) > 0 ) )) {
						heroDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(heroWeight, "reward", 186260335, true), "hero", 1158363130, true), "defId", 1461859584, true));
					}
					if (! (string.Equals(heroDefId, default(string)))) {
						break;
					}
				}
			}
			// Throws when no hero entry with positive weight exists.
			if (string.Equals(heroDefId, default(string))) {
				throw global::haxe.lang.HaxeException.wrap("No hero in tutor chest. Check defs");
			}
			{
				int i = 0;
				global::haxe.root.Array heroKeys = global::haxe.root.Reflect.fields(heroesObj);
				while (( i < heroKeys.length )) {
					string key = global::haxe.lang.Runtime.toString(heroKeys.__get(i));
					++i;
					// Heroes are compared by def id, not by hero id.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(heroesObj, key), "defId", 1461859584, true)), heroDefId)) {
						return;
					}
				}
			}
			this.context.modules.heroes.addHero(heroDefId, default(string));
		}
		
		
		/// <summary>
		/// Closes out the tutorial world state. It records the session it finished in and claims
		/// every open zone cell for the player. It then turns a random subset of the NPC-owned
		/// zones into NPC bases and finally reports resources. Throws when the user id, the open
		/// cells or any open cell's definition is missing.
		/// </summary>
		public virtual void finalizeTutor() {
			object sessionNumberObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}));
			// A missing session number is recorded as 0.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorDoneSessionNumber"}), ( (( sessionNumberObj != default(object) )) ? (global::haxe.lang.Runtime.toInt(sessionNumberObj)) : (((int) (0) )) ));
			string myUserId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
			if (myUserId != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:513: characters 21-60)");
			}
			global::haxe.root.Array npcZones = new global::haxe.root.Array(new object[]{});
			object cells = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}));
			if (cells != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:515: characters 24-76)");
			}
			{
				int i = 0;
				global::haxe.root.Array cellsKeys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(cells);
				while (( i < cellsKeys.length )) {
					string cellId = global::haxe.lang.Runtime.toString(cellsKeys.__get(i));
					++i;
					object cellObj = global::haxe.root.Reflect.field(cells, cellId);
					object cellDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}));
					if (cellDef != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:518: characters 26-72)");
					}
					// Only cells whose def type is "zone" are claimed; all other open cells are
					// left as they are.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "type", 1292432058, true)), "zone")) {
						// Each claimed zone gets the player's id and `commandTime` as its takeover
						// time.
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), myUserId);
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "takeoverTime"}), this.commandTime);
						if (global::haxe.root.Reflect.hasField(cellDef, "owner")) {
							string owner = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "owner", 947296307, true));
							switch (owner) {
								case "npc":
								{
									// Zones owned by "npc" are collected for spawning; zones owned
									// by "player", or with no owner field, are only claimed.
									npcZones.push(cellId);
									break;
								}
								
								case "player":
								{
									break;
								}
								
							}
						}
					}
				}
			}
			// The spawn count is the smaller of the configured maximum and the number of NPC
			// zones. Example: a maximum of 3 with 2 NPC zones spawns 2.
			int maxSpawnZonesCount = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "maxBaseSpawnAfterTutor"})));
			if (( npcZones.length < maxSpawnZonesCount )) {
				maxSpawnZonesCount = npcZones.length;
			}
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("spawn zones : ", global::haxe.lang.Runtime.toString(npcZones.length)), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"finalizeTutor", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (535) )}));
			global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat("count to spawn : ", global::haxe.lang.Runtime.toString(maxSpawnZonesCount)), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"finalizeTutor", "rambo.modules.TutorialModule", "TutorialModule.hx"}, new int[]{1981972957}, new double[]{((double) (536) )}));
			{
				int i = 0;
				int spawnCount = maxSpawnZonesCount;
				while (( i < spawnCount )) {
					++i;
					int idx = npcZones.length;
					// The index is `random()` times the remaining zone count, truncated. Example:
					// 3 zones and a random value of 0.7 give 2.1, which picks index 2.
					string cellId1 = global::haxe.lang.Runtime.toString(npcZones.__get(((int) (( this.context.modules.random.random() * idx )) )));
					// Removing the picked zone means no zone is picked twice.
					npcZones.@remove(cellId1);
					object cellDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId1}));
					if (cellDef != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:545: characters 26-74)");
					}
					// A fresh object replaces the whole cell entry, so the `playerId` and
					// `takeoverTime` written above are overwritten for spawned zones.
					object data = new global::haxe.lang.DynamicObject(new int[]{75664925}, new object[]{cellId1}, new int[]{}, new double[]{});
					object playerRating = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "npcRating"}));
					string npcMapId;
					// A fixed `npcDefaultMapId` in the cell def wins. Otherwise the global map
					// module chooses a map from the player's NPC rating, with 0 used when no
					// rating is stored.
					if (global::haxe.root.Reflect.hasField(cellDef, "npcDefaultMapId")) {
						npcMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellDef, "npcDefaultMapId", 703682711, true));
					}
					else {
						npcMapId = this.context.modules.globalMap.chooseNpcMap(cellId1, ( (playerRating != default(object)) ? (global::haxe.lang.Runtime.toInt(playerRating)) : (((int) (0) )) ), default(string));
					}
					object npcLevelObj = this.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", npcMapId, "level"}));
					int npcLevel = 0;
					if (npcLevelObj != null) {
						npcLevel = global::haxe.lang.Runtime.toInt(npcLevelObj);
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:551: characters 30-79)");
					}
					global::haxe.lang.Runtime.setField(data, "level", 1919096196, npcLevel);
					string npcName = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"npcBases", npcMapId, "name"})));
					if (npcName != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:552: characters 30-78)");
					}
					global::haxe.lang.Runtime.setField(data, "name", 1224700491, npcName);
					global::haxe.lang.Runtime.setField(data, "npcMapId", 1890799606, npcMapId);
					// The new cell stores the cell id, plus the level, name and map id from the
					// `npcBases` def, which must have both `level` and `name`.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId1}), data);
				}
			}
			// Runs last, so the report reflects resources after every tutorial grant.
			this.reportTutorialEndResources();
		}
		
		
		/// <summary>
		/// Builds a "receive / tutorial" stat with the player's current balance of each resource.
		/// It queues the stat only when at least one of the listed resource amounts made it in.
		/// </summary>
		public virtual void reportTutorialEndResources() {
			object resourceReport = this.context.createResourceChangeStat(global::rambo.modules.ResourceChangeType.Receive, global::rambo.ResourceChangeReason.Tutorial);
			// A null stat means the context does not produce stats here, so nothing is reported.
			if (resourceReport == null) {
				return;
			}
			object resources = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources"}));
			if (resources != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:565: characters 30-79)");
			}
			{
				int i = 0;
				global::haxe.root.Array resNames = global::haxe.root.Reflect.fields(resources);
				while (( i < resNames.length )) {
					string res = global::haxe.lang.Runtime.toString(resNames.__get(i));
					++i;
					// Each resource's current total, not a delta, is added to the report.
					global::rambo.modules._Stats.ResourceChangeStat_Impl_.add(resourceReport, res, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(resources, res)));
				}
			}
			global::elravan.core.DataStorage dataStorage = this.context.storage;
			// `ResourceChangeStat_Impl_.add` decides which keys end up in the report; a stat
			// without any of these seven amount keys is dropped.
			if (( ( ( ( ( ( global::haxe.root.Reflect.hasField(resourceReport, "product_amt") || global::haxe.root.Reflect.hasField(resourceReport, "bucks_amt") ) || global::haxe.root.Reflect.hasField(resourceReport, "wood_amt") ) || global::haxe.root.Reflect.hasField(resourceReport, "stone_amt") ) || global::haxe.root.Reflect.hasField(resourceReport, "iron_amt") ) || global::haxe.root.Reflect.hasField(resourceReport, "exp_amt") ) || global::haxe.root.Reflect.hasField(resourceReport, "real_amt") )) {
				dataStorage.changes.push(global::elravan.core.Change.Stat(resourceReport));
			}
		}
		
		
		/// <summary>
		/// Delegates placement to the heroes module at `commandTime`.
		/// </summary>
		public virtual void placeHeroOnMine(int heroId, int x, int y) {
			this.context.modules.heroes.placeHero(this.commandTime, heroId, x, y);
		}
		
		
		/// <summary>
		/// Creates the hero's place item on the map and records the item id, the placement time and
		/// the current map id on the hero. Throws when `map.id` is missing.
		/// </summary>
		public virtual void placeHeroDone(int heroId, int x, int y) {
			// The returned item id ties the hero to its map item through `mapItemId`.
			int itemId = this.context.modules.map.createHeroPlace(this.commandTime, heroId, x, y);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "mapItemId"}), itemId);
			object time = this.commandTime;
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "placeTime"}), time);
			string mapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"map", "id"})));
			if (mapId != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:580: characters 55-89)");
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId), "mapId"}), mapId);
		}
		
		
		public virtual object boostHeroTutor(int heroId, object consumables, global::haxe.root.Array heroes, bool spendReal) {
			return this.context.modules.heroes.boostHero(heroId, consumables, heroes, this.commandTime, spendReal);
		}
		
		
		/// <summary>
		/// Reacts to losing a mine cell only while a `captureMineN` stage is active and the lost
		/// cell is the one the tutorial recorded as captured.
		/// </summary>
		public virtual void mineLost(string cellId) {
			global::rambo.modules.TutorialModule self = this;
			string curTutorStage = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			if (curTutorStage != default(string)) {
				// For the first capture stage the recorded cell id is also cleared, in addition to
				// the stage being released.
				if (string.Equals(curTutorStage, "captureMine0")) {
					string capturedCellId = global::haxe.lang.Runtime.toString(self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialCapturedCellId"})));
					if (string.Equals(( ( capturedCellId != default(string) ) ? (capturedCellId) : (string.Empty) ), cellId)) {
						self.context.storage._delete(new global::haxe.root.Array(new object[]{"self", "tutorialCapturedCellId"}));
						self.releaseTutorStage();
					}
				}
				else if ( new global::haxe.root.EReg("^captureMine\\d+$", string.Empty).match(curTutorStage)) {
					string capturedCellId = global::haxe.lang.Runtime.toString(self.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialCapturedCellId"})));
					if (string.Equals(( ( capturedCellId != default(string) ) ? (capturedCellId) : (string.Empty) ), cellId)) {
						self.releaseTutorStage();
					}
				}
			}
		}
		
		
		/// <summary>
		/// Starts `shieldOff0` unless it is done; it is queued when another stage is active.
		/// </summary>
		public virtual void shieldOff() {
			this.tryStartTutorStage("shieldOff0");
		}
		
		
		/// <summary>
		/// Starts `realBase0` unless it is done; it is still gated by `canStartRealBaseTutorial`.
		/// </summary>
		public virtual void RealPlayerOnGlobalMap() {
			this.tryStartTutorStage("realBase0");
		}
		
		
		/// <summary>
		/// Opening a cell while no stage is active counts the global-map opening tutorial as done,
		/// even if it never ran. An "equip" cell also starts `openEquipCell0`.
		/// </summary>
		public virtual void cellOpened(string cellId) {
			string tutorStage = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			// While any stage is active the event is ignored entirely, so `openGlobalMap0` is not
			// marked done then.
			if (tutorStage != null) {
				return;
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "openGlobalMap0"}), true);
			string cellType = global::haxe.lang.Runtime.toString(this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId, "type"})));
			if (cellType != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:624: characters 12-65)");
			}
			// Every other cell type marks the flag and nothing more.
			if (string.Equals(cellType, "equip")) {
				this.tryStartTutorStage("openEquipCell0");
			}
		}
		
		
		/// <summary>
		/// Swipe is tried first. It writes the active stage directly, so when it starts, the
		/// microcontrol check finds a stage active and does nothing; at most one of the two starts
		/// per battle.
		/// </summary>
		public virtual void battleStart() {
			this.tryStartSwipeTutor();
			this.tryStartMicrocontrolTutor();
		}
		
		
		/// <summary>
		/// Starts `swipe0` only when it is not done, no stage is active, the player has more than
		/// one squad, and more than one squad can fight. A squad can fight when it has units, or
		/// when it has a hero that is not dead.
		/// </summary>
		public virtual void tryStartSwipeTutor() {
			bool needTryStart = false;
			object tutorDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "swipe0"}));
			if (( ( tutorDone != default(object) ) && global::haxe.lang.Runtime.toBool(tutorDone) )) {
				needTryStart = false;
			}
			else {
				// No stage may be active; this path never queues the stage.
				needTryStart = string.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}))), default(string));
			}
			if (needTryStart) {
				object squadsObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}));
				if (squadsObj != null) {
				}
				else {
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:636: characters 25-64)");
				}
				// With one squad or none there is nothing to swipe between, so no counting is
				// done.
				if (( global::haxe.root.Reflect.fields(squadsObj).length > 1 )) {
					int unitsCntForSwipe = 0;
					{
						int i = 0;
						global::haxe.root.Array squadKeys = global::haxe.root.Reflect.fields(squadsObj);
						while (( i < squadKeys.length )) {
							string key = global::haxe.lang.Runtime.toString(squadKeys.__get(i));
							++i;
							object squadUnitsOrHero = global::haxe.root.Reflect.field(squadsObj, key);
							object squadData = default(object);
							// Every squad must have a `units` field, otherwise this throws.
							if (global::haxe.root.Reflect.hasField(squadUnitsOrHero, "units")) {
								squadData = global::haxe.lang.Runtime.getField(squadUnitsOrHero, "units", 652700015, true);
							}
							else {
								throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
							}
							// A squad with a positive unit count counts at once, without looking
							// at its hero.
							if (( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(squadData, "count", 1248019663, true)) ), 0) > 0 )) {
								unitsCntForSwipe++;
							}
							else if (global::haxe.root.Reflect.hasField(global::haxe.root.Reflect.field(squadsObj, key), "heroId")) {
								object squad = global::haxe.root.Reflect.field(squadsObj, key);
								int heroId = 0;
								if (global::haxe.root.Reflect.hasField(squad, "heroId")) {
									heroId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true));
								}
								else {
									throw global::haxe.lang.HaxeException.wrap("Field \"heroId\" is missing");
								}
								object squadHeroObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
								if (squadHeroObj != null) {
								}
								else {
									throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:649: characters 35-82)");
								}
								if (! (global::haxe.root.Reflect.hasField(squadHeroObj, "deathEndTime"))) {
									unitsCntForSwipe++;
								}
							}
						}
					}
					// More than one squad must be usable. Example: three squads with unit counts 5
					// and 0, and the third with only a dead hero, give 1, so the stage does not
					// start.
					if (( unitsCntForSwipe > 1 )) {
						// Written directly rather than through `setTutorStage`, which skips the
						// priority queue and `canStartTutorialStage`.
						this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}), "swipe0");
					}
				}
			}
		}
		
		
		/// <summary>
		/// Starts `microcontrol0` once enough consecutive battles have passed without the player
		/// using the "flare" action. It requires the stage to be not done and no stage to be
		/// active.
		/// </summary>
		public virtual void tryStartMicrocontrolTutor() {
			bool needTryStart = false;
			object tutorDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "microcontrol0"}));
			if (( ( tutorDone != default(object) ) && global::haxe.lang.Runtime.toBool(tutorDone) )) {
				needTryStart = false;
			}
			else {
				needTryStart = string.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}))), default(string));
			}
			if (needTryStart) {
				int battlesWithoutMicrocontrol = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "battlesWithoutMicrocontrol"})));
				object tutorBattleCntObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialBattleCnt"}));
				int tutorBattleCnt = ( (tutorBattleCntObj != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(tutorBattleCntObj)) )) : (((int) (0) )) );
				// Example: with `battlesWithoutMicrocontrol` at 3, the stage starts once
				// `tutorialBattleCnt` reaches 3 or more.
				if (( tutorBattleCnt >= battlesWithoutMicrocontrol )) {
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialStage"}), "microcontrol0");
				}
			}
		}
		
		
		/// <summary>
		/// Keeps the streak counter that `tryStartMicrocontrolTutor` reads. A battle containing any
		/// "flare" action resets it to 0, and every other battle adds 1.
		/// </summary>
		public virtual void battleEndListener(global::haxe.root.Array actions, int duration) {
			object tutorBattleCntObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialBattleCnt"}));
			int tutorBattleCnt = ( (tutorBattleCntObj != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(tutorBattleCntObj)) )) : (((int) (0) )) );
			bool isUserCompleteBattle = false;
			{
				int i = 0;
				while (( i < actions.length )) {
					object action = actions.__get(i);
					++i;
					// One matching action is enough, so the scan stops at the first.
					if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(action, "name", 1224700491, true)), "flare")) {
						isUserCompleteBattle = true;
						break;
					}
				}
			}
			// Example: a counter of 2 with no flare becomes 3; any flare brings it back to 0.
			if (! (isUserCompleteBattle)) {
				tutorBattleCnt++;
			}
			else {
				tutorBattleCnt = ((int) (0) );
			}
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialBattleCnt"}), tutorBattleCnt);
		}
		
		
		/// <summary>
		/// Always passes `true` as the second argument of the heroes module's `fuseHero`.
		/// </summary>
		public virtual void fuseHero(int heroId, bool spendReal) {
			this.context.modules.heroes.fuseHero(heroId, true, spendReal);
		}
		
		
		/// <summary>
		/// Before offering `heroFuse0`, tops up the player's consumables to the fuse cost of the
		/// given hero, so the first fuse can be done. Skipped entirely when the stage is done.
		/// </summary>
		public virtual void tryStartHeroFuseTutor(int heroId) {
			string tutorStage = "heroFuse0";
			object tutorDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutorStage}));
			if (( ( tutorDone != default(object) ) && global::haxe.lang.Runtime.toBool(tutorDone) )) {
				return;
			}
			global::rambo.modules.HeroesModule heroesMod = this.context.modules.heroes;
			object hero = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroes", global::haxe.root.Std.@string(heroId)}));
			if (hero != null) {
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:699: characters 68-115)");
			}
			// The cost's `consumables` object maps each consumable id to the required count.
			object fusePrice = heroesMod.calculateHeroFuseCost(hero);
			{
				int i = 0;
				global::haxe.root.Array consumableIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(global::haxe.lang.Runtime.getField(fusePrice, "consumables", 1021241968, true));
				while (( i < consumableIds.length )) {
					string consumableId = global::haxe.lang.Runtime.toString(consumableIds.__get(i));
					++i;
					int requiredCount = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(fusePrice, "consumables", 1021241968, true), consumableId));
					object consumablesCountObj = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "heroBoostConsumables", consumableId}));
					int ownedConsumablesCount = ( (consumablesCountObj != default(object)) ? (((int) (global::haxe.lang.Runtime.toInt(consumablesCountObj)) )) : (((int) (0) )) );
					// Only the shortfall is granted. Example: 5 required and 2 owned add 3; owning
					// 7 adds nothing.
					if (( ownedConsumablesCount < requiredCount )) {
						this.context.modules.heroes.addHeroBoostConsumables(consumableId, ( requiredCount - ownedConsumablesCount ));
					}
				}
			}
			// Consumables stay granted even when `setTutorStage` then queues the stage or declines
			// it.
			this.setTutorStage(tutorStage);
		}
		
		
		/// <summary>
		/// Finds the first of six ability stages that is not done and whose definition targets
		/// `actionId`, and starts or queues it. Any not-done stage without a definition throws.
		/// </summary>
		public virtual void tryStartAbilityTutor(string actionId) {
			{
				// Stages are checked in this fixed order, and the `break` below starts at most
				// one.
				global::haxe.root.Array stages = new global::haxe.root.Array(new object[]{"getAction0", "getAction1", "getAction2", "getAction3", "getAction4", "getAction5"});
				int i = 0;
				while (( i < stages.length )) {
					string tutorStage = global::haxe.lang.Runtime.toString(stages.__get(i));
					++i;
					object tutorDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutorStage}));
					if (( ( tutorDone != default(object) ) && global::haxe.lang.Runtime.toBool(tutorDone) )) {
						continue;
					}
					object tutorDef = this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", tutorStage}));
					if (tutorDef != null) {
					}
					else {
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:726: characters 27-69)");
					}
					bool isThisStage = false;
					if (global::haxe.root.Reflect.hasField(tutorDef, "args")) {
						object tutorDefArgs = global::haxe.lang.Runtime.getField(tutorDef, "args", 1081380189, true);
						// A stage matches only when `action` is the first field of its `args` and
						// equals `actionId` exactly.
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(tutorDefArgs).__get(0)), "action")) {
							isThisStage = string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(tutorDefArgs, "action", 373701558, true)), actionId);
						}
						else {
							isThisStage = false;
						}
					}
					else {
						isThisStage = false;
					}
					// Ends the search at the first match whatever `setTutorStage` returns, so a
					// refused stage does not pass the action on to later stages.
					if (isThisStage) {
						this.setTutorStage(tutorStage);
						break;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Calls `setTutorStage` unless the stage is flagged done; that call applies the
		/// active-stage, queue and start-condition rules.
		/// </summary>
		public virtual void tryStartTutorStage(string stageId) {
			object tutorDone = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", stageId}));
			if (( ( tutorDone == default(object) ) || ( ! (global::haxe.lang.Runtime.toBool(tutorDone)) ) )) {
				this.setTutorStage(stageId);
			}
		}
		
		
		/// <summary>
		/// Retreating from a battle ends the two battle-control stages, `microcontrol0` and
		/// `swipe0`, and starts the next queued stage if there is one.
		/// </summary>
		public virtual void battleRetreat() {
			string curTutor = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStage"})));
			string curTutorStr = ( ( curTutor != default(string) ) ? (curTutor) : (string.Empty) );
			if (( string.Equals(curTutorStr, "microcontrol0") || string.Equals(curTutorStr, "swipe0") )) {
				this.releaseTutorStage();
			}
		}
		
		
		/// <summary>
		/// Float field setter used by the haxe runtime. The case shown here writes `commandTime`;
		/// any other hash is handled by the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					this.commandTime = ((double) (value) );
					return value;
				}
				
				default:
				{
					return base.__hx_setField_f(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Untyped setter used by reflection. The two cases here write `commandTime`, after
		/// converting the value to a double, and `context`.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					this.commandTime = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
					return value;
				}
				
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
		/// Lets the haxe reflection helpers look up members by name hash. Each method case returns
		/// a closure bound to this instance, which is how `tryExecute` turns a method name from the
		/// defs into a callable. A public method missing from this switch cannot be reached from a
		/// tutorial action.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 2089607919:
				{
					return new global::haxe.lang.Closure(this, "battleRetreat", 2089607919);
				}
				
				case 151732015:
				{
					return new global::haxe.lang.Closure(this, "tryStartTutorStage", 151732015);
				}
				
				case 173833587:
				{
					return new global::haxe.lang.Closure(this, "tryStartAbilityTutor", 173833587);
				}
				
				case 838432596:
				{
					return new global::haxe.lang.Closure(this, "tryStartHeroFuseTutor", 838432596);
				}
				
				case 500185147:
				{
					return new global::haxe.lang.Closure(this, "fuseHero", 500185147);
				}
				
				case 84050199:
				{
					return new global::haxe.lang.Closure(this, "battleEndListener", 84050199);
				}
				
				case 1790661878:
				{
					return new global::haxe.lang.Closure(this, "tryStartMicrocontrolTutor", 1790661878);
				}
				
				case 76068067:
				{
					return new global::haxe.lang.Closure(this, "tryStartSwipeTutor", 76068067);
				}
				
				case 904803338:
				{
					return new global::haxe.lang.Closure(this, "battleStart", 904803338);
				}
				
				case 411688427:
				{
					return new global::haxe.lang.Closure(this, "cellOpened", 411688427);
				}
				
				case 299058331:
				{
					return new global::haxe.lang.Closure(this, "RealPlayerOnGlobalMap", 299058331);
				}
				
				case 1625683590:
				{
					return new global::haxe.lang.Closure(this, "shieldOff", 1625683590);
				}
				
				case 1041459735:
				{
					return new global::haxe.lang.Closure(this, "mineLost", 1041459735);
				}
				
				case 1120465337:
				{
					return new global::haxe.lang.Closure(this, "boostHeroTutor", 1120465337);
				}
				
				case 1424173443:
				{
					return new global::haxe.lang.Closure(this, "placeHeroDone", 1424173443);
				}
				
				case 1876726419:
				{
					return new global::haxe.lang.Closure(this, "placeHeroOnMine", 1876726419);
				}
				
				case 240938012:
				{
					return new global::haxe.lang.Closure(this, "reportTutorialEndResources", 240938012);
				}
				
				case 1344648504:
				{
					return new global::haxe.lang.Closure(this, "finalizeTutor", 1344648504);
				}
				
				case 1885271539:
				{
					return new global::haxe.lang.Closure(this, "skipGetFirstHero", 1885271539);
				}
				
				case 1863264619:
				{
					return new global::haxe.lang.Closure(this, "skipBuildSniperTower", 1863264619);
				}
				
				case 1240595155:
				{
					return new global::haxe.lang.Closure(this, "skipAllTutorials", 1240595155);
				}
				
				case 1787132221:
				{
					return new global::haxe.lang.Closure(this, "skipTutorial", 1787132221);
				}
				
				case 1817293619:
				{
					return new global::haxe.lang.Closure(this, "battleEndTutor", 1817293619);
				}
				
				case 1654173989:
				{
					return new global::haxe.lang.Closure(this, "recruitUnitsTutor", 1654173989);
				}
				
				case 273073495:
				{
					return new global::haxe.lang.Closure(this, "AddTutorialOpenCellCoins", 273073495);
				}
				
				case 1052683499:
				{
					return new global::haxe.lang.Closure(this, "AddTutorialBattleCoins", 1052683499);
				}
				
				case 851295834:
				{
					return new global::haxe.lang.Closure(this, "addHeroToTrainingGroundInTutor", 851295834);
				}
				
				case 411153226:
				{
					return new global::haxe.lang.Closure(this, "openTutorBoostChest", 411153226);
				}
				
				case 1486799565:
				{
					return new global::haxe.lang.Closure(this, "openTutorDefenseChest", 1486799565);
				}
				
				case 511189909:
				{
					return new global::haxe.lang.Closure(this, "openTutorChest", 511189909);
				}
				
				case 2082586504:
				{
					return new global::haxe.lang.Closure(this, "sniperTowerSpeedUp", 2082586504);
				}
				
				case 2008058620:
				{
					return new global::haxe.lang.Closure(this, "sniperTowerDone", 2008058620);
				}
				
				case 2099357647:
				{
					return new global::haxe.lang.Closure(this, "releaseTutorStage", 2099357647);
				}
				
				case 1243463018:
				{
					return new global::haxe.lang.Closure(this, "setTutorStage", 1243463018);
				}
				
				case 588386478:
				{
					return new global::haxe.lang.Closure(this, "canStartTutorialStage", 588386478);
				}
				
				case 587978491:
				{
					return new global::haxe.lang.Closure(this, "canStartOpenGlobalMapTutorial", 587978491);
				}
				
				case 1822281508:
				{
					return new global::haxe.lang.Closure(this, "canStartLoseRealPlayerTutorial", 1822281508);
				}
				
				case 2111369119:
				{
					return new global::haxe.lang.Closure(this, "canStartRealBaseTutorial", 2111369119);
				}
				
				case 574524942:
				{
					return new global::haxe.lang.Closure(this, "isTutorDone", 574524942);
				}
				
				case 27417170:
				{
					return new global::haxe.lang.Closure(this, "isTutorActive", 27417170);
				}
				
				case 1673398476:
				{
					return new global::haxe.lang.Closure(this, "buildSniperTower", 1673398476);
				}
				
				case 1275976579:
				{
					return new global::haxe.lang.Closure(this, "setStrengthenTutorComplete", 1275976579);
				}
				
				case 1013793172:
				{
					return new global::haxe.lang.Closure(this, "startContract", 1013793172);
				}
				
				case 533820275:
				{
					return new global::haxe.lang.Closure(this, "strengthenSquadsTutor", 533820275);
				}
				
				case 1131072630:
				{
					return new global::haxe.lang.Closure(this, "getResourcesForStrengthenSquad", 1131072630);
				}
				
				case 274058753:
				{
					return new global::haxe.lang.Closure(this, "checkMainTutorialDone", 274058753);
				}
				
				case 326782599:
				{
					return new global::haxe.lang.Closure(this, "skipTutorStage", 326782599);
				}
				
				case 1501281481:
				{
					return new global::haxe.lang.Closure(this, "addSessionListener", 1501281481);
				}
				
				case 1466964017:
				{
					return new global::haxe.lang.Closure(this, "checkSessionListeners", 1466964017);
				}
				
				case 1255526148:
				{
					return new global::haxe.lang.Closure(this, "trySkipStage", 1255526148);
				}
				
				case 381779550:
				{
					return new global::haxe.lang.Closure(this, "setStageDone", 381779550);
				}
				
				case 1555087692:
				{
					return new global::haxe.lang.Closure(this, "SessionStart", 1555087692);
				}
				
				case 234850874:
				{
					return new global::haxe.lang.Closure(this, "onAfterTutorialExecute", 234850874);
				}
				
				case 1349334101:
				{
					return new global::haxe.lang.Closure(this, "getTutorialMethod", 1349334101);
				}
				
				case 863319610:
				{
					return new global::haxe.lang.Closure(this, "tryExecute", 863319610);
				}
				
				// The two data fields are returned directly rather than as closures.
				case 1784507128:
				{
					return this.commandTime;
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
		/// Float getter used by the haxe runtime; only `commandTime` is answered here.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					return this.commandTime;
				}
				
				default:
				{
					return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Invokes a method by name hash with positional dynamic arguments, converting each one to
		/// the parameter's type. `Reflect.callMethod` in `tryExecute` relies on this, so the number
		/// and order of arguments in an action must match the target method.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 2089607919:
				{
					this.battleRetreat();
					break;
				}
				
				case 151732015:
				{
					this.tryStartTutorStage(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 173833587:
				{
					this.tryStartAbilityTutor(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 838432596:
				{
					this.tryStartHeroFuseTutor(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				case 500185147:
				{
					this.fuseHero(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
					break;
				}
				
				case 84050199:
				{
					this.battleEndListener(((global::haxe.root.Array) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				case 1790661878:
				{
					this.tryStartMicrocontrolTutor();
					break;
				}
				
				case 76068067:
				{
					this.tryStartSwipeTutor();
					break;
				}
				
				case 904803338:
				{
					this.battleStart();
					break;
				}
				
				case 411688427:
				{
					this.cellOpened(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 299058331:
				{
					this.RealPlayerOnGlobalMap();
					break;
				}
				
				case 1625683590:
				{
					this.shieldOff();
					break;
				}
				
				case 1041459735:
				{
					this.mineLost(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 1120465337:
				{
					return this.boostHeroTutor(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), dynargs.__get(1), ((global::haxe.root.Array) (dynargs.__get(2)) ), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
				}
				
				case 1424173443:
				{
					this.placeHeroDone(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
					break;
				}
				
				case 1876726419:
				{
					this.placeHeroOnMine(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
					break;
				}
				
				case 240938012:
				{
					this.reportTutorialEndResources();
					break;
				}
				
				case 1344648504:
				{
					this.finalizeTutor();
					break;
				}
				
				case 1885271539:
				{
					this.skipGetFirstHero();
					break;
				}
				
				case 1863264619:
				{
					this.skipBuildSniperTower();
					break;
				}
				
				case 1240595155:
				{
					this.skipAllTutorials(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				case 1787132221:
				{
					this.skipTutorial(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				case 1817293619:
				{
					return this.battleEndTutor(((global::haxe.root.Array) (dynargs.__get(0)) ));
				}
				
				case 1654173989:
				{
					this.recruitUnitsTutor(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
					break;
				}
				
				case 273073495:
				{
					this.AddTutorialOpenCellCoins();
					break;
				}
				
				case 1052683499:
				{
					this.AddTutorialBattleCoins();
					break;
				}
				
				case 851295834:
				{
					this.addHeroToTrainingGroundInTutor(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				case 411153226:
				{
					return this.openTutorBoostChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 1486799565:
				{
					return this.openTutorDefenseChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 511189909:
				{
					return this.openTutorChest(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 2082586504:
				{
					this.sniperTowerSpeedUp(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				case 2008058620:
				{
					this.sniperTowerDone(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				case 2099357647:
				{
					this.releaseTutorStage();
					break;
				}
				
				case 1243463018:
				{
					return this.setTutorStage(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 588386478:
				{
					return this.canStartTutorialStage(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 587978491:
				{
					return this.canStartOpenGlobalMapTutorial();
				}
				
				case 1822281508:
				{
					return this.canStartLoseRealPlayerTutorial();
				}
				
				case 2111369119:
				{
					return this.canStartRealBaseTutorial();
				}
				
				case 574524942:
				{
					return this.isTutorDone(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 27417170:
				{
					return this.isTutorActive();
				}
				
				case 1673398476:
				{
					this.buildSniperTower(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toInt(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
					break;
				}
				
				case 1275976579:
				{
					this.setStrengthenTutorComplete();
					break;
				}
				
				case 1013793172:
				{
					this.startContract(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
					break;
				}
				
				case 533820275:
				{
					this.strengthenSquadsTutor(global::haxe.lang.Runtime.toBool(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
					break;
				}
				
				case 1131072630:
				{
					this.getResourcesForStrengthenSquad();
					break;
				}
				
				case 274058753:
				{
					return this.checkMainTutorialDone();
				}
				
				case 326782599:
				{
					this.skipTutorStage();
					break;
				}
				
				case 1501281481:
				{
					this.addSessionListener(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 1466964017:
				{
					this.checkSessionListeners();
					break;
				}
				
				case 1255526148:
				{
					return this.trySkipStage(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				case 381779550:
				{
					this.setStageDone(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				case 1555087692:
				{
					this.SessionStart();
					break;
				}
				
				case 234850874:
				{
					this.onAfterTutorialExecute(global::haxe.lang.Runtime.toString(dynargs.__get(0)), dynargs.__get(1));
					break;
				}
				
				case 1349334101:
				{
					return this.getTutorialMethod(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), ((global::haxe.root.Array) (dynargs.__get(2)) ));
				}
				
				case 863319610:
				{
					return this.tryExecute(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), ((global::haxe.root.Array) (dynargs.__get(2)) ));
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			// Methods that return nothing break out of the switch and end here, so callers receive
			// null for them.
			return default(object);
		}
		
		
		/// <summary>
		/// Lists the two instance fields before the base class appends its own, so reflective field
		/// listings include `commandTime` and `context`.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("commandTime");
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
		
	}
}
