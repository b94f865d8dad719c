/*
 * Three listeners turn battle, map-item and player-level events into tutorial stages. Each one
 * reads the done flags under self.tutorialStagesDone in storage, checks game definitions in
 * context.defs and player state in context.storage, and then starts a stage through
 * context.modules.tutorial. Each listener keeps only the Context it is built with. Many lookups
 * throw a wrapped HaxeException when a required value is null or a field is missing. The __hx_
 * overrides let the Haxe runtime read, set and call members by name hash.
 */
using System;
namespace rambo.modules._TutorialModule
{
	/// <summary>
	/// Handles battle results and cell captures. battleEnd may record a lost zone cell and reset
	/// that cell's time. cellCaptured tries a capture stage based on cell type, then the open-map
	/// stage, then any story stage.
	/// </summary>
	public class TutorialBattleListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::rambo.modules.IBattleResultChangeListener
	{
		
		/// <summary>
		/// Does no setup, so context stays null until __hx_setField or the static initializer
		/// assigns it.
		/// </summary>
		public TutorialBattleListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TutorialBattleListener(global::rambo.Context ctx)
		{
			global::rambo.modules._TutorialModule.TutorialBattleListener.__hx_ctor_rambo_modules__TutorialModule_TutorialBattleListener(this, ctx);
		}
		
		
		/// <summary>
		/// Shared initializer for the Context constructor; besides __hx_setField, it is the only
		/// code that assigns context.
		/// </summary>
		public static void __hx_ctor_rambo_modules__TutorialModule_TutorialBattleListener(global::rambo.modules._TutorialModule.TutorialBattleListener __hx_this, global::rambo.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public global::rambo.Context context;
		
		/// <summary>
		/// Always checks the strengthen-squad stage first. It then sets loseRealPlayer0 only when
		/// all of these hold: that stage is not done, cellId is non-null, the open cell's npcMapId
		/// reads as null, the battle was lost and the cell is a zone.
		/// </summary>
		public virtual void battleEnd(string cellId, bool win)
		{
			this.tryStartStrengthenSquadTutor();
			// This flag is true when npcMapId is set, and the chain below continues only when it
			// is false.
			bool noBattleInMapCell = !(string.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId, "npcMapId"}))), ((string) (null) )));
			bool isCellLostNotInTutor = false;
			bool mayLoseBattle = false;
			bool isCellArgNotNull = false;
			object noBattleLossTutor = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "loseRealPlayer0"}))) );
			// A missing or false done flag counts as not done; only in that case is cellId
			// checked.
			if (((noBattleLossTutor == null) || ( ! (global::haxe.lang.Runtime.toBool(noBattleLossTutor))) )) 
			{
				isCellArgNotNull = ( ! (string.Equals(cellId, ((string) (null) ))) );
			}
			
			else
			{
				isCellArgNotNull = false;
			}
			
			// Each flag is set only if the previous one is true. Example: tutorial not done,
			// cellId "c1", npcMapId null and win false make mayLoseBattle true; win true leaves it
			// false.
			if (isCellArgNotNull) 
			{
				isCellLostNotInTutor = ( ! (noBattleInMapCell) );
			}
			
			if (isCellLostNotInTutor) 
			{
				mayLoseBattle = ( ! (win) );
			}
			
			
			if (mayLoseBattle) 
			{
				// The cell definition must exist, even when the cell type is not zone, or this
				// throws.
				object cell = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}))) );
				if (( ! (global::haxe.lang.Runtime.refEq(cell, null)) )) 
				{
				}
				
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:766: characters 26-74)");
				}
				
				
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)), "zone")) 
				{
					// Stores the cell id before the stage is set, using the same storage key as
					// tryStartCaptureCellTutor.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialCapturedCellId"}), ((object) (cellId) ));
					this.context.modules.tutorial.setTutorStage("loseRealPlayer0");
					// The open-cell state must be non-null here, or this throws before anything is
					// stored.
					object cellState = ((object) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}))) );
					if (( ! (global::haxe.lang.Runtime.refEq(cellState, null)) )) 
					{
					}
					
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:771: characters 45-105)");
					}
					
					// Sets time to 0 on the object returned by copyObjectDynamic, then writes that
					// object back to the same open-cell path.
					object changedState = ((object) (global::elravan.core.CopyObject.copyObjectDynamic(cellState)) );
					global::haxe.lang.Runtime.setField(changedState, "time", 1291635725, ((object) (0) ));
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells", cellId}), changedState);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Sets strengthenSquad0 when it is not done and any squad in self.squads has a units count
		/// below 4. The loop stops at the first match. An empty squads object sets nothing, a null
		/// one throws, and a squad without units throws.
		/// </summary>
		public virtual void tryStartStrengthenSquadTutor()
		{
			object doneTutor = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "strengthenSquad0"}))) );
			if (((doneTutor == null) || ( ! (global::haxe.lang.Runtime.toBool(doneTutor))) )) 
			{
				bool strengthenSquad = false;
				object squads = ((object) (((object) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "squads"}))) )) );
				if (( ! (global::haxe.lang.Runtime.refEq(squads, null)) )) 
				{
				}
				
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:785: characters 25-64)");
				}
				
				{
					int squadIndex = 0;
					// Any matching squad triggers the stage, so the order of the field list does
					// not change the outcome unless a squad has no units and throws.
					global::haxe.root.Array squadIds = global::haxe.root.Reflect.fields(squads);
					while (( squadIndex < squadIds.length )) 
					{
						string squadIdString = global::haxe.lang.Runtime.toString(squadIds.__get(squadIndex));
						 ++ squadIndex;
						object squad = ((object) (global::haxe.root.Reflect.field(squads, squadIdString)) );
						object units = default(object);
						if (global::haxe.root.Reflect.hasField(squad, "units")) 
						{
							units = ((object) (global::haxe.lang.Runtime.getField(squad, "units", 652700015, true)) );
						}
						
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
						}
						
						// Example: counts 4 and 5 do not trigger; a count of 3 sets the flag and
						// ends the loop.
						if (( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(units, "count", 1248019663, true)) ), ((int) (4) )) < 0 )) 
						{
							strengthenSquad = true;
							break;
						}
						
					}
					
				}
				
				if (strengthenSquad) 
				{
					this.context.modules.tutorial.setTutorStage("strengthenSquad0");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Records cellId under self.tutorialCapturedCellId and sets the given stage, but only
		/// while that stage is not done. A done stage leaves storage unchanged.
		/// </summary>
		public virtual void tryStartCaptureCellTutor(string captureTutor, string cellId)
		{
			object doneTutor = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", captureTutor}))) );
			if (((doneTutor == null) || ( ! (global::haxe.lang.Runtime.toBool(doneTutor))) )) 
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorialCapturedCellId"}), ((object) (cellId) ));
				this.context.modules.tutorial.setTutorStage(captureTutor);
			}
			
		}
		
		
		/// <summary>
		/// Starts openGlobalMap0 through tryStartTutorStage when openGlobalMap0 is not done and
		/// stage10 is done. It starts only if no zone cell in openCells belongs to another player
		/// or carries an npcMapId. Non-zone cells do not matter.
		/// </summary>
		public virtual void tryStartOpenGlobalMapTutor()
		{
			string openGlobalMapTutor = "openGlobalMap0";
			bool doStartTutorialOpenGlobalMap = false;
			object openGlobalMapTutorDone = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", openGlobalMapTutor}))) );
			if (((openGlobalMapTutorDone == null) || ( ! (global::haxe.lang.Runtime.toBool(openGlobalMapTutorDone))) )) 
			{
				object stage10TutorialDone = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", "stage10"}))) );
				// A null stage10 flag counts as not done, so nothing starts.
				if (( ! (global::haxe.lang.Runtime.refEq(stage10TutorialDone, default(object))) )) 
				{
					doStartTutorialOpenGlobalMap = global::haxe.lang.Runtime.toBool(stage10TutorialDone);
				}
				
				else
				{
					doStartTutorialOpenGlobalMap = false;
				}
				
			}
			
			else
			{
				doStartTutorialOpenGlobalMap = false;
			}
			
			
			if (doStartTutorialOpenGlobalMap) 
			{
				object openCells = ((object) (((object) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "globalMap", "openCells"}))) )) );
				if (( ! (global::haxe.lang.Runtime.refEq(openCells, null)) )) 
				{
				}
				
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:813: characters 28-80)");
				}
				
				{
					int cellIndex = 0;
					global::haxe.root.Array cellIds = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(openCells);
					while (( cellIndex < cellIds.length )) 
					{
						string cellId = global::haxe.lang.Runtime.toString(cellIds.__get(cellIndex));
						 ++ cellIndex;
						object openCell = ((object) (global::haxe.root.Reflect.field(openCells, cellId)) );
						// Every open cell needs a definition, zone or not, or the loop throws.
						object cell = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}))) );
						if (( ! (global::haxe.lang.Runtime.refEq(cell, null)) )) 
						{
						}
						
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:816: characters 30-80)");
						}
						
						if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)), "zone")) 
						{
							// A zone cell owned by the current user passes; a zone with no
							// playerId passes only if it also has no npcMapId.
							if (global::haxe.root.Reflect.hasField(openCell, "playerId")) 
							{
								string playerId = default(string);
								if (global::haxe.root.Reflect.hasField(openCell, "playerId")) 
								{
									playerId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(openCell, "playerId", 1213433244, true));
								}
								
								else
								{
									throw global::haxe.lang.HaxeException.wrap("Field \"playerId\" is missing");
								}
								
								// userId is read for each owned zone and must be non-null.
								string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "userId"})));
								if (( ! (string.Equals(userId, ((string) (null) ))) )) 
								{
								}
								
								else
								{
									throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:820: characters 55-94)");
								}
								
								// Example: userId "u1" with a zone whose playerId is "u1"
								// continues; playerId "u2" returns without starting the stage.
								if (( ! (string.Equals(playerId, userId)) )) 
								{
									return ;
								}
								
							}
							
							else if (global::haxe.root.Reflect.hasField(openCell, "npcMapId")) 
							{
								return ;
							}
							
						}
						
					}
					
				}
				
				this.context.modules.tutorial.tryStartTutorStage(openGlobalMapTutor);
			}
			
		}
		
		
		/// <summary>
		/// Picks a capture stage by cell type. It then tries openGlobalMap0 for every type and, for
		/// story cells, the stage named in the definition. One capture can therefore trigger up to
		/// three attempts.
		/// </summary>
		public virtual void cellCaptured(string cellId)
		{
			object cell = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"globalMap", "cells", cellId}))) );
			if (( ! (global::haxe.lang.Runtime.refEq(cell, null)) )) 
			{
			}
			
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:835: characters 22-70)");
			}
			
			// Equip cells always try captureEquipCell0. Mine cells try captureMine0 only when
			// heroLimit is above 0. Other types try no capture stage here.
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)))
			{
				case "equip":
				{
					this.tryStartCaptureCellTutor("captureEquipCell0", cellId);
					break;
				}
				
				
				case "mine":
				{
					// Example: heroLimit 0 skips captureMine0; heroLimit 2 tries it.
					if (( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(global::rambo.CastTools.to_GlobalMapCellMineDef(cell), "heroLimit", 827600097, true)) ), ((int) (0) )) > 0 )) 
					{
						this.tryStartCaptureCellTutor("captureMine0", cellId);
					}
					
					break;
				}
				
				
				default:
				{
					break;
				}
				
			}
			
			this.tryStartOpenGlobalMapTutor();
			// Only a non-null story definition that has captureTutorialStage adds a further
			// attempt, using the stage name taken from that definition.
			object storyDef = ((object) (global::rambo.CastTools.as_GlobalMapCellStoryDef(cell)) );
			if (( ! (global::haxe.lang.Runtime.refEq(storyDef, null)) )) 
			{
				if (global::haxe.root.Reflect.hasField(storyDef, "captureTutorialStage")) 
				{
					this.tryStartCaptureCellTutor(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(storyDef, "captureTutorialStage", 903221722, true)), cellId);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Assigns context for its hash; all other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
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
		/// Returns a Closure bound to this instance for each method hash, and the context object
		/// for its hash; unknown hashes go to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2080437472:
				{
					return new global::haxe.lang.Closure(this, "cellCaptured", 2080437472);
				}
				
				
				case 75048046:
				{
					return new global::haxe.lang.Closure(this, "tryStartOpenGlobalMapTutor", 75048046);
				}
				
				
				case 809539733:
				{
					return new global::haxe.lang.Closure(this, "tryStartCaptureCellTutor", 809539733);
				}
				
				
				case 288333613:
				{
					return new global::haxe.lang.Closure(this, "tryStartStrengthenSquadTutor", 288333613);
				}
				
				
				case 400886147:
				{
					return new global::haxe.lang.Closure(this, "battleEnd", 400886147);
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
		/// Calls the method that matches the hash, converting dynargs by position. Every method
		/// here returns void, so the result is null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 2080437472:
				{
					this.cellCaptured(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				
				case 75048046:
				{
					this.tryStartOpenGlobalMapTutor();
					break;
				}
				
				
				case 809539733:
				{
					this.tryStartCaptureCellTutor(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
					break;
				}
				
				
				case 288333613:
				{
					this.tryStartStrengthenSquadTutor();
					break;
				}
				
				
				case 400886147:
				{
					this.battleEnd(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds context as this class's own field, then the base fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> cy;
		
	}
}


namespace rambo.modules._TutorialModule
{
	/// <summary>
	/// Reacts to map-item changes. On the primary owned map, a headquarters level change can start
	/// defenders0 and one getUnit stage. A mercenary center leaving the building state starts
	/// boost0. Item additions and removals do nothing.
	/// </summary>
	public class TutorialListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::rambo.modules.IMapChangeListener
	{
		
		public TutorialListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TutorialListener(global::rambo.Context ctx)
		{
			global::rambo.modules._TutorialModule.TutorialListener.__hx_ctor_rambo_modules__TutorialModule_TutorialListener(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_modules__TutorialModule_TutorialListener(global::rambo.modules._TutorialModule.TutorialListener __hx_this, global::rambo.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public global::rambo.Context context;
		
		public virtual void itemAdded(object item)
		{
		}
		
		
		public virtual void itemRemoved(object item)
		{
		}
		
		
		/// <summary>
		/// Returns at once unless the map module reports the primary owned map. The item's defId
		/// must resolve to a map item definition, or this throws.
		/// </summary>
		public virtual void itemLevelChanged(object item, int oldLevel)
		{
			if ( ! (((bool) (this.context.modules.map.isPrimaryOwnedMap()) )) ) 
			{
				return ;
			}
			
			object mapItemDef = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}))) );
			if (( ! (global::haxe.lang.Runtime.refEq(mapItemDef, null)) )) 
			{
			}
			
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:872: characters 22-67)");
			}
			
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mapItemDef, "type", 1292432058, true)), "headquarters")) 
			{
				// The levels array is indexed directly by item.level, so level 2 reads levels[2].
				// The heroPlace check then looks at that entry's mapItemsAmount.
				object hqLevelDef = ((object) (global::haxe.lang.Runtime.getField(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::rambo.CastTools.to_HeadquartersDef(mapItemDef), "levels", 609205871, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )), "mapItemsAmount", 1109118140, true)) );
				// A missing heroPlace or a value of 0 skips defenders0. This stage has no done
				// check here, unlike the getUnit stages.
				if (( global::haxe.root.Reflect.hasField(hqLevelDef, "heroPlace") && ( global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(hqLevelDef, "heroPlace")) > 0 ) )) 
				{
					this.context.modules.tutorial.setTutorStage("defenders0");
				}
				
				int hqLevel = ((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) );
				this.startHQLevelUnitTutors(hqLevel);
			}
			
		}
		
		
		/// <summary>
		/// Walks getUnit0 to getUnit4 in order and sets the first stage that is not done and whose
		/// unit unlocks at or below hqLevel. Example: with getUnit0 done, getUnit1 needing level 3
		/// and getUnit2 needing level 2, hqLevel 2 sets only getUnit2.
		/// </summary>
		public virtual void startHQLevelUnitTutors(int hqLevel)
		{
			global::haxe.root.Array tutors = new global::haxe.root.Array(new object[]{"getUnit0", "getUnit1", "getUnit2", "getUnit3", "getUnit4"});
			{
				int tutorIndex = 0;
				while (( tutorIndex < tutors.length )) 
				{
					string tutor = global::haxe.lang.Runtime.toString(tutors.__get(tutorIndex));
					 ++ tutorIndex;
					object hasTutorDone = ((object) (this.context.modules.tutorial.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorialStagesDone", tutor}))) );
					if (( ( hasTutorDone == null ) || ( ! (global::haxe.lang.Runtime.toBool(hasTutorDone)) ) )) 
					{
						// Each stage that is not done needs a tutorial definition, or this throws
						// even if a later stage would match.
						object def = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"tutorial", tutor}))) );
						if (( ! (global::haxe.lang.Runtime.refEq(def, null)) )) 
						{
						}
						
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:899: characters 27-76)");
						}
						
						bool startTutor = false;
						if (global::haxe.root.Reflect.hasField(def, "args")) 
						{
							object args = ((object) (((object) (global::haxe.lang.Runtime.getField(def, "args", 1081380189, true)) )) );
							// Only the first key that Reflect.fields returns for args is compared
							// with "unit".
							if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(args).__get(0)), "unit")) 
							{
								object unitDef = ((object) (this.context.defs._get(new global::haxe.root.Array(new object[]{"units", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "unit", 1302973060, true))}))) );
								if (( ! (global::haxe.lang.Runtime.refEq(unitDef, null)) )) 
								{
								}
								
								else
								{
									throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TutorialModule.hx:904: characters 38-75)");
								}
								
								object restrict = ((object) (unitDef) );
								if (global::haxe.root.Reflect.hasField(restrict, "restriction")) 
								{
									object hqRestriction = ((object) (((object) (global::haxe.lang.Runtime.getField(restrict, "restriction", 996864012, true)) )) );
									// A restriction without headquarterLevel never starts the
									// stage, and a unit without any restriction is also skipped.
									if (( global::haxe.root.Reflect.hasField(hqRestriction, "headquarterLevel") && ( hqLevel >= global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(hqRestriction, "headquarterLevel", 1504061144, true)) ) )) 
									{
										this.context.modules.tutorial.setTutorStage(tutor);
										startTutor = true;
									}
									
								}
								
							}
							
						}
						
						
						// The loop stops only after a stage is set; failed checks move on to the
						// next stage.
						if (startTutor) 
						{
							break;
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Acts only when item casts to a mercenary center and its previous stateId was "building".
		/// It then sets boost0 and registers the boostReminder0 session listener, in that order.
		/// </summary>
		public virtual void itemStateChanged(object item, object oldState)
		{
			if (( ! (global::haxe.lang.Runtime.refEq(global::rambo.CastTools.as_MercenaryCenter(item), default(object))) )) 
			{
				if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)), "building")) 
				{
					this.context.modules.tutorial.setTutorStage("boost0");
					this.context.modules.tutorial.addSessionListener("boostReminder0");
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Assigns context for its hash; all other hashes go to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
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
		/// Returns bound Closures for each method hash and context for its hash; unknown hashes go
		/// to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 144021654:
				{
					return new global::haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case 1976258714:
				{
					return new global::haxe.lang.Closure(this, "startHQLevelUnitTutors", 1976258714);
				}
				
				
				case 698948995:
				{
					return new global::haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 1359125197:
				{
					return new global::haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case 472857261:
				{
					return new global::haxe.lang.Closure(this, "itemAdded", 472857261);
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
		/// Calls the method that matches the hash, converting dynargs by position; the result is
		/// null for all of them.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 144021654:
				{
					this.itemStateChanged(dynargs.__get(0), dynargs.__get(1));
					break;
				}
				
				
				case 1976258714:
				{
					this.startHQLevelUnitTutors(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs.__get(0), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				
				case 1359125197:
				{
					this.itemRemoved(dynargs.__get(0));
					break;
				}
				
				
				case 472857261:
				{
					this.itemAdded(dynargs.__get(0));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}


namespace rambo.modules._TutorialModule
{
	/// <summary>
	/// Sets enterName0 whenever the player level changes to 4 or higher.
	/// </summary>
	public class PlayerLevelTutorialListener : global::haxe.lang.HxObject, global::haxe.lang.IHxObject, global::rambo.modules.IPlayerChangeListener
	{
		
		public PlayerLevelTutorialListener(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public PlayerLevelTutorialListener(global::rambo.Context ctx)
		{
			global::rambo.modules._TutorialModule.PlayerLevelTutorialListener.__hx_ctor_rambo_modules__TutorialModule_PlayerLevelTutorialListener(this, ctx);
		}
		
		
		public static void __hx_ctor_rambo_modules__TutorialModule_PlayerLevelTutorialListener(global::rambo.modules._TutorialModule.PlayerLevelTutorialListener __hx_this, global::rambo.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public global::rambo.Context context;
		
		/// <summary>
		/// There is no done check, so levels 3 and below do nothing, while 4, 5 and higher each
		/// call setTutorStage again.
		/// </summary>
		public virtual void levelChanged(int level)
		{
			if (( level >= 4 )) 
			{
				this.context.modules.tutorial.setTutorStage("enterName0");
			}
			
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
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
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 729430992:
				{
					return new global::haxe.lang.Closure(this, "levelChanged", 729430992);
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
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 729430992:
				{
					this.levelChanged(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
