/*
 * Resolves the player's battles. The start methods charge the attack cost and record the target
 * under self.currentBattle. endBattle then reads the engine result from State.instance and
 * dispatches on that record's first field name to the cell, battle-report, clan-member or
 * clan-carrier handler. Those handlers grant the reward stored earlier by setCellBattleReward or
 * setBattleReportBattleReward and read back through getCurrentBattleReward. They update cells,
 * squads, heroes and saved reports in context.storage, and queue service changes, server commands
 * and events. endBattle deletes currentBattle only for cell and report battles; finalizeBattle
 * clears any record still present, and for cell and report records it first wipes the player's
 * squads.
 */
using System;
using Arrays = System.Array;
using haxe.root;

namespace rambo.modules
{
	/// <summary>
	/// Holds no battle state of its own; everything it reads or writes goes through context, so
	/// each method assumes the storage paths it touches are already populated.
	/// </summary>
	public class BattleModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Allocates the object without the initializing constructor, so context and changeHandler
		/// stay null until assigned, for example through __hx_setField.
		/// </summary>
		public BattleModule(global::haxe.lang.EmptyObject empty)
		{
			unchecked
			{
			}
			#line default
		}
		
		
		/// <summary>
		/// Delegates all setup to the static initializer below, which can also be run on an
		/// instance built with the empty constructor.
		/// </summary>
		public BattleModule(global::rambo.Context context)
		{
			global::rambo.modules.BattleModule.__hx_ctor_rambo_modules_BattleModule(this, context);
		}
		
		
		/// <summary>
		/// Stores the shared context and creates a fresh BattleResultChangeHandler. Every other
		/// method reads storage, defs and sibling modules through context, so it must be set before
		/// any of them runs.
		/// </summary>
		public static   void __hx_ctor_rambo_modules_BattleModule(global::rambo.modules.BattleModule __hx_this, global::rambo.Context context)
		{
			unchecked 
			{
				__hx_this.context = context;
				__hx_this.changeHandler = new global::rambo.modules.BattleResultChangeHandler();
			}
			#line default
		}
		
		
		/// <summary>
		/// Shared game context. storage holds the player's saved state, defs the static
		/// configuration and modules the sibling modules. Its change queues collect service
		/// changes, server commands and events produced here.
		/// </summary>
		public global::rambo.Context context;
		
		/// <summary>
		/// Told about every battle end by endBattle and about each cell capture by endCellBattle.
		/// </summary>
		public global::rambo.modules.BattleResultChangeHandler changeHandler;
		
		/// <summary>
		/// Charges the bucks cost of one attack, looked up by the player's current level, and
		/// notifies the tutorial. Both start methods call it first.
		/// </summary>
		public virtual   void spendMoneyForStartBattle(bool spendReal)
		{
			unchecked 
			{
				global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
				object playerExp = playerModule.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
				// A player with no stored exp is treated as having 0 exp when the level is
				// derived.
				int playerLevel = playerModule.getLevel(((playerExp != null) ? global::haxe.lang.Runtime.toInt(playerExp) : 0));
				global::haxe.root.Array<object> playerLevelsTable = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"playerLevelsTable"}))) );
				// The level is clamped to the last row, so players above the table's top level pay
				// the final row's attackCost; level 12 with a 10-row table uses row 9. The cost is
				// taken as bucks with reason BattleStart, and spendReal is passed through
				// unchanged.
				this.context.modules.player.spendResources(global::haxe.root._DynamicObject.DynamicObject_Impl_.make("bucks", ((object) (((int) (global::haxe.lang.Runtime.getField_f(playerLevelsTable.__get(((playerLevel < playerLevelsTable.length) ? playerLevel : (playerLevelsTable.length - 1))), "attackCost", 2079025717, true)) )) )), global::rambo.ResourceChangeReason.BattleStart, spendReal);
				this.context.modules.tutorial.battleStart();
			}
			#line default
		}
		
		
		/// <summary>
		/// Starts an attack on a global-map cell. It charges the cost, drops the player's shield
		/// when the cell belongs to another player, and records the cell id as the current battle.
		/// </summary>
		public virtual   void startCellBattle(string cellId, bool spendReal)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				// The cost is charged before the cell is looked up, so an unknown cellId throws
				// only after spendMoneyForStartBattle has run.
				this.spendMoneyForStartBattle(spendReal);
				object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
				if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:45: characters 22-70)");
				// Only mine, story and zone cells are checked for an owner; every other cell type
				// leaves the shield untouched.
				switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)))
				{
					case "mine":
					case "story":
					case "zone":
					{
						// A null playerId here means nobody has taken the open cell, so the shield
						// stays.
						string cellPlayerId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"})));
						if (cellPlayerId != null)
						{
							string playerId = global::haxe.lang.Runtime.toString(_gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
							if ((playerId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:51: characters 36-75)");
							// Attacking a cell the player holds themselves keeps the shield; only
							// a different owner id triggers the deactivation below.
							if (cellPlayerId != playerId)
							{
								// The buff module drops the shield buff and the tutorial is told,
								// in that order, before the battle record is written.
								_gthis.context.modules.buffs.deactivateBuffOfType("shield");
								_gthis.context.modules.tutorial.shieldOff();
							}
							
						}
						
						break;
					}
					
					default:
					{
						break;
					}
					
				}
				
				// Overwrites any previous record with a one-field object keyed cellId. endBattle,
				// getCurrentBattleReward, removeCurrentBattleReward and finalizeBattle all
				// dispatch on that first field name.
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{75664925}, new object[]{cellId}, new int[]{}, new double[]{})) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Starts a revenge battle for a saved battle report. Unlike a cell attack, the shield is
		/// always dropped.
		/// </summary>
		public virtual   void startBattleReportBattle(int battleReportId, bool spendReal)
		{
			unchecked 
			{
				this.spendMoneyForStartBattle(spendReal);
				this.context.modules.buffs.deactivateBuffOfType("shield");
				this.context.modules.tutorial.shieldOff();
				{
					// Records the battle as a one-field object whose value is the numeric report
					// id; endBattle reads it back through the battleReportId field.
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{868125447}, new double[]{((double) (battleReportId) )})) ));
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Finishes whatever battle self.currentBattle describes. It takes the engine result from
		/// State.instance, runs the matching handler, and applies unit and hero losses only for
		/// cell and report battles. It updates the attack winrate, tournament progress and rating,
		/// then returns the reward object to the caller.
		/// </summary>
		public virtual   object endBattle(double time, global::haxe.root.Array actions, int duration)
		{
			unchecked 
			{
				// The result comes from the global battle State singleton, not from the arguments;
				// actions and duration are only used to build replays.
				global::rambo.battle.ProcessResult result = global::rambo.battle.State.instance.getResult();
				object currentBattle = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				// Calling endBattle with no battle in progress throws here before anything is
				// changed.
				if ((currentBattle) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:73: characters 28-74)");
				bool isPlayerAttack = false;
				string cellId = null;
				object endBattleReward = null;
				// Defaults assume a cell or report battle; the clan branches turn deletion off so
				// the record survives until finalizeBattle.
				bool deleteCurrentBattle = true;
				bool shouldApplyLosses = false;
				// Only the first field name of the record chooses the branch, so the record must
				// hold exactly the one key written by the start method or by whatever code starts
				// clan battles.
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(currentBattle).__get(0)))
				{
					case "battleReportId":
					{
						// A revenge battle always counts as a player attack for winrate purposes,
						// and its losses are applied to the player's squads.
						isPlayerAttack = true;
						endBattleReward = this.endBattleReportBattle(time, actions, duration, result, global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currentBattle, "battleReportId", 868125447, true)));
						shouldApplyLosses = true;
						break;
					}
					
					case "carrier":
					{
						// Clan carrier battles keep currentBattle and skip applyLosses; their
						// squad bookkeeping is done by setSquadsDeployed inside the handler.
						deleteCurrentBattle = false;
						endBattleReward = this.endClanCarrierBattle(global::haxe.lang.Runtime.getField(currentBattle, "carrier", 1287874040, true), result, actions, duration, time);
						shouldApplyLosses = false;
						break;
					}
					
					case "cellId":
					{
						string battleCellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentBattle, "cellId", 75664925, true));
						cellId = battleCellId;
						object cellState = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", battleCellId}));
						if ((cellState) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:82: characters 34-101)");
						object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", battleCellId}));
						if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:83: characters 30-85)");
						// A cell counts as a player attack only when another player's map sits on
						// it and the cell is not a mine. Mine captures never feed the attack
						// winrate.
						if (global::haxe.root.Reflect.hasField(cellState, "playerMapId"))
						{
							isPlayerAttack = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) != "mine";
						}
						else
						{
							isPlayerAttack = false;
						}
						
						// The flags above are computed before endCellBattle runs, because that
						// handler rewrites the open-cell state.
						endBattleReward = this.endCellBattle(time, actions, duration, result, battleCellId);
						shouldApplyLosses = true;
						break;
					}
					
					case "clanMember":
					{
						object clanBattleData = global::haxe.lang.Runtime.getField(currentBattle, "clanMember", 507855568, true);
						deleteCurrentBattle = false;
						// The enemy id is taken from inside the clan-member record and passed
						// separately to the handler.
						endBattleReward = this.endClanMemberBattle(clanBattleData, result, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanBattleData, "enemyId", 1394242627, true)), time, actions, duration);
						shouldApplyLosses = false;
						break;
					}
					
					default:
					{
						// An unrecognised battle record aborts the whole end-of-battle flow
						// without touching storage.
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
				bool losses = false;
				if (shouldApplyLosses)
				{
					// applyLosses returns true when any squad lost units or a hero, which lets a
					// lost but costly battle still count below.
					losses = this.applyLosses(time, result.squads);
				}
				
				if (isPlayerAttack)
				{
					// A defeat with no losses at all is not recorded in the winrate window. Wins
					// are always recorded, and so are defeats that cost something.
					if (result.victory || losses)
					{
						this.updateAttackWinrate(result.victory);
					}
					
				}
				
				// Tournament processing runs for every battle type, whatever the outcome.
				this.context.modules.tournament.processTournamentBattle(time);
				// Only a positive rating changes the player's rating. calculateEndBattleReward
				// starts rating at 0 and only the cell and report handlers raise it on victory, so
				// clan battles never change rating here.
				if (((int) (global::haxe.lang.Runtime.getField_f(endBattleReward, "rating", 998913053, true)) ) > 0)
				{
					this.context.modules.player.changeRating(((int) (global::haxe.lang.Runtime.getField_f(endBattleReward, "rating", 998913053, true)) ));
				}
				
				// Deletion happens after all handlers and reward lookups, because
				// removeCurrentBattleReward inside the handlers still needs the record.
				if (deleteCurrentBattle)
				{
					this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				}
				
				// cellId is null for every non-cell battle, so the handler gets null for report
				// and clan battles.
				this.changeHandler.battleEnd(cellId, result.victory);
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Ends a clan-war attack on another member's base. It builds the reward and a report with
		/// a replay, flags which clan-war squads were used, and queues an endClanMemberBattle
		/// server command carrying all of it. Nothing is granted locally; the reward object is only
		/// returned and sent.
		/// </summary>
		public virtual   object endClanMemberBattle(object clanBattleData, global::rambo.battle.ProcessResult result, string enemyId, double time, global::haxe.root.Array actions, int duration)
		{
			unchecked 
			{
				object endBattleReward = this.calculateEndBattleReward();
				// The report lists the squads stored in the clan battle record, not self.squads,
				// and gets no target map id or revenge option.
				object report = this.createBattleReport("clanWarBattleBase", result, "playerBase", 0, time, false, "", global::haxe.lang.Runtime.getField(clanBattleData, "squads", 1492251769, true));
				// The replay is converted against defs and initial state unserialized from strings
				// kept in the battle record, not against the live context.
				global::haxe.lang.Runtime.setField(report, "replay", 109176615, ((object) (global::rambo.BattleConverter.convertBattleReplayBase(actions, duration, ((global::rambo.battle.Defs) (global::haxe.Unserializer.run(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanBattleData, "defs", 1114002190, true))))), ((global::rambo.battle.InitState) (global::haxe.Unserializer.run(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(clanBattleData, "state", 67859985, true))))))) ));
				string victimName = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"owner", "player", "name"})));
				// The victim name is read from the owner player entry and falls back to the empty
				// string when missing.
				global::haxe.lang.Runtime.setField(report, "victimName", 261226483, ((object) (((victimName != null) ? victimName : "")) ));
				this.setSquadsDeployed(((int) (global::haxe.lang.Runtime.getField_f(clanBattleData, "attackIdx", 1078545749, true)) ), result);
				// The argument order is positional: enemy id, record, reward, victory flag,
				// per-squad damage, damageDealt divided by 100, report and time.
				this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("endClanMemberBattle", new global::haxe.root.Array<object>(new object[]{enemyId, clanBattleData, endBattleReward, result.victory, this.getDamage(result), (result.damageDealt / 100), report, time})));
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Ends a clan-war attack on a carrier. It works like endClanMemberBattle but uses the
		/// clanBase target type and sends the defender's hero losses in place of an enemy id.
		/// </summary>
		public virtual   object endClanCarrierBattle(object carrierBattleData, global::rambo.battle.ProcessResult result, global::haxe.root.Array actions, int duration, double time)
		{
			unchecked 
			{
				object endBattleReward = this.calculateEndBattleReward();
				object report = this.createBattleReport("clanWarBattleCarrier", result, "clanBase", 0, time, false, "", global::haxe.lang.Runtime.getField(carrierBattleData, "squads", 1492251769, true));
				global::haxe.lang.Runtime.setField(report, "replay", 109176615, ((object) (global::rambo.BattleConverter.convertBattleReplayBase(actions, duration, ((global::rambo.battle.Defs) (global::haxe.Unserializer.run(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(carrierBattleData, "defs", 1114002190, true))))), ((global::rambo.battle.InitState) (global::haxe.Unserializer.run(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(carrierBattleData, "state", 67859985, true))))))) ));
				this.setSquadsDeployed(((int) (global::haxe.lang.Runtime.getField_f(carrierBattleData, "attackIdx", 1078545749, true)) ), result);
				this.context.serverCommands.changes.push(global::elravan.core.Change.ExecuteServerCommand("endClanCarrierBattle", new global::haxe.root.Array<object>(new object[]{carrierBattleData, endBattleReward, result.victory, this.getDamage(result), (result.damageDealt / 100), result.defenderHeroLosses, report, time})));
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Converts a drop in carrier HQ hit points, both given in percent, into war points. Every
		/// band of the drop is weighted by the pointsPerPct rate of the carrierWarPoints entry that
		/// applies to it. A result at or above the initial value scores 0.
		/// </summary>
		public virtual   int calcPointsForCarrierDamage(int initialHqHp, int resultingHqHp)
		{
			unchecked 
			{
				if (resultingHqHp >= initialHqHp)
				{
					return 0;
				}
				
				int result = 0;
				// The band edges are all tillHpPct thresholds from defs, plus the two given values
				// when they are not already thresholds, so no value appears twice.
				global::haxe.root.Array<object> keyPoints = new global::haxe.root.Array<object>(new object[]{});
				int _g = 0;
				global::haxe.root.Array<object> _g1 = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "war", "carrierWarPoints"}))) );
				while (_g < _g1.length)
				{
					object point = _g1.__get(_g);
					++_g;
					keyPoints.push(((object) (((int) (global::haxe.lang.Runtime.getField_f(point, "tillHpPct", 63711620, true)) )) ));
				}
				
				if (keyPoints.indexOf(((object) (resultingHqHp) ), null) == -1)
				{
					keyPoints.push(((object) (resultingHqHp) ));
				}
				
				if (keyPoints.indexOf(((object) (initialHqHp) ), null) == -1)
				{
					keyPoints.push(((object) (initialHqHp) ));
				}
				
				// Sorting uses the shared comparator object, created once and cached in its static
				// field.
				keyPoints.sort(global::rambo.modules.BattleModule_calcPointsForCarrierDamage_170__Fun.__hx_current ?? (global::rambo.modules.BattleModule_calcPointsForCarrierDamage_170__Fun.__hx_current = new global::rambo.modules.BattleModule_calcPointsForCarrierDamage_170__Fun()));
				// The slice keeps the points from resultingHqHp through initialHqHp inclusive,
				// which needs the comparator to put resultingHqHp first. With thresholds 50 and 0,
				// initial 100 and result 30, an ascending sort gives 0,30,50,100 and the slice
				// keeps 30,50,100.
				keyPoints = keyPoints.slice(keyPoints.indexOf(((object) (resultingHqHp) ), null), ((object) ((keyPoints.indexOf(((object) (initialHqHp) ), null) + 1)) ));
				// Fewer than two points leaves no band to score, so the method throws. That
				// happens when the slice comes out empty or holds a single point.
				if (keyPoints.length < 2)
				{
					throw global::haxe.lang.HaxeException.wrap("Не может быть меньше 2-х точек для рассчета");
				}
				
				{
					int _g2 = 1;
					int _g3 = keyPoints.length;
					// Each band is priced at the rate for its lower edge. For 30,50,100 the result
					// is getWarPointsPerHpPct(30)*20 + getWarPointsPerHpPct(50)*50.
					while (_g2 < _g3)
					{
						int idx = _g2++;
						result += this.getWarPointsPerHpPct(global::haxe.lang.Runtime.toInt(keyPoints.__get(idx - 1))) * (global::haxe.lang.Runtime.toInt(keyPoints.__get(idx)) - global::haxe.lang.Runtime.toInt(keyPoints.__get(idx - 1)));
					}
					
				}
				
				return result;
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns pointsPerPct from the first carrierWarPoints entry whose tillHpPct is at or
		/// below carrierHpPct. With entries {till 50, 3} and {till 0, 5}, 60 gives 3 and 30 gives
		/// 5.
		/// </summary>
		public virtual   int getWarPointsPerHpPct(int carrierHpPct)
		{
			unchecked 
			{
				object point = null;
				int _g = 0;
				global::haxe.root.Array<object> _g1 = ((global::haxe.root.Array<object>) (this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"clan", "war", "carrierWarPoints"}))) );
				while (_g < _g1.length)
				{
					object p = _g1.__get(_g);
					++_g;
					// point is assigned before the test, so when no entry matches, the last
					// entry's rate is used.
					point = p;
					if (((int) (global::haxe.lang.Runtime.getField_f(p, "tillHpPct", 63711620, true)) ) <= carrierHpPct)
					{
						break;
					}
					
				}
				
				// point stays null only when carrierWarPoints is empty, and that is the only case
				// that throws.
				if ((point) == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Не могу вычислить очки за процент разрушения HQ. Проверьте дефы");
				}
				
				return ((int) (global::haxe.lang.Runtime.getField_f(point, "pointsPerPct", 789815495, true)) );
			}
			#line default
		}
		
		
		/// <summary>
		/// Marks which stored clan-war squads of attack attackIdx took part. Squads deployed in the
		/// battle get deployed=true; squads that were not deployed get unused=true and lose their
		/// heroId. A missing squad set for that attack is skipped silently.
		/// </summary>
		public virtual   void setSquadsDeployed(int attackIdx, global::rambo.battle.ProcessResult result)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				object squads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) ))}));
				if (squads != null)
				{
					global::haxe.root.Array<object> resultSquadIds = new global::haxe.root.Array<object>(new object[]{});
					// The keys of the result's squad map are collected and sorted, so storage
					// writes happen in ascending squad-id order.
					object resultSquadIds_ = ((object) (new global::haxe.ds._IntMap.IntMapKeyIterator(((global::haxe.ds.IntMap) (((object) (result.squads) )) ))) );
					while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(resultSquadIds_, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
					{
						resultSquadIds.push(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(resultSquadIds_, "next", 1224901875, ((global::haxe.root.Array) (null) )))) ));
					}
					
					global::System.Array.Sort(((global::System.Array) (resultSquadIds.__a) ), 0, resultSquadIds.length);
					int _g = 0;
					while (_g < resultSquadIds.length)
					{
						int squadId = global::haxe.lang.Runtime.toInt(resultSquadIds.__get(_g));
						++_g;
						// Squads present in the battle result but not stored for this attack are
						// ignored.
						if (!(global::haxe.root.Reflect.hasField(squads, global::haxe.root.Std.@string(((object) (squadId) )))))
						{
							continue;
						}
						
						if (((global::rambo.battle.SquadResult) (((global::haxe.ds.IntMap) (((object) (result.squads) )) ).@get(squadId)) ).deployed)
						{
							_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) )), global::haxe.root.Std.@string(((object) (squadId) )), "deployed"}), ((object) (true) ));
						}
						else
						{
							// Removing heroId frees the hero assigned to an unused squad; deployed
							// squads keep theirs.
							_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) )), global::haxe.root.Std.@string(((object) (squadId) )), "unused"}), ((object) (true) ));
							_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) )), global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}));
						}
						
					}
					
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Turns the result's integer-keyed damage map into a dynamic object keyed by the decimal
		/// string of each id, as the server commands expect. An empty map gives an empty object.
		/// </summary>
		public virtual   object getDamage(global::rambo.battle.ProcessResult result)
		{
			unchecked 
			{
				object damage = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				object damage_ = ((object) (new global::haxe.ds._IntMap.IntMapKeyIterator(((global::haxe.ds.IntMap) (((object) (result.damage) )) ))) );
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(damage_, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
				{
					int key = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(damage_, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					global::haxe.root.Reflect.setField(damage, global::haxe.root.Std.@string(((object) (key) )), ((object) (global::haxe.lang.Runtime.toInt(((global::haxe.ds.IntMap) (((object) (result.damage) )) ).@get(key))) ));
				}
				
				return damage;
			}
			#line default
		}
		
		
		/// <summary>
		/// Settles a global-map cell battle. It updates the cell's attempt counter and, on victory,
		/// grants the stored reward. It marks a matching revenge report, handles mine capture and
		/// hands the cell to the player. Finally it builds a battle report and queues it to the
		/// defender, or to the player when no other player was involved. It returns the reward,
		/// holding only rating 0 after a defeat.
		/// </summary>
		public virtual   object endCellBattle(double time, global::haxe.root.Array actions, int duration, global::rambo.battle.ProcessResult result, string cellId)
		{
			unchecked 
			{
				// Fixed to true, so canRevenge below requires a victory.
				bool expectedVictory = true;
				global::rambo.modules.BattleModule _gthis = this;
				object cellState = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId}));
				if ((cellState) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:228: characters 26-86)");
				object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
				if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:229: characters 22-70)");
				string playerId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
				if ((playerId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:230: characters 21-60)");
				// playerMapId is set only when another player's map occupies the cell; it decides
				// unlocking, reward type, win rating and who receives the result.
				string playerMapId = ((global::haxe.root.Reflect.hasField(cellState, "playerMapId")) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true))) : (null));
				string def = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "owner"})));
				// The map owner id in storage is the opponent used for result delivery; it is read
				// before the mine branch can overwrite map.owner with the player's own id.
				string opponentId = ((def != null) ? (def) : (null));
				if (playerMapId != null)
				{
					// Queues an unlockMap service for the player's own user id, naming the
					// occupying map, whatever the battle outcome.
					this.context.storage.changes.push(global::elravan.core.Change.CreateService("unlockMap", "user", playerId, new global::haxe.lang.DynamicObject(new int[]{52439447}, new object[]{playerMapId}, new int[]{}, new double[]{})));
				}
				
				string replay = null;
				// A null damage map produces no replay, and a null replay means no battle result
				// is sent at all.
				if (result.damage != null)
				{
					replay = global::rambo.BattleConverter.convertBattleReplay(this.context, actions, duration);
				}
				
				object endBattleReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[]{((double) (0) )})) );
				// A win clears the attempt counter, and a loss increments it, starting from 1 when
				// none is stored. Two failed attacks in a row leave it at 2.
				if (result.victory)
				{
					this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "attackAttemptCounter"}));
				}
				else
				{
					object t = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "attackAttemptCounter"}));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "attackAttemptCounter"}), ((object) ((((t != null) ? global::haxe.lang.Runtime.toInt(t) : 0) + 1)) ));
				}
				
				string playerRevengeReportId = null;
				if (result.victory)
				{
					// Resources, reputation and consumables from calculateEndBattleReward are
					// applied to the player here, after the reward object is built.
					endBattleReward = this.calculateEndBattleReward();
					if (global::haxe.root.Reflect.hasField(endBattleReward, "resources"))
					{
						object earnedResources = global::haxe.lang.Runtime.getField(endBattleReward, "resources", 967890917, true);
						global::rambo.BattleVictoryType victoryType = null;
						// The cell type picks the resource-change reason. Decor cells throw, and
						// any type not listed passes a null victory type to BattleVictory.
						switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)))
						{
							case "clanBase":
							{
								victoryType = global::rambo.BattleVictoryType.ClanBase;
								break;
							}
							
							
							case "decor":
							{
								throw global::haxe.lang.HaxeException.wrap("battle in the decor cell, really?");
							}
							
							
							case "equip":
							{
								victoryType = global::rambo.BattleVictoryType.Equip;
								break;
							}
							
							
							case "mine":
							{
								victoryType = global::rambo.BattleVictoryType.Mine;
								break;
							}
							
							
							case "story":
							{
								victoryType = global::rambo.BattleVictoryType.Story;
								break;
							}
							
							
							case "mission":case "playerBase":case "zone":
							{
								victoryType = global::rambo.BattleVictoryType.Zone;
								break;
							}
							
							
						}
						
						// The first BattleVictory argument says whether the cell held another
						// player's map.
						_gthis.context.modules.player.addResources(earnedResources, global::rambo.ResourceChangeReason.BattleVictory(playerMapId != null, victoryType));
					}
					
					if (global::haxe.root.Reflect.hasField(endBattleReward, "reputation"))
					{
						_gthis.context.modules.player.addReputation(global::haxe.lang.Runtime.getField(endBattleReward, "reputation", 1779036217, true));
					}
					
					if (global::haxe.root.Reflect.hasField(endBattleReward, "consumables"))
					{
						object consumable = global::haxe.lang.Runtime.getField(endBattleReward, "consumables", 1021241968, true);
						// Consumables from the reward go to the hero-boost stock under the given
						// id and count.
						_gthis.context.modules.heroes.addHeroBoostConsumables(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(consumable, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(consumable, "count", 1248019663, true)) ));
					}
					
					// The rating written here is what endBattle later applies; getWinRating must
					// read the cell state before it is rewritten below.
					global::haxe.lang.Runtime.setField_f(endBattleReward, "rating", 998913053, ((double) (this.getWinRating(cellId)) ));
					// Every cell victory adds 1 to the NPC rating, even when the defender was a
					// player.
					this.context.modules.player.addNpcRating(1);
					object battleReports = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "battleReports"}));
					if ((battleReports) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:278: characters 26-72)");
					int _g1 = 0;
					// Scans every saved battle report for one that targets this cell and map and
					// has no successful revenge yet. Each match is flagged successfullRevenge, and
					// the last matching id is sent back with the result.
					global::haxe.root.Array<object> _g = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(battleReports);
					while (_g1 < _g.length)
					{
						string reportId = global::haxe.lang.Runtime.toString(_g.__get(_g1));
						++_g1;
						object report1 = global::haxe.root.Reflect.field(battleReports, reportId);
						string mapId = null;
						// An NPC map id takes precedence over a player map id. A cell with neither
						// throws, but only when at least one saved report exists, because the
						// check runs inside the loop.
						if (global::haxe.root.Reflect.hasField(cellState, "npcMapId"))
						{
							mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellState, "npcMapId", 1890799606, true));
						}
						else
						{
							if (global::haxe.root.Reflect.hasField(cellState, "playerMapId"))
							{
								mapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
							}
							else
							{
								throw global::haxe.lang.HaxeException.wrap("Field \"playerMapId\" is missing");
							}
							
						}
						
						if ((global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report1, "targetCellId", 1090963534, true)) == cellId) && (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(report1, "targetMapId", 326631558, true)) == mapId))
						{
							if ((!(global::haxe.root.Reflect.hasField(report1, "successfullRevenge"))) || (!(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(report1, "successfullRevenge", 808238840, true)))))
							{
								playerRevengeReportId = reportId;
								this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", reportId, "successfullRevenge"}), ((object) (true) ));
							}
							
						}
						
					}
					
					// Capturing a mine transfers map ownership to the player and upgrades the
					// mine. It then stores which map items changed level, for display under
					// map.mineUpgrades for this cell.
					if (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) == "mine")
					{
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"map", "owner"}), ((object) (playerId) ));
						object mapData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
						if ((mapData) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:294: characters 48-85)");
						// The snapshot taken before upgradeMine is compared with items read again
						// afterwards. New ids go to newUpgrades and ids whose level changed go to
						// currUpgrades, both with their new level.
						object previousMapData = global::elravan.core.CopyObject.copyObjectDynamic(mapData);
						int earnedReputation = this.context.modules.map.upgradeMine(time);
						mapData = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
						if ((mapData) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:296: characters 35-72)");
						object newUpgrades = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						object currUpgrades = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						int _g2 = 0;
						global::haxe.root.Array<object> _g3 = global::haxe.root.Reflect.fields(mapData);
						while (_g2 < _g3.length)
						{
							string id = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
							++_g2;
							if (!(global::haxe.root.Reflect.hasField(previousMapData, id)))
							{
								global::haxe.root.Reflect.setField(newUpgrades, id, ((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(mapData, id), "level", 1919096196, true)) )) ));
							}
							else
							{
								if (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(previousMapData, id), "level", 1919096196, true)) ) != ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(mapData, id), "level", 1919096196, true)) ))
								{
									global::haxe.root.Reflect.setField(currUpgrades, id, ((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(mapData, id), "level", 1919096196, true)) )) ));
								}
								
							}
							
						}
						
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"map", "mineUpgrades", cellId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{493830808, 1700196224}, new object[]{currUpgrades, newUpgrades}, new int[]{}, new double[]{})) ));
						this.context.modules.globalMap.captureMine(time, cellId, earnedReputation);
						if (playerMapId != null)
						{
							// Other players are told about the capture only when the mine held a
							// player map.
							this.sendCaptureMine(playerMapId);
						}
						
					}
					
					// Ownership is written after the revenge scan and the win rating, since both
					// read npcMapId, playerMapId or takeoverTime from the state as it was before
					// capture.
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "takeoverTime"}), ((object) (time) ));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "playerId"}), ((object) (playerId) ));
					this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "npcMapId"}));
					this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "flagId"}));
					// Clears this cell's stored reward through the current-battle record, which
					// endBattle deletes only after this method returns.
					this.context.modules.battle.removeCurrentBattleReward();
					// takenCount counts captures of the cell, starting from 0 when absent.
					int takenCount = ((global::haxe.root.Reflect.hasField(cellState, "takenCount")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cellState, "takenCount", 941034760, true))) : (0));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "takenCount"}), ((object) ((takenCount + 1)) ));
					// isCaptured is true only when the cell held a player map; both events and the
					// change handler are raised on every victory.
					bool isCaptured = playerMapId != null;
					this.context.commandEvents.events.push(global::rambo.Event.CaptureCell(result, cellId, isCaptured));
					global::rambo.CommandEvents commandEvents = this.context.commandEvents;
					int cellLevel = ((global::haxe.root.Reflect.hasField(cellState, "level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cellState, "level", 1919096196, true))) : (0));
					commandEvents.events.push(global::rambo.Event.BattleEnd(result, isCaptured, cellLevel));
					this.changeHandler.cellCaptured(cellId);
				}
				
				// The report is addressed to the opponent only when a replay exists, the map has
				// an owner and the cell holds a player map.
				bool isPlayerAttack = (result.damage != null) && (opponentId != null) && (global::haxe.root.Reflect.hasField(cellState, "playerMapId"));
				string targetMapId = null;
				if (isPlayerAttack)
				{
					if (global::haxe.root.Reflect.hasField(cellState, "playerMapId"))
					{
						targetMapId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true));
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"playerMapId\" is missing");
					}
					
				}
				else
				{
					// Non-player battles use the literal map id "-1".
					targetMapId = "-1";
				}
				
				// A zone cell occupied by a player is reported as a playerBase target; every other
				// type keeps its defs type.
				string targetType = (((isPlayerAttack) && (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) == "zone")) ? ("playerBase") : (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true))));
				// Revenge is offered only for a won attack on a player base.
				bool canRevenge = (isPlayerAttack) && ((targetType == "playerBase") && (result.victory == expectedVictory));
				object playerSquads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
				if ((playerSquads) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:349: characters 21-60)");
				// Cell level defaults to 0 when the state has none.
				int level = ((global::haxe.root.Reflect.hasField(cellState, "level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cellState, "level", 1919096196, true))) : (0));
				object report = this.createBattleReport((isPlayerAttack) ? "player" : "npc", result, targetType, level, time, canRevenge, targetMapId, playerSquads);
				global::haxe.lang.Runtime.setField(report, "replay", 109176615, ((object) (replay) ));
				if (replay != null)
				{
					// The recipient gets the inverse of the attacker's outcome. selfBattleReport
					// carries the revenge report id when one was marked, otherwise an empty
					// object.
					this.sendBattleResult(((isPlayerAttack) ? (opponentId) : (playerId)), targetMapId, time, result.damage, !(result.victory), report, ((playerRevengeReportId != null) ? (new global::haxe.lang.DynamicObject(new int[]{868125447}, new object[]{playerRevengeReportId}, new int[]{}, new double[]{})) : (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}))));
				}
				
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Settles a revenge battle for a saved report. A win grants the stored reward as Revenge
		/// resources with win rating 1. The player's map is always unlocked, and a result with
		/// replay goes to the map owner when there is damage data. The saved report's canRevenge is
		/// cleared and its successfullRevenge set to the outcome, so a report supports one revenge
		/// attempt.
		/// </summary>
		public virtual   object endBattleReportBattle(double time, global::haxe.root.Array actions, int duration, global::rambo.battle.ProcessResult result, int battleReportId)
		{
			unchecked 
			{
				object battleReport = this.context.modules.battleReports.getBattleReport(battleReportId);
				object endBattleReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[]{((double) (0) )})) );
				if (result.victory)
				{
					// Only resources are granted here; reputation and consumables in the reward
					// object are returned but not applied.
					endBattleReward = this.calculateEndBattleReward();
					if (global::haxe.root.Reflect.hasField(endBattleReward, "resources"))
					{
						this.context.modules.player.addResources(global::haxe.lang.Runtime.getField(endBattleReward, "resources", 967890917, true), global::rambo.ResourceChangeReason.BattleVictory(true, global::rambo.BattleVictoryType.Revenge));
					}
					
					global::haxe.lang.Runtime.setField_f(endBattleReward, "rating", 998913053, ((double) (this.getWinRating(null)) ));
					// Deletes the reward stored on the saved report while currentBattle still
					// points at it.
					this.context.modules.battle.removeCurrentBattleReward();
				}
				
				string mapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "id"})));
				if ((mapId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:377: characters 35-69)");
				{
					global::elravan.core.DataStorage _this = this.context.storage;
					string userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
					if ((userId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:381: characters 55-94)");
					// The unlockMap service names the map stored at map.id and is queued for the
					// player whatever the outcome.
					_this.changes.push(global::elravan.core.Change.CreateService("unlockMap", "user", userId, new global::haxe.lang.DynamicObject(new int[]{52439447}, new object[]{mapId}, new int[]{}, new double[]{})));
				}
				if ((result.damage != null) && (global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "owner"}))) != null))
				{
					object playerSquads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
					if ((playerSquads) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:384: characters 16-55)");
					// Target type and level come from the saved report, and the aggressor's map id
					// is reused as the target map id of the new report.
					object report = this.createBattleReport("player", result, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "targetType", 658083499, true)), ((int) (global::haxe.lang.Runtime.getField_f(battleReport, "targetLevel", 45804659, true)) ), time, false, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true)), playerSquads);
					global::haxe.lang.Runtime.setField(report, "replay", 109176615, ((object) (global::rambo.BattleConverter.convertBattleReplay(this.context, actions, duration)) ));
					string battleFieldOwner = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "owner"})));
					if ((battleFieldOwner) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:387: characters 29-66)");
					// The map owner receives the inverse outcome plus a self report carrying the
					// original battle report id.
					this.sendBattleResult(battleFieldOwner, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReport, "aggressorMapId", 796387232, true)), time, result.damage, !(result.victory), report, ((object) (new global::haxe.lang.DynamicObject(new int[]{868125447}, new object[]{battleReportId}, new int[]{}, new double[]{})) ));
				}
				
				// currentBattle is deleted here; endBattle's own deletion afterwards finds it
				// already gone.
				this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((object) (battleReportId) )), "canRevenge"}), ((object) (false) ));
				object t = ((object) (result.victory) );
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((object) (battleReportId) )), "successfullRevenge"}), t);
				// The event uses the aggressor level stored on the saved report as the battle
				// level.
				this.context.commandEvents.events.push(global::rambo.Event.BattleEnd(result, true, ((int) (global::haxe.lang.Runtime.getField_f(battleReport, "aggressorLevel", 515560333, true)) )));
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Keeps a sliding window of recent attack outcomes (1 for a win, 0 for a loss) and stores
		/// the player's matchmaking cohort. The cohort is the first configured bracket whose
		/// maxWinrate is at or above the window's average.
		/// </summary>
		public virtual   void updateAttackWinrate(bool victory)
		{
			unchecked 
			{
				global::haxe.root.Array<object> attackResults = null;
				if (((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "attackResults"}))) ) != null)
				{
					global::haxe.root.Array<object> arrCopy = ((global::haxe.root.Array<object>) (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "attackResults"}))) );
					if ((arrCopy) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:404: characters 25-71)");
					// The stored array passes through copyObjectDynamic before pushing, and the
					// whole array is written back with _set at the end.
					attackResults = ((global::haxe.root.Array<object>) (global::elravan.core.CopyObject.copyObjectDynamic(arrCopy)) );
				}
				else
				{
					attackResults = new global::haxe.root.Array<object>(new object[]{});
				}
				
				attackResults.push(((object) (((victory) ? (1) : (0))) ));
				object cohortsConfig = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"matchmakingCohorts"}));
				int attackWindow = ((int) (global::haxe.lang.Runtime.getField_f(cohortsConfig, "attackCounter", 1607033876, true)) );
				// Oldest outcomes are dropped from the front until the window fits attackCounter.
				// With a window of 5, history 1,0,1,1,0 plus a win becomes 0,1,1,0,1.
				while (attackResults.length > attackWindow)
				{
					attackResults.shift();
				}
				
				double winSum = ((double) (0) );
				int iteratee = 0;
				int resultsCount = attackResults.length;
				while (iteratee < resultsCount)
				{
					winSum += global::haxe.lang.Runtime.toInt(attackResults.__get(iteratee++));
				}
				
				// The winrate is the mean of the window; for 0,1,1,0,1 it is 0.6.
				double curWinrate = ((double) (winSum / attackResults.length) );
				int attackCohort = 0;
				int cohortIdx = 0;
				int _g1 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(cohortsConfig, "attackCohorts", 1681627318, true)) ).length;
				// The loop stops at the first cohort with curWinrate at or below its maxWinrate.
				// If none qualifies, the last index is kept, and an empty cohort list leaves
				// cohort 0.
				while (cohortIdx < _g1)
				{
					int cohortIdx1 = cohortIdx++;
					attackCohort = cohortIdx1;
					if (curWinrate <= global::haxe.lang.Runtime.getField_f(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(cohortsConfig, "attackCohorts", 1681627318, true)) ).__get(cohortIdx1), "maxWinrate", 1540338360, true))
					{
						break;
					}
					
				}
				
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "attackCohort"}), ((object) (attackCohort) ));
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "attackResults"}), ((object) (attackResults) ));
			}
			#line default
		}
		
		
		/// <summary>
		/// Converts the integer-keyed damage map into a string-keyed object and delegates to
		/// sendBattleResultNow.
		/// </summary>
		public virtual   void sendBattleResult(string playerId, string mapId, double time, global::haxe.ds.IntMap damage, bool resultForOpponent, object battleReport, object selfBattleReport)
		{
			unchecked 
			{
				object damage_ = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				object damage__ = ((object) (new global::haxe.ds._IntMap.IntMapKeyIterator(damage)) );
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(damage__, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
				{
					int key = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(damage__, "next", 1224901875, ((global::haxe.root.Array) (null) )));
					global::haxe.root.Reflect.setField(damage_, global::haxe.root.Std.@string(((object) (key) )), ((object) (global::haxe.lang.Runtime.toInt(damage.@get(key))) ));
				}
				
				this.sendBattleResultNow(playerId, mapId, time, damage_, resultForOpponent, battleReport, selfBattleReport);
			}
			#line default
		}
		
		
		/// <summary>
		/// Queues a battleResult service for playerId, carrying the damage, target map, inverted
		/// outcome, both reports and the time.
		/// </summary>
		public virtual   void sendBattleResultNow(string playerId, string mapId, double time, object damage, bool resultForOpponent, object battleReport, object selfBattleReport)
		{
			unchecked 
			{
				this.context.storage.changes.push(global::elravan.core.Change.CreateService("battleResult", "user", playerId, new global::haxe.lang.DynamicObject(new int[]{1062403, 52439447, 142895325, 1893018040, 2064199692}, new object[]{damage, mapId, resultForOpponent, selfBattleReport, battleReport}, new int[]{1291635725}, new double[]{((double) (time) )})));
			}
			#line default
		}
		
		
		/// <summary>
		/// Builds the report object shared by every battle type. It holds attacker identity, level,
		/// rating, name and primary map, plus one entry per squad in the result with its losses and
		/// hero. The player's clan id is added when one is stored.
		/// </summary>
		public virtual   object createBattleReport(string reportType, global::rambo.battle.ProcessResult result, string targetType, int targetLevel, double time, bool canRevenge, string targetMapId, object squads)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				string playerId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
				if ((playerId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:445: characters 21-60)");
				global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
				object playerExp = playerModule.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
				int playerLevel = playerModule.getLevel(((playerExp != null) ? global::haxe.lang.Runtime.toInt(playerExp) : 0));
				object p = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "rating"}));
				int playerRating = 0;
				if ((p) != null)
				{
					playerRating = global::haxe.lang.Runtime.toInt(p);
				}
				else
				{
					// A missing rating aborts report creation, unlike the name, which falls back
					// to the empty string.
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:447: characters 21-67)");
				}
				
				string playerName = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "name"})));
				string playerNameForReport = ((playerName != null) ? (playerName) : (""));
				string playerMapId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "primaryMap"})));
				if ((playerMapId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:449: characters 29-72)");
				global::haxe.root.Array<object> squadsReport = new global::haxe.root.Array<object>(new object[]{});
				global::haxe.root.Array<object> squadIds = new global::haxe.root.Array<object>(new object[]{});
				object squadIds_ = ((object) (new global::haxe.ds._IntMap.IntMapKeyIterator(((global::haxe.ds.IntMap) (((object) (result.squads) )) ))) );
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(squadIds_, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
				{
					squadIds.push(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(squadIds_, "next", 1224901875, ((global::haxe.root.Array) (null) )))) ));
				}
				
				// Squads are listed in ascending id order so the report order does not depend on
				// map iteration.
				global::System.Array.Sort(((global::System.Array) (squadIds.__a) ), 0, squadIds.length);
				int _g = 0;
				while (_g < squadIds.length)
				{
					int squadId = global::haxe.lang.Runtime.toInt(squadIds.__get(_g));
					++_g;
					global::rambo.battle.SquadLosses squadLosses = ((global::rambo.battle.SquadResult) (((global::haxe.ds.IntMap) (((object) (result.squads) )) ).@get(squadId)) ).losses;
					// squads is the caller's squad set (self.squads, or the clan record's squads);
					// every squad in the result must exist there and have units, otherwise this
					// throws.
					object squad = global::haxe.root.Reflect.field(squads, global::haxe.root.Std.@string(((object) (squadId) )));
					object squadUnits = null;
					if (global::haxe.root.Reflect.hasField(squad, "units"))
					{
						squadUnits = global::haxe.lang.Runtime.getField(squad, "units", 652700015, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"units\" is missing");
					}
					
					// Each entry carries the unit defId, the squad id, the units lost and the
					// squad's unit count as read from squads at report time.
					object squadReport = ((object) (new global::haxe.lang.DynamicObject(new int[]{1888449323, 2059653429}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadUnits, "defId", 1461859584, true)), squadId}, new int[]{217403006, 1022632885}, new double[]{((double) (squadLosses.units) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(squadUnits, "count", 1248019663, true)) )) )})) );
					if (global::haxe.root.Reflect.hasField(squad, "heroId"))
					{
						// Hero details are read from self.heroes even when squads came from a clan
						// record.
						object squadHero = _gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true))) ))}));
						if ((squadHero) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:468: characters 27-74)");
						object heroReport = ((object) (new global::haxe.lang.DynamicObject(new int[]{1461859584}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadHero, "defId", 1461859584, true))}, new int[]{245947224, 1919096196}, new double[]{((double) (((int) (global::haxe.lang.Runtime.getField_f(squadHero, "fusionCounter", 245947224, true)) )) ), ((double) (((int) (global::haxe.lang.Runtime.getField_f(squadHero, "level", 1919096196, true)) )) )})) );
						if ((squadLosses.hero) != null)
						{
							// A lost hero gets a dead field holding the x and y coordinates taken
							// from the loss data.
							global::haxe.lang.Runtime.setField(heroReport, "dead", 1114001060, ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{((double) (squadLosses.hero.x) ), ((double) (squadLosses.hero.y) )})) ));
						}
						
						global::haxe.lang.Runtime.setField(squadReport, "hero", 1158363130, heroReport);
					}
					
					squadsReport.push(squadReport);
				}
				
				object report = ((object) (new global::haxe.lang.DynamicObject(new int[]{326631558, 658083499, 785057890, 796387232, 944645571, 1178368890, 1292432058, 1492251769, 1716301316, 1839296050}, new object[]{targetMapId, targetType, playerNameForReport, playerMapId, result.victory, canRevenge, reportType, squadsReport, false, playerId}, new int[]{45804659, 515560333, 1291635725, 1543028212}, new double[]{((double) (targetLevel) ), ((double) (playerLevel) ), ((double) (time) ), ((double) (playerRating) )})) );
				string aggressorClanId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanId"})));
				if (aggressorClanId != null)
				{
					global::haxe.lang.Runtime.setField(report, "aggressorClanId", 628839208, ((object) (aggressorClanId) ));
				}
				
				return report;
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the rating gained for a victory. A null cellId (revenge) gives 1, an untaken
		/// story cell 5, a mine holding a player map 1, any other player-occupied cell 2, and
		/// anything else 1.
		/// </summary>
		public virtual   int getWinRating(string cellId)
		{
			unchecked 
			{
				if ((cellId) == null)
				{
					return 1;
				}
				
				object cellState = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId}));
				if ((cellState) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:514: characters 26-86)");
				object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
				if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:515: characters 22-70)");
				string playerMapId = ((global::haxe.root.Reflect.hasField(cellState, "playerMapId")) ? (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cellState, "playerMapId", 167693942, true))) : (null));
				// The story bonus applies only while the cell has no takeoverTime, so just the
				// first capture earns 5.
				if ((global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) == "story") && (!(global::haxe.root.Reflect.hasField(cellState, "takeoverTime"))))
				{
					return 5;
				}
				
				if ((playerMapId != null) && (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true)) == "mine"))
				{
					return 1;
				}
				
				if (playerMapId != null)
				{
					return 2;
				}
				
				return 1;
			}
			#line default
		}
		
		
		/// <summary>
		/// Turns the reward stored for the current battle into the granted reward. Rating starts at
		/// 0, resources get the best hero bonus, reputation is passed through copyObjectDynamic,
		/// and a reward pack is rolled once. Chests and hero parts from the pack are added to the
		/// player immediately, while resources, reputation and consumables are only placed in the
		/// returned object.
		/// </summary>
		public virtual   object calculateEndBattleReward()
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				object endBattleReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{998913053}, new double[]{((double) (0) )})) );
				object battleReward = this.getCurrentBattleReward();
				if (global::haxe.root.Reflect.hasField(battleReward, "resources"))
				{
					global::haxe.lang.Runtime.setField(endBattleReward, "resources", 967890917, _gthis.calculateRewardResourceWithBonus(global::haxe.lang.Runtime.getField(battleReward, "resources", 967890917, true)));
				}
				
				if (global::haxe.root.Reflect.hasField(battleReward, "reputation"))
				{
					global::haxe.lang.Runtime.setField(endBattleReward, "reputation", 1779036217, global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(battleReward, "reputation", 1779036217, true)));
				}
				
				if (global::haxe.root.Reflect.hasField(battleReward, "rewardPack"))
				{
					object rewardPack = _gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{"rewardPacks", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(battleReward, "rewardPack", 275317224, true))}));
					if ((rewardPack) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:545: characters 26-70)");
					global::rambo.modules.RandomModule random = _gthis.context.modules.random;
					object rewards = global::haxe.lang.Runtime.getField(rewardPack, "rewards", 733865508, true);
					// weightedRandom picks one pack entry using the cached weight function; an
					// entry without a reward field yields nothing.
					object randomReward = random.weightedRandom(rewards, global::rambo.modules.BattleModule_calculateEndBattleReward_547__Fun.__hx_current ?? (global::rambo.modules.BattleModule_calculateEndBattleReward_547__Fun.__hx_current = new global::rambo.modules.BattleModule_calculateEndBattleReward_547__Fun()));
					if (global::haxe.root.Reflect.hasField(randomReward, "reward"))
					{
						object reward = global::haxe.lang.Runtime.getField(randomReward, "reward", 186260335, true);
						// The reward kind is the first field name of the picked entry; any kind
						// other than chest, consumables or heroPart throws.
						switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)))
						{
							case "chest":
							{
								object chest = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(reward, "chest", 1169598145, true));
								global::haxe.lang.Runtime.setField(endBattleReward, "chest", 1169598145, chest);
								_gthis.context.modules.chests.addChests(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(chest, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(chest, "count", 1248019663, true)) ), global::rambo.ChestAddReason.BattleEnd);
								break;
							}
							
							
							case "consumables":
							{
								object consumable = global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true);
								// Pack consumables are kept only when random() exceeds the entry's
								// random value truncated to an integer.
								if (_gthis.context.modules.random.random() > ((int) (global::haxe.lang.Runtime.getField_f(consumable, "random", 932127235, true)) ))
								{
									object consumableResult = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(consumable, "id", 23515, true))}, new int[]{1248019663}, new double[]{((double) (((int) (global::haxe.lang.Runtime.getField_f(consumable, "count", 1248019663, true)) )) )})) );
									global::haxe.lang.Runtime.setField(endBattleReward, "consumables", 1021241968, consumableResult);
								}
								
								break;
							}
							
							
							case "heroPart":
							{
								object heroPart = global::haxe.lang.Runtime.getField(reward, "heroPart", 1472908557, true);
								global::rambo.modules.HeroesModule heroes = _gthis.context.modules.heroes;
								int min = ((int) (global::haxe.lang.Runtime.getField_f(heroPart, "min", 5443986, true)) );
								int max = ((int) (global::haxe.lang.Runtime.getField_f(heroPart, "max", 5442212, true)) );
								// The hero-part amount is min + int(random() * (max - min + 1));
								// with min 2, max 5 and a roll of 0.6 that is 2 + int(2.4) = 4.
								object result = heroes.addHeroParts(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPart, "defId", 1461859584, true)), min + ((int) ((heroes.context.modules.random.random()) * ((max - min) + 1)) ));
								global::haxe.lang.Runtime.setField(endBattleReward, "heroPart", 1472908557, _gthis.context.modules.heroes.convertAddHeroPartsResult(((object) (((int) (global::haxe.lang.Runtime.getField_f(result, "heroId", 138734197, true)) )) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(heroPart, "defId", 1461859584, true)), false, result));
								break;
							}
							
							
							default:
							{
								throw global::haxe.lang.HaxeException.wrap("invalid choice");
							}
							
						}
						
					}
					
				}
				
				// A consumables entry directly on the stored reward is rolled separately. With
				// threshold 70, a roll of 0.8 gives 80 > 70 and grants it. When granted, it
				// replaces any consumables chosen from the pack above.
				if (global::haxe.root.Reflect.hasField(battleReward, "consumables"))
				{
					object consumable = global::haxe.lang.Runtime.getField(battleReward, "consumables", 1021241968, true);
					if ((_gthis.context.modules.random.random() * 100) > ((int) (global::haxe.lang.Runtime.getField_f(consumable, "random", 932127235, true)) ))
					{
						object consumableResult = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(consumable, "id", 23515, true))}, new int[]{1248019663}, new double[]{((double) (((int) (global::haxe.lang.Runtime.getField_f(consumable, "count", 1248019663, true)) )) )})) );
						global::haxe.lang.Runtime.setField(endBattleReward, "consumables", 1021241968, consumableResult);
					}
					
				}
				
				return endBattleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Multiplies the resources by 1 plus the single largest rewardIncrease bonus among heroes
		/// in the player's squads. Dead heroes, those with a deathEndTime, are skipped, and bonuses
		/// do not stack.
		/// </summary>
		public virtual   object calculateRewardResourceWithBonus(object initialRes)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				double bonus = ((double) (0) );
				object squads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
				if ((squads) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:577: characters 21-60)");
				object heroes = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes"}));
				if ((heroes) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:578: characters 25-64)");
				int _g = 0;
				global::haxe.root.Array<object> _g1 = global::haxe.root.Reflect.fields(squads);
				while (_g < _g1.length)
				{
					string key = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					++_g;
					object squad = global::haxe.root.Reflect.field(squads, key);
					if (global::haxe.root.Reflect.hasField(squad, "heroId"))
					{
						object squadHero = global::haxe.root.Reflect.field(heroes, global::haxe.root.Std.@string(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true))) )));
						if (global::haxe.root.Reflect.hasField(squadHero, "deathEndTime"))
						{
							continue;
						}
						
						string skillId = global::haxe.lang.Runtime.toString(_gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroes", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(squadHero, "defId", 1461859584, true)), "skillId"})));
						if ((skillId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:584: characters 30-81)");
						int effectIdx = 0;
						global::haxe.root.Array<object> heroSkillEffects = ((global::haxe.root.Array<object>) (_gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{"heroSkills", skillId, "effects"}))) );
						if ((heroSkillEffects) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:585: characters 31-83)");
						while (effectIdx < heroSkillEffects.length)
						{
							object effect = heroSkillEffects.__get(effectIdx);
							++effectIdx;
							// Only the first field name of each skill effect is checked, so an
							// effect object must hold just its one kind.
							if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(effect).__get(0)) == "rewardIncrease")
							{
								object skillEffect = global::haxe.lang.Runtime.getField(effect, "rewardIncrease", 1266981457, true);
								int skillLevel = ((int) (global::haxe.lang.Runtime.getField_f(squadHero, "fusionCounter", 245947224, true)) );
								global::haxe.root.Array<object> multipliers = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(skillEffect, "multiplier", 18409345, true)) );
								// The multiplier index is the hero's fusionCounter, clamped to the
								// last entry. With multipliers 0.1,0.2,0.3 and fusionCounter 5 the
								// bonus is 0.3, giving a factor of 1.3.
								double skillBonus = ((skillLevel >= multipliers.length) ? (global::haxe.lang.Runtime.toDouble(multipliers.__get(multipliers.length - 1))) : (global::haxe.lang.Runtime.toDouble(multipliers.__get(skillLevel))));
								if ((skillBonus) > bonus)
								{
									bonus = skillBonus;
								}
								
							}
							
						}
						
					}
					
				}
				
				return global::rambo.ResourceTools.mul(initialRes, (1 + bonus));
			}
			#line default
		}
		
		
		/// <summary>
		/// Applies the battle's unit and hero losses to self.squads in ascending squad-id order and
		/// reports whether anything was lost.
		/// </summary>
		public virtual   bool applyLosses(double time, global::haxe.ds.IntMap squads)
		{
			unchecked 
			{
				bool losses = false;
				int _g = 0;
				global::haxe.root.Array<object> resultSquadIds = new global::haxe.root.Array<object>(new object[]{});
				object resultSquadIds_ = ((object) (new global::haxe.ds._IntMap.IntMapKeyIterator(squads)) );
				while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(resultSquadIds_, "hasNext", 407283053, ((global::haxe.root.Array) (null) ))))
				{
					resultSquadIds.push(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.callField(resultSquadIds_, "next", 1224901875, ((global::haxe.root.Array) (null) )))) ));
				}
				
				global::System.Array.Sort(((global::System.Array) (resultSquadIds.__a) ), 0, resultSquadIds.length);
				while (_g < resultSquadIds.length)
				{
					int squadId = global::haxe.lang.Runtime.toInt(resultSquadIds.__get(_g));
					++_g;
					global::rambo.battle.SquadLosses squadLosses = ((global::rambo.battle.SquadResult) (squads.@get(squadId)) ).losses;
					// A lost hero is marked dead through applySquadHeroLoss even when the squad
					// lost no units.
					if ((squadLosses.hero) != null)
					{
						losses = true;
						this.applySquadHeroLoss(time, squadId);
					}
					
					if ((squadLosses.units) == 0)
					{
						continue;
					}
					else
					{
						losses = true;
						// A squad that lost units must have a stored unit count, otherwise the
						// method throws partway through, after earlier squads have already been
						// updated.
						object count = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "units", "count"}));
						int cur_count = 0;
						if ((count) != null)
						{
							cur_count = global::haxe.lang.Runtime.toInt(count);
						}
						else
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:612: characters 29-89)");
						}
						
						int losses_count = cur_count - squadLosses.units;
						// Counts never go below zero: 10 units with 12 losses leaves 0.
						if ((losses_count) < 0)
						{
							losses_count = 0;
						}
						
						this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "units", "count"}), ((object) (losses_count) ));
					}
					
				}
				
				return losses;
			}
			#line default
		}
		
		
		/// <summary>
		/// Marks the hero assigned to the squad as dead at time; throws when the squad has no
		/// heroId.
		/// </summary>
		public virtual   void applySquadHeroLoss(double time, int squadId)
		{
			unchecked 
			{
				object hero_ = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads", global::haxe.root.Std.@string(((object) (squadId) )), "heroId"}));
				int heroId = 0;
				if ((hero_) != null)
				{
					heroId = global::haxe.lang.Runtime.toInt(hero_);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:622: characters 21-76)");
				}
				
				this.context.modules.heroes.markHeroDead(time, heroId);
			}
			#line default
		}
		
		
		/// <summary>
		/// Queues a captureMine service for the player, carrying exp, the captured player's map id,
		/// name and rating. A missing rating throws, and a missing name is sent as the empty
		/// string.
		/// </summary>
		public virtual   void sendCaptureMine(string curMapId)
		{
			unchecked 
			{
				string playerId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
				if ((playerId) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:627: characters 21-60)");
				global::elravan.core.DataStorage _this = this.context.storage;
				string playerName = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "name"})));
				object p = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "rating"}));
				int playerRating = 0;
				if ((p) != null)
				{
					playerRating = global::haxe.lang.Runtime.toInt(p);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:631: characters 20-66)");
				}
				
				object playerExp = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
				object data = ((object) (new global::haxe.lang.DynamicObject(new int[]{5049501, 52439447, 1224700491}, new object[]{playerExp, curMapId, ((playerName != null) ? (playerName) : (""))}, new int[]{998913053}, new double[]{((double) (playerRating) )})) );
				{
					_this.changes.push(global::elravan.core.Change.CreateService("captureMine", "user", playerId, data));
				}
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns reward scaled by a factor of 1 + (2*spread*r - spread) for one random() roll r.
		/// If r lies in [0,1), the change stays within plus or minus spread; with spread 0.1 and r
		/// 0.75 a reward of 100 becomes 105.
		/// </summary>
		public virtual   object randomSpreadReward(object reward, double spread)
		{
			unchecked 
			{
				return global::rambo.ResourceTools.add(reward, global::rambo.ResourceTools.mul(reward, ((2 * spread) * this.context.modules.random.random()) - spread));
			}
			#line default
		}
		
		
		/// <summary>
		/// Picks the table row for level and returns its resources with the table's randomSpread
		/// applied; a row without resources throws.
		/// </summary>
		public virtual   object getRewardResourcesFromTable(object table, int level)
		{
			unchecked 
			{
				object captureReward = this.getCaptureRewardLevel(table, level);
				object resources = null;
				if (global::haxe.root.Reflect.hasField(captureReward, "resources"))
				{
					resources = global::haxe.lang.Runtime.getField(captureReward, "resources", 967890917, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"resources\" is missing");
				}
				
				return this.randomSpreadReward(resources, global::haxe.lang.Runtime.getField_f(table, "randomSpread", 461126870, true));
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the reputation of the table row for level, passed through copyObjectDynamic; a
		/// row without reputation throws.
		/// </summary>
		public virtual   object getRewardReputationFromTable(object table, int level)
		{
			unchecked 
			{
				object captureReward = this.getCaptureRewardLevel(table, level);
				object reputation = null;
				if (global::haxe.root.Reflect.hasField(captureReward, "reputation"))
				{
					reputation = global::haxe.lang.Runtime.getField(captureReward, "reputation", 1779036217, true);
				}
				else
				{
					throw global::haxe.lang.HaxeException.wrap("Field \"reputation\" is missing");
				}
				
				return global::elravan.core.CopyObject.copyObjectDynamic(reputation);
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the row for level from the table's levels, clamped to the last row; level 7 with
		/// five rows gives row 4.
		/// </summary>
		public virtual   object getCaptureRewardLevel(object table, int level)
		{
			unchecked 
			{
				global::haxe.root.Array<object> levels = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(table, "levels", 609205871, true)) );
				return levels.__get(((levels.length) <= level) ? (((levels.length) - 1)) : (level));
			}
			#line default
		}
		
		
		/// <summary>
		/// Tries to add a consumables bonus from the reward pack of the table row for rewardLevel
		/// to battleReward. It first checks that at least one pack entry gets a non-zero weight
		/// from canUseAsBonus, then rolls among them. It returns whether consumables were set.
		/// </summary>
		public virtual   bool trySetConsumablesRewardFromTable(object table, int rewardLevel, object battleReward)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				object consumable = null;
				object captureReward = this.getCaptureRewardLevel(table, rewardLevel);
				if (global::haxe.root.Reflect.hasField(captureReward, "rewardPack"))
				{
					object rewardPack = _gthis.context.defs._get(new global::haxe.root.Array<object>(new object[]{"rewardPacks", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(captureReward, "rewardPack", 275317224, true))}));
					if ((rewardPack) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:733: characters 23-70)");
					global::haxe.lang.Function canUseAsBonus = new global::rambo.modules.BattleModule_trySetConsumablesRewardFromTable_735__Fun(_gthis);
					bool noneUsable = true;
					int _g = 0;
					global::haxe.root.Array<object> _g1 = ((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(rewardPack, "rewards", 733865508, true)) );
					while (_g < _g1.length)
					{
						object reward = _g1.__get(_g);
						++_g;
						if (noneUsable)
						{
							// The scan stops at the first entry whose weight is non-zero; if every
							// weight is zero, no roll happens.
							noneUsable = ((int) (canUseAsBonus.__hx_invoke1_f(((double) (0) ), reward)) ) == 0;
						}
						else
						{
							noneUsable = false;
						}
						
						if (!(noneUsable))
						{
							break;
						}
						
					}
					
					if (!(noneUsable))
					{
						object consumableReward = _gthis.context.modules.random.weightedRandom(global::haxe.lang.Runtime.getField(rewardPack, "rewards", 733865508, true), canUseAsBonus);
						if (global::haxe.root.Reflect.hasField(consumableReward, "reward"))
						{
							object reward = global::haxe.lang.Runtime.getField(consumableReward, "reward", 186260335, true);
							// The roll may land on a reward of another kind, in which case nothing
							// is set and false is returned.
							if (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(reward).__get(0)) == "consumables")
							{
								object reward_1 = global::haxe.lang.Runtime.getField(reward, "consumables", 1021241968, true);
								string consumableId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward_1, "id", 23515, true));
								int consumableCount = ((int) (global::haxe.lang.Runtime.getField_f(reward_1, "count", 1248019663, true)) );
								int consumableRnd = ((int) (global::haxe.lang.Runtime.getField_f(reward_1, "random", 932127235, true)) );
								// The bonus keeps the pack entry's id, count and random threshold
								// for the later roll in calculateEndBattleReward.
								consumable = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{consumableId}, new int[]{932127235, 1248019663}, new double[]{((double) (consumableRnd) ), ((double) (consumableCount) )})) );
							}
							
						}
						
					}
					
				}
				
				if (consumable != null)
				{
					global::haxe.lang.Runtime.setField(battleReward, "consumables", 1021241968, consumable);
				}
				
				return consumable != null;
			}
			#line default
		}
		
		
		/// <summary>
		/// Prepares and stores the reward for attacking a cell. A zone holding a player map is
		/// priced as a playerBase, and the level defaults to 0. setResources defaults to true when
		/// null.
		/// </summary>
		public virtual   void setCellBattleReward(string cellId, object setResources)
		{
			unchecked 
			{
				bool setResources1 = ((setResources == null) ? (true) : (global::haxe.lang.Runtime.toBool(setResources)));
				object cellState = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId}));
				if ((cellState) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:805: characters 19-79)");
				object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
				if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:806: characters 22-70)");
				string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(cell, "type", 1292432058, true));
				if ((type) == ("zone"))
				{
					if (global::haxe.root.Reflect.hasField(cellState, "playerMapId"))
					{
						type = "playerBase";
					}
					
				}
				
				int level = ((global::haxe.root.Reflect.hasField(cellState, "level")) ? (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cellState, "level", 1919096196, true))) : (0));
				object newBattleReward = this.createCellBattleReward(type, level, cellId, setResources1);
				// A reward with no resources, reward pack or consumables is not stored, so any
				// existing stored reward stays as it was.
				if ((global::haxe.root.Reflect.hasField(newBattleReward, "resources")) || (global::haxe.root.Reflect.hasField(newBattleReward, "rewardPack")) || (global::haxe.root.Reflect.hasField(newBattleReward, "consumables")))
				{
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "battleReward"}), newBattleReward);
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Stores the reward for a revenge on a saved report, priced from the aggressor's level;
		/// throws if that report already has a reward.
		/// </summary>
		public virtual   void setBattleReportBattleReward(int battleReportId)
		{
			unchecked 
			{
				object battleReport = this.context.modules.battleReports.getBattleReport(battleReportId);
				if (global::haxe.lang.Runtime.getField(battleReport, "battleReward", 2141130439, true) != null)
				{
					throw global::haxe.lang.HaxeException.wrap(("\u041D\u0430\u0433\u0440\u0430\u0434\u0430 \u0437\u0430 \u043C\u0435\u0441\u0442\u044C " + battleReportId) + " \u0443\u0436\u0435 \u0443\u0441\u0442\u0430\u043D\u043E\u0432\u043B\u0435\u043D\u0430");
				}
				
				object newBattleReward = this.createBattleReportBattleReward(((int) (global::haxe.lang.Runtime.getField_f(battleReport, "aggressorLevel", 515560333, true)) ));
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((object) (battleReportId) )), "battleReward"}), newBattleReward);
			}
			#line default
		}
		
		
		/// <summary>
		/// Builds a cell reward on top of any reward already stored for the cell. Parts already
		/// present are kept and only missing ones are filled. Resources are regenerated when absent
		/// or empty, and only if setResources is true.
		/// </summary>
		public virtual   object createCellBattleReward(string target, int targetLevel, string cellId, bool setResources)
		{
			unchecked 
			{
				object battleReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				bool setRes = setResources;
				bool setRep = true;
				bool setConsumables = true;
				object maybeBattleReward = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", cellId, "battleReward"}));
				if (maybeBattleReward != null)
				{
					if (setResources)
					{
						if (global::haxe.root.Reflect.hasField(maybeBattleReward, "resources"))
						{
							object r = global::haxe.lang.Runtime.getField(maybeBattleReward, "resources", 967890917, true);
							setRes = global::haxe.root.Reflect.fields(r).length == 0;
						}
						else
						{
							setRes = true;
						}
						
					}
					else
					{
						setRes = false;
					}
					
					setRep = !(global::haxe.root.Reflect.hasField(maybeBattleReward, "reputation"));
					setConsumables = !(global::haxe.root.Reflect.hasField(maybeBattleReward, "consumables"));
					// The existing reward is passed through copyObjectDynamic and the new parts
					// are written onto that result.
					battleReward = global::elravan.core.CopyObject.copyObjectDynamic(maybeBattleReward);
				}
				
				switch (target)
				{
					case "clanBase":
					{
						// clanBase and decor targets throw; any target not listed returns the
						// existing reward or an empty object.
						throw global::haxe.lang.HaxeException.wrap("Не реализовано!");
					}
					
					
					case "decor":
					{
						throw global::haxe.lang.HaxeException.wrap("Попытка посчитать награду для декор-клетки " + cellId);
					}
					
					
					case "mine":
					{
						object cell = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"globalMap", "cells", cellId}));
						if ((cell) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:863: characters 18-66)");
						object mineDef = global::rambo.CastTools.to_GlobalMapCellMineDef(cell);
						double spread = global::haxe.lang.Runtime.toDouble(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"commonVariables", "mineRewardRandomSpread"})));
						if (setRes)
						{
							// Mine resources are the cell's capacity from defs with the common
							// mineRewardRandomSpread applied.
							global::haxe.lang.Runtime.setField(battleReward, "resources", 967890917, this.randomSpreadReward(global::haxe.lang.Runtime.getField(mineDef, "capacity", 1136329018, true), spread));
						}
						
						break;
					}
					
					
					case "playerBase":
					{
						object t = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"captureRewards", "playerBase"}));
						if (setRes)
						{
							// Player-base resources come from createResourcesReward, so they
							// depend on the owner's stock, while reputation and consumables use
							// the playerBase table.
							global::haxe.lang.Runtime.setField(battleReward, "resources", 967890917, this.createResourcesReward(targetLevel, false));
						}
						
						if (setRep)
						{
							global::haxe.lang.Runtime.setField(battleReward, "reputation", 1779036217, this.getRewardReputationFromTable(t, targetLevel));
						}
						
						if (setConsumables)
						{
							this.trySetConsumablesRewardFromTable(t, targetLevel, battleReward);
						}
						
						break;
					}
					
					
					case "equip":case "mission":case "story":case "zone":
					{
						// NPC-held cell types share the npcZone table for resources, reputation
						// and consumables.
						object t1 = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"captureRewards", "npcZone"}));
						if (setRes)
						{
							global::haxe.lang.Runtime.setField(battleReward, "resources", 967890917, this.getRewardResourcesFromTable(t1, targetLevel));
						}
						
						if (setRep)
						{
							global::haxe.lang.Runtime.setField(battleReward, "reputation", 1779036217, this.getRewardReputationFromTable(t1, targetLevel));
						}
						
						if (setConsumables)
						{
							this.trySetConsumablesRewardFromTable(t1, targetLevel, battleReward);
						}
						
						break;
					}
					
					
				}
				
				return battleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// A revenge reward contains only resources, scaled by the owner's stock in the same way as
		/// a player base.
		/// </summary>
		public virtual   object createBattleReportBattleReward(int targetLevel)
		{
			unchecked 
			{
				object battleReward = null;
				object resources = this.createResourcesReward(targetLevel, false);
				battleReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{967890917}, new object[]{resources}, new int[]{}, new double[]{})) );
				return battleReward;
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns integer resources based on the npcZone row for targetLevel. With baseOnly the
		/// row is multiplied by 2.5. Otherwise ResourceToolsFloat combines the owner's resources
		/// divided by their resourceLimits, summed with 2, with the row through mulMap.
		/// </summary>
		public virtual   object createResourcesReward(int targetLevel, bool baseOnly)
		{
			unchecked 
			{
				object resourcesReward = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				object resourcesFromTable = global::rambo.ResourceTools.toFloat(this.getRewardResourcesFromTable(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"captureRewards", "npcZone"})), targetLevel));
				if (baseOnly)
				{
					resourcesReward = global::rambo.ResourceToolsFloat.mul(resourcesFromTable, 2.5);
				}
				else
				{
					object owner = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"owner"}));
					if ((owner) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:899: characters 48-81)");
					// Owner resources and limits are converted to floats before dividing, and the
					// final reward is rounded back to integers.
					object ownerResources = global::rambo.ResourceTools.toFloat(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(owner, "player", 934865761, true), "resources", 967890917, true));
					object resourceLimits = null;
					if (global::haxe.root.Reflect.hasField(owner, "resourceLimits"))
					{
						resourceLimits = global::haxe.lang.Runtime.getField(owner, "resourceLimits", 404853830, true);
					}
					else
					{
						throw global::haxe.lang.HaxeException.wrap("Field \"resourceLimits\" is missing");
					}
					
					resourcesReward = global::rambo.ResourceToolsFloat.mulMap(resourcesFromTable, global::rambo.ResourceToolsFloat.sum(global::rambo.ResourceToolsFloat.div(ownerResources, global::rambo.ResourceTools.toFloat(resourceLimits)), ((double) (2) )));
				}
				
				return global::rambo.ResourceToolsFloat.roundToInt(resourcesReward);
			}
			#line default
		}
		
		
		/// <summary>
		/// Returns the reward for the current battle according to its record kind. Report and cell
		/// rewards must already be stored, or this throws. Carrier rewards are computed on the spot
		/// from the player's level with baseOnly set, and clan-member rewards are read from the
		/// record.
		/// </summary>
		public virtual   object getCurrentBattleReward()
		{
			unchecked 
			{
				object currentBattle = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				if ((currentBattle) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:909: characters 15-61)");
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(currentBattle).__get(0)))
				{
					case "battleReportId":
					{
						object battleReport = this.context.modules.battleReports.getBattleReport(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currentBattle, "battleReportId", 868125447, true)));
						if (global::haxe.root.Reflect.hasField(battleReport, "battleReward"))
						{
							return global::haxe.lang.Runtime.getField(battleReport, "battleReward", 2141130439, true);
						}
						
						throw global::haxe.lang.HaxeException.wrap("Field \"battleReward\" is missing");
					}
					
					
					case "carrier":
					{
						global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
						object playerExp = playerModule.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
						object carrierResources = this.createResourcesReward(playerModule.getLevel(((playerExp != null) ? global::haxe.lang.Runtime.toInt(playerExp) : 0)), true);
						return ((object) (new global::haxe.lang.DynamicObject(new int[]{967890917}, new object[]{carrierResources}, new int[]{}, new double[]{})) );
					}
					
					
					case "cellId":
					{
						object cellBattleReward = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentBattle, "cellId", 75664925, true)), "battleReward"}));
						if ((cellBattleReward) != null)
						{
							return cellBattleReward;
						}
						
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:910: characters 20-92)");
					}
					
					
					case "clanMember":
					{
						return global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(currentBattle, "clanMember", 507855568, true), "battleReward", 2141130439, true);
					}
					
					
					default:
					{
						throw global::haxe.lang.HaxeException.wrap("invalid choice");
					}
					
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Deletes the stored reward for a report or cell battle after it is granted; clan records
		/// keep theirs. Requires currentBattle to still exist.
		/// </summary>
		public virtual   void removeCurrentBattleReward()
		{
			unchecked 
			{
				object currentBattle = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				if ((currentBattle) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:918: characters 8-54)");
				switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(currentBattle).__get(0)))
				{
					case "battleReportId":
					{
						this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "battleReports", global::haxe.root.Std.@string(((object) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(currentBattle, "battleReportId", 868125447, true))) )), "battleReward"}));
						break;
					}
					
					
					case "cellId":
					{
						this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "globalMap", "openCells", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(currentBattle, "cellId", 75664925, true)), "battleReward"}));
						break;
					}
					
					
					default:
					{
						break;
					}
					
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Clears a battle record left in storage. A cell or report record means endBattle never
		/// ran, so all squads are wiped; a clan record marks every squad of its attack as deployed.
		/// Does nothing when no battle is recorded.
		/// </summary>
		public virtual   void finalizeBattle(double time)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				object battle = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				if ((battle) != null)
				{
					switch (global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(battle).__get(0)))
					{
						case "battleReportId":
						{
							_gthis.killSquads(time);
							break;
						}
						
						
						case "carrier":
						{
							_gthis.setHeroesDeployed(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(battle, "carrier", 1287874040, true), "attackIdx", 1078545749, true)) ));
							break;
						}
						
						
						case "cellId":
						{
							_gthis.killSquads(time);
							break;
						}
						
						
						case "clanMember":
						{
							_gthis.setHeroesDeployed(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(battle, "clanMember", 507855568, true), "attackIdx", 1078545749, true)) ));
							break;
						}
						
						
						default:
						{
							break;
						}
						
					}
					
					_gthis.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "currentBattle"}));
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Sets deployed=true on every stored clan-war squad of attack attackIdx, in the order
		/// given by orderedKeys.
		/// </summary>
		public virtual   void setHeroesDeployed(int attackIdx)
		{
			global::rambo.modules.BattleModule _gthis = this;
			object squads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) ))}));
			if ((squads) != null)
			{
				int _g = 0;
				global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
				while (_g < _g1.length)
				{
					string squadId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
					++_g;
					_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "clanWarSquads", global::haxe.root.Std.@string(((object) (attackIdx) )), squadId, "deployed"}), ((object) (true) ));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Kills every hero in self.squads that is still alive and sets every squad's unit count to
		/// 0. It is skipped entirely while the tutorial is at stage6.
		/// </summary>
		public virtual   void killSquads(double time)
		{
			unchecked 
			{
				global::rambo.modules.BattleModule _gthis = this;
				string t = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tutorialStage"})));
				string tutorialStage = ((t != null) ? (t) : (null));
				if ((tutorialStage != null) && (tutorialStage == "stage6"))
				{
					return;
				}
				
				object squads = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
				if ((squads) != null)
				{
					int _g = 0;
					global::haxe.root.Array<object> _g1 = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(squads);
					while (_g < _g1.length)
					{
						string squadId = global::haxe.lang.Runtime.toString(_g1.__get(_g));
						++_g;
						object squad = global::haxe.root.Reflect.field(squads, squadId);
						if (global::haxe.root.Reflect.hasField(squad, "heroId"))
						{
							int heroId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(squad, "heroId", 138734197, true));
							object hero = _gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "heroes", global::haxe.root.Std.@string(((object) (heroId) ))}));
							// A squad pointing at a missing hero throws, after earlier squads have
							// already been changed.
							if ((hero) == null) throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/BattleModule.hx:956: characters 31-83)");
							if (!(global::haxe.root.Reflect.hasField(hero, "deathEndTime")))
							{
								_gthis.context.modules.heroes.markHeroDead(time, heroId);
							}
							
						}
						
						if (global::haxe.root.Reflect.hasField(squad, "units"))
						{
							_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "squads", squadId, "units", "count"}), ((object) (0) ));
						}
						
					}
					
				}
				
			}
			#line default
		}
		
		
		/// <summary>
		/// Dynamic field writes by name hash: the two known hashes assign changeHandler or context,
		/// and any other hash goes to the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 648696890:
					{
						this.changeHandler = ((global::rambo.modules.BattleResultChangeHandler) (value) );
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
			#line default
		}
		
		
		/// <summary>
		/// Dynamic field reads by name hash. Method hashes return a closure bound to this instance,
		/// the two field hashes return the field values, and anything else goes to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					case 503370423:
					{
						return new global::haxe.lang.Closure(this, "killSquads", 503370423);
					}
					
					
					case 1394066576:
					{
						return new global::haxe.lang.Closure(this, "setHeroesDeployed", 1394066576);
					}
					
					
					case 443320694:
					{
						return new global::haxe.lang.Closure(this, "finalizeBattle", 443320694);
					}
					
					
					case 105709244:
					{
						return new global::haxe.lang.Closure(this, "removeCurrentBattleReward", 105709244);
					}
					
					
					case 142759338:
					{
						return new global::haxe.lang.Closure(this, "getCurrentBattleReward", 142759338);
					}
					
					
					case 670416280:
					{
						return new global::haxe.lang.Closure(this, "createResourcesReward", 670416280);
					}
					
					
					case 920380431:
					{
						return new global::haxe.lang.Closure(this, "createBattleReportBattleReward", 920380431);
					}
					
					
					case 379871909:
					{
						return new global::haxe.lang.Closure(this, "createCellBattleReward", 379871909);
					}
					
					
					case 634411701:
					{
						return new global::haxe.lang.Closure(this, "setBattleReportBattleReward", 634411701);
					}
					
					
					case 464438091:
					{
						return new global::haxe.lang.Closure(this, "setCellBattleReward", 464438091);
					}
					
					
					case 671209036:
					{
						return new global::haxe.lang.Closure(this, "trySetConsumablesRewardFromTable", 671209036);
					}
					
					
					case 527581925:
					{
						return new global::haxe.lang.Closure(this, "getCaptureRewardLevel", 527581925);
					}
					
					
					case 1145942310:
					{
						return new global::haxe.lang.Closure(this, "getRewardReputationFromTable", 1145942310);
					}
					
					
					case 2016598948:
					{
						return new global::haxe.lang.Closure(this, "getRewardResourcesFromTable", 2016598948);
					}
					
					
					case 1794183397:
					{
						return new global::haxe.lang.Closure(this, "randomSpreadReward", 1794183397);
					}
					
					
					case 511378897:
					{
						return new global::haxe.lang.Closure(this, "sendCaptureMine", 511378897);
					}
					
					
					case 1067779465:
					{
						return new global::haxe.lang.Closure(this, "applySquadHeroLoss", 1067779465);
					}
					
					
					case 542851359:
					{
						return new global::haxe.lang.Closure(this, "applyLosses", 542851359);
					}
					
					
					case 1643797206:
					{
						return new global::haxe.lang.Closure(this, "calculateRewardResourceWithBonus", 1643797206);
					}
					
					
					case 1545842812:
					{
						return new global::haxe.lang.Closure(this, "calculateEndBattleReward", 1545842812);
					}
					
					
					case 1637280227:
					{
						return new global::haxe.lang.Closure(this, "getWinRating", 1637280227);
					}
					
					
					case 1965518120:
					{
						return new global::haxe.lang.Closure(this, "createBattleReport", 1965518120);
					}
					
					
					case 2078912377:
					{
						return new global::haxe.lang.Closure(this, "sendBattleResultNow", 2078912377);
					}
					
					
					case 1823408541:
					{
						return new global::haxe.lang.Closure(this, "sendBattleResult", 1823408541);
					}
					
					
					case 1201792587:
					{
						return new global::haxe.lang.Closure(this, "updateAttackWinrate", 1201792587);
					}
					
					
					case 805057823:
					{
						return new global::haxe.lang.Closure(this, "endBattleReportBattle", 805057823);
					}
					
					
					case 1603782709:
					{
						return new global::haxe.lang.Closure(this, "endCellBattle", 1603782709);
					}
					
					
					case 440080805:
					{
						return new global::haxe.lang.Closure(this, "getDamage", 440080805);
					}
					
					
					case 1851404065:
					{
						return new global::haxe.lang.Closure(this, "setSquadsDeployed", 1851404065);
					}
					
					
					case 1133046257:
					{
						return new global::haxe.lang.Closure(this, "getWarPointsPerHpPct", 1133046257);
					}
					
					
					case 1352635510:
					{
						return new global::haxe.lang.Closure(this, "calcPointsForCarrierDamage", 1352635510);
					}
					
					
					case 2086230335:
					{
						return new global::haxe.lang.Closure(this, "endClanCarrierBattle", 2086230335);
					}
					
					
					case 584515107:
					{
						return new global::haxe.lang.Closure(this, "endClanMemberBattle", 584515107);
					}
					
					
					case 364843891:
					{
						return new global::haxe.lang.Closure(this, "endBattle", 364843891);
					}
					
					
					case 1576817510:
					{
						return new global::haxe.lang.Closure(this, "startBattleReportBattle", 1576817510);
					}
					
					
					case 17614716:
					{
						return new global::haxe.lang.Closure(this, "startCellBattle", 17614716);
					}
					
					
					case 1987090515:
					{
						return new global::haxe.lang.Closure(this, "spendMoneyForStartBattle", 1987090515);
					}
					
					
					case 648696890:
					{
						return this.changeHandler;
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
			#line default
		}
		
		
		/// <summary>
		/// Dynamic method calls by name hash. Arguments are converted from the untyped array to
		/// each method's parameter types; void methods fall through to return null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					case 503370423:
					{
						this.killSquads(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
						break;
					}
					
					
					case 1394066576:
					{
						this.setHeroesDeployed(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
						break;
					}
					
					
					case 443320694:
					{
						this.finalizeBattle(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
						break;
					}
					
					
					case 105709244:
					{
						this.removeCurrentBattleReward();
						break;
					}
					
					
					case 142759338:
					{
						return this.getCurrentBattleReward();
					}
					
					
					case 670416280:
					{
						return this.createResourcesReward(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
					}
					
					
					case 920380431:
					{
						return this.createBattleReportBattleReward(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					}
					
					
					case 379871909:
					{
						return this.createCellBattleReward(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
					}
					
					
					case 634411701:
					{
						this.setBattleReportBattleReward(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
						break;
					}
					
					
					case 464438091:
					{
						this.setCellBattleReward(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((object) (dynargs.__get(1)) ));
						break;
					}
					
					
					case 671209036:
					{
						return this.trySetConsumablesRewardFromTable(((object) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), ((object) (dynargs.__get(2)) ));
					}
					
					
					case 527581925:
					{
						return this.getCaptureRewardLevel(((object) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					}
					
					
					case 1145942310:
					{
						return this.getRewardReputationFromTable(((object) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					}
					
					
					case 2016598948:
					{
						return this.getRewardResourcesFromTable(((object) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					}
					
					
					case 1794183397:
					{
						return this.randomSpreadReward(((object) (dynargs.__get(0)) ), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					}
					
					
					case 511378897:
					{
						this.sendCaptureMine(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
						break;
					}
					
					
					case 1067779465:
					{
						this.applySquadHeroLoss(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
						break;
					}
					
					
					case 542851359:
					{
						return this.applyLosses(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((global::haxe.ds.IntMap) (dynargs.__get(1)) ));
					}
					
					
					case 1643797206:
					{
						return this.calculateRewardResourceWithBonus(((object) (dynargs.__get(0)) ));
					}
					
					
					case 1545842812:
					{
						return this.calculateEndBattleReward();
					}
					
					
					case 1637280227:
					{
						return this.getWinRating(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					}
					
					
					case 1965518120:
					{
						return this.createBattleReport(global::haxe.lang.Runtime.toString(dynargs.__get(0)), ((global::rambo.battle.ProcessResult) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toInt(dynargs.__get(3)), global::haxe.lang.Runtime.toDouble(dynargs.__get(4)), global::haxe.lang.Runtime.toBool(dynargs.__get(5)), global::haxe.lang.Runtime.toString(dynargs.__get(6)), ((object) (dynargs.__get(7)) ));
					}
					
					
					case 2078912377:
					{
						this.sendBattleResultNow(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), ((object) (dynargs.__get(3)) ), global::haxe.lang.Runtime.toBool(dynargs.__get(4)), ((object) (dynargs.__get(5)) ), ((object) (dynargs.__get(6)) ));
						break;
					}
					
					
					case 1823408541:
					{
						this.sendBattleResult(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toDouble(dynargs.__get(2)), ((global::haxe.ds.IntMap) (dynargs.__get(3)) ), global::haxe.lang.Runtime.toBool(dynargs.__get(4)), ((object) (dynargs.__get(5)) ), ((object) (dynargs.__get(6)) ));
						break;
					}
					
					
					case 1201792587:
					{
						this.updateAttackWinrate(global::haxe.lang.Runtime.toBool(dynargs.__get(0)));
						break;
					}
					
					
					case 805057823:
					{
						return this.endBattleReportBattle(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((global::haxe.root.Array<object>) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(2)), ((global::rambo.battle.ProcessResult) (dynargs.__get(3)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(4)));
					}
					
					
					case 1603782709:
					{
						return this.endCellBattle(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((global::haxe.root.Array<object>) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(2)), ((global::rambo.battle.ProcessResult) (dynargs.__get(3)) ), global::haxe.lang.Runtime.toString(dynargs.__get(4)));
					}
					
					
					case 440080805:
					{
						return this.getDamage(((global::rambo.battle.ProcessResult) (dynargs.__get(0)) ));
					}
					
					
					case 1851404065:
					{
						this.setSquadsDeployed(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), ((global::rambo.battle.ProcessResult) (dynargs.__get(1)) ));
						break;
					}
					
					
					case 1133046257:
					{
						return this.getWarPointsPerHpPct(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
					}
					
					
					case 1352635510:
					{
						return this.calcPointsForCarrierDamage(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					}
					
					
					case 2086230335:
					{
						return this.endClanCarrierBattle(((object) (dynargs.__get(0)) ), ((global::rambo.battle.ProcessResult) (dynargs.__get(1)) ), ((global::haxe.root.Array<object>) (dynargs.__get(2)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(3)), global::haxe.lang.Runtime.toDouble(dynargs.__get(4)));
					}
					
					
					case 584515107:
					{
						return this.endClanMemberBattle(((object) (dynargs.__get(0)) ), ((global::rambo.battle.ProcessResult) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toDouble(dynargs.__get(3)), ((global::haxe.root.Array<object>) (dynargs.__get(4)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(5)));
					}
					
					
					case 364843891:
					{
						return this.endBattle(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), ((global::haxe.root.Array<object>) (dynargs.__get(1)) ), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
					}
					
					
					case 1576817510:
					{
						this.startBattleReportBattle(global::haxe.lang.Runtime.toInt(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
						break;
					}
					
					
					case 17614716:
					{
						this.startCellBattle(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toBool(dynargs.__get(1)));
						break;
					}
					
					
					case 1987090515:
					{
						this.spendMoneyForStartBattle(global::haxe.lang.Runtime.toBool(dynargs.__get(0)));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
				}
				
				return default(object);
			}
			#line default
		}
		
		
		/// <summary>
		/// Adds this class's two instance fields to the list of field names before the base class
		/// adds its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			unchecked 
			{
				baseArr.push("changeHandler");
				baseArr.push("context");
				{
					base.__hx_getFields(baseArr);
				}
				
			}
			#line default
		}
		
		
	}
}


#pragma warning restore 109
