/*
 * Drives one player's tournament cycle through shared storage and outgoing service requests.
 * processTournamentBattle creates self.tournament with league 0 if needed and, while no current
 * tournament exists, queues a tournamentStart request whose end time comes from getWeekStart.
 * setCurrentTournament stores the answer in self.tournament.current. tickTournamentEnd checks that
 * the end time has passed and queues a tournamentEnd request, and endTournament records the
 * returned position and total. receiveTournamentReward then pays out from defs, may promote the
 * league, and deletes current so the cycle can start again.
 */
using System;
namespace rambo.modules
{
	public class TournamentModule : global::haxe.lang.HxObject
	{
		
		public global::rambo.Context context;
		
		
		public TournamentModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public TournamentModule(global::rambo.Context context)
		{
			global::rambo.modules.TournamentModule.__hx_ctor_rambo_modules_TournamentModule(this, context);
		}
		
		
		/// <summary>
		/// The EmptyObject constructor skips this and leaves context null.
		/// </summary>
		public static void __hx_ctor_rambo_modules_TournamentModule(global::rambo.modules.TournamentModule __hx_this, global::rambo.Context context)
		{
			__hx_this.context = context;
		}
		
		
		/// <summary>
		/// Truncates t / 8.64E+07 to an int index w and steps back (w - 4) % 7 whole periods.
		/// Example: t = 10.5 × 8.64E+07 gives w = 10 and (10 - 4) % 7 = 6, so the result is 4 ×
		/// 8.64E+07. w = 11 gives 0 and returns 11 × 8.64E+07 itself. For w ≥ 4 the result is the
		/// last multiple of the period, at or before t, whose index leaves remainder 4 when divided
		/// by 7.
		/// </summary>
		public static double getWeekStart(double t)
		{
			int _weeksPassed = ((int) (t / 8.64E+07) );
			return (_weeksPassed * 8.64E+07) - ((_weeksPassed - 4) % 7 * 8.64E+07);
		}
		
		
		public virtual void processTournamentBattle(double time)
		{
			// Players whose level is below tournament.minPlayerLevel return without touching
			// storage. The level comes from PlayerModule.getLevel on self.player.exp, with 0 used
			// if exp is missing.
			int _minPlayerLevel = global::haxe.lang.Runtime.toInt(this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"tournament", "minPlayerLevel"})));
			global::rambo.modules.PlayerModule playerModule = this.context.modules.player;
			object expValue = playerModule.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
			int playerLevel = playerModule.getLevel((expValue != null?global::haxe.lang.Runtime.toInt(expValue):0));
			if (playerLevel < _minPlayerLevel)
			{
				return;
			}
			
			object _tournament = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}));
			object _tournament1 = ((_tournament != null) ? (_tournament) : (null));
			if (_tournament1 == null)
			{
				// The single numeric field created here is the one later read as league (hash
				// 376426415). A fresh record therefore starts in league 0, and it is stored before
				// any request is sent.
				object newTournament = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{376426415}, new double[]{((double) (0) )});
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}), newTournament);
				_tournament1 = newTournament;
			}
			
			// While there is no current tournament, every call queues another tournamentStart
			// change, until setCurrentTournament fills current.
			if (!(global::haxe.root.Reflect.hasField(((object) (_tournament1) ), "current")))
			{
				elravan.core.DataStorage storage = this.context.storage;
				string _userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
				if (_userId == null)
				{
					throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:31: characters 65-104)");
				}
				
				int _league = ((int) (global::haxe.lang.Runtime.getField_f(((object) (_tournament1) ), "league", 376426415, true)) );
				// 604800000 is 7 × 8.64E+07, so the requested end lies seven periods after
				// getWeekStart(time). In the example above, a time of 10.5 periods gives an end at
				// 11 periods.
				double _endTime = global::rambo.modules.TournamentModule.getWeekStart(time) + 604800000;
				object serviceParams = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{376426415, 790726024}, new double[]{((double) (_league) ), ((double) (_endTime) )});
				// The request only goes into storage.changes; nothing here waits for or reads its
				// answer.
				storage.changes.push(elravan.core.Change.CreateService("tournamentStart", "user", _userId, serviceParams));
			}
			
		}
		
		
		public virtual void setCurrentTournament(string id, double endTime)
		{
			// Requires self.tournament, which processTournamentBattle creates before sending a
			// start request; without it the method throws.
			if (this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament"})) == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Пришел сервис турнира, хотя его не запрашивали (иначе было бы установлено поле self.tournament)");
			}
			
			// Replaces current wholesale with {id, endTime}, dropping any result that an earlier
			// current carried.
			this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "current"}), new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{((string) (id) )}, new int[]{790726024}, new double[]{((double) (endTime) )}));
		}
		
		
		public virtual void tickTournamentEnd(double time)
		{
			object _tournamentInfo = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "current"}));
			// There are three throwing guards: current must exist, time must have reached endTime,
			// and no result may be recorded yet. Each call that passes them before endTournament
			// records a result queues another request.
			if (_tournamentInfo == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:48: characters 25-76)");
			}
			
			if (global::haxe.lang.Runtime.compare(((object) (time) ), ((object) (global::haxe.lang.Runtime.getField_f(((object) (_tournamentInfo) ), "endTime", 790726024, true))) ) < 0)
			{
				throw global::haxe.lang.HaxeException.wrap("Время окончания турнира еще не пришло!");
			}
			
			if (global::haxe.root.Reflect.hasField(((object) (_tournamentInfo) ), "result"))
			{
				throw global::haxe.lang.HaxeException.wrap("Позиция в турнире уже установлена!");
			}
			
			elravan.core.DataStorage storage = this.context.storage;
			string _userId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
			if (_userId == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:56: characters 59-98)");
			}
			
			// The params carry a single string field set from current.id.
			object serviceParams = new global::haxe.lang.DynamicObject(new int[]{1467181604}, new object[]{((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((object) (_tournamentInfo) ), "id", 23515, true))) )}, new int[]{}, new double[]{});
			storage.changes.push(elravan.core.Change.CreateService("tournamentEnd", "user", _userId, serviceParams));
		}
		
		
		public virtual void endTournament(string id, int position, int total)
		{
			string _tournamentId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "current", "id"})));
			// Acts only when a current tournament exists and its id matches; a stale or unknown id
			// is ignored silently. An existing result is overwritten.
			if (!string.Equals(_tournamentId, default(string)))
			{
				if (string.Equals(id, _tournamentId))
				{
					// total and position are stored as numbers, and receiveTournamentReward later
					// divides position by total.
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "current", "result"}), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{338842564, 1257939113}, new double[]{((double) (total) ), ((double) (position) )}));
				}
				
			}
			
		}
		
		
		public virtual object receiveTournamentReward(double time)
		{
			object tournament = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "tournament"}));
			if (tournament == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/TournamentModule.hx:70: characters 25-68)");
			}
			
			object tournamentInfo = null;
			// A missing tournament, current or result each throws, so a reward can only be claimed
			// after endTournament has stored a result.
			if (global::haxe.root.Reflect.hasField(((object) (tournament) ), "current"))
			{
				tournamentInfo = global::haxe.lang.Runtime.getField(((object) (tournament) ), "current", 1273207865, true);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"current\" is missing");
			}
			
			object tournamentResult = null;
			if (global::haxe.root.Reflect.hasField(((object) (tournamentInfo) ), "result"))
			{
				tournamentResult = global::haxe.lang.Runtime.getField(((object) (tournamentInfo) ), "result", 142895325, true);
			}
			else
			{
				throw global::haxe.lang.HaxeException.wrap("Field \"result\" is missing");
			}
			
			object _tournamentDefs = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"tournament"}));
			// Reward tiers come from defs tournament.leagues at the current league index, read
			// before any promotion below.
			object leagueConfig = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(_tournamentDefs, "leagues", 191228388, true)) ).__get(((int) (global::haxe.lang.Runtime.getField_f(((object) (tournament) ), "league", 376426415, true)) ));
			// Both ints become doubles before dividing, so a total of 0 gives Infinity or NaN
			// instead of an exception. Either value fails every less-than test in the loop and
			// keeps the last reward tier.
			double _position = ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tournamentResult) ), "position", 1257939113, true)) )) ) / ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tournamentResult) ), "total", 338842564, true)) )) );
			// Defaults to the last reward; the loop takes the first maxPositionPercents entry that
			// the ratio is strictly below, with no scaling. Example: entries [0.1, 0.3, 0.6] and
			// 5th of 20 (ratio 0.25) give index 1. 19th of 20 (ratio 0.95) matches none and keeps
			// the last index of rewards.
			int rewardIndex = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(leagueConfig, "rewards", 733865508, true)) ).length - 1;
			{
				int _g1 = 0;
				int _g = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(_tournamentDefs, "rewardSettings", 113826674, true), "maxPositionPercents", 853139099, true)) ).length;
				while (_g1 < _g)
				{
					
					int i = _g1++;
					if (_position < global::haxe.lang.Runtime.toDouble(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(_tournamentDefs, "rewardSettings", 113826674, true), "maxPositionPercents", 853139099, true)) ).__get(i)))
					{
						rewardIndex = i;
						break;
					}
					
				}
				
			}
			
			object _reward = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			object rewardItem = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(leagueConfig, "rewards", 733865508, true)) ).__get(((int) (rewardIndex) ));
			if (global::haxe.root.Reflect.hasField(((object) (rewardItem) ), "real"))
			{
				int rewardValue = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(((object) (rewardItem) ), "real", 1269255006, true));
				// The change reason carries the league played and the chosen tier index.
				this.context.modules.player.addOneResource("real", rewardValue, ResourceChangeReason.Tournament(((int) (global::haxe.lang.Runtime.getField_f(((object) (tournament) ), "league", 376426415, true)) ), rewardIndex));
				global::haxe.lang.Runtime.setField(((object) (_reward) ), "real", 1269255006, ((object) (((int) (rewardValue) )) ));
			}
			
			if (global::haxe.root.Reflect.hasField(((object) (rewardItem) ), "chestId"))
			{
				string chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((object) (rewardItem) ), "chestId", 499046652, true));
				string _chestId = chestId;
				// A chest that isChestActive rejects at this time is swapped for
				// rewardSettings.backupChestId. The returned reward names the chest actually
				// granted.
				if (!(this.context.modules.chests.isChestActive(chestId, time)))
				{
					_chestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(_tournamentDefs, "rewardSettings", 113826674, true), "backupChestId", 735253722, true));
				}
				
				this.context.modules.chests.addChests(_chestId, 1, ChestAddReason.Tournament);
				global::haxe.lang.Runtime.setField(((object) (_reward) ), "chestId", 499046652, ((object) (_chestId) ));
			}
			
			int _league = ((int) (global::haxe.lang.Runtime.getField_f(((object) (tournament) ), "league", 376426415, true)) );
			// Promotion needs a ratio below leaguePromoteMaxPositionPercent and a league below the
			// last index of leagues, so the league never goes past leagues.length - 1.
			if (global::haxe.lang.Runtime.compare(((object) (_position) ), ((object) (global::haxe.lang.Runtime.getField_f(((object) (_tournamentDefs) ), "leaguePromoteMaxPositionPercent", 1589326665, true))) ) < 0 && global::haxe.lang.Runtime.compare(((object) (_league) ), ((object) (((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(((object) (_tournamentDefs) ), "leagues", 191228388, true)) ).length - 1)) ) < 0)
			{
				this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "league"}), _league + 1);
			}
			
			// Deleting current lets the next processTournamentBattle queue a new start. The
			// returned object holds only the reward keys actually granted and is empty when the
			// tier has neither.
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "tournament", "current"}));
			return _reward;
		}
		
		
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
					
					
					// 427267567 is the hash matched for context in both __hx_setField and
					// __hx_getField.
					case 427267567:
					{
						this.context = ((global::rambo.Context) (value) );
						return value;
					}
					
					
				}
				
			}
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked 
			{
				switch (hash)
				{
					
					case 830797371:
					{
						return new global::haxe.lang.Closure(this, "receiveTournamentReward", 830797371);
					}
					
					
					case 1900455332:
					{
						return new global::haxe.lang.Closure(this, "endTournament", 1900455332);
					}
					
					
					case 2054384597:
					{
						return new global::haxe.lang.Closure(this, "tickTournamentEnd", 2054384597);
					}
					
					
					case 702778752:
					{
						return new global::haxe.lang.Closure(this, "setCurrentTournament", 702778752);
					}
					
					
					case 1494268048:
					{
						return new global::haxe.lang.Closure(this, "processTournamentBattle", 1494268048);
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
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			unchecked 
			{
				switch (hash)
				{
					
					case 830797371:
					{
						// Only receiveTournamentReward returns its value; the void methods break
						// out and return null at the end.
						return this.receiveTournamentReward(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					}
					
					
					case 1900455332:
					{
						this.endTournament(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
						break;
					}
					
					
					case 2054384597:
					{
						this.tickTournamentEnd(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
						break;
					}
					
					
					case 702778752:
					{
						this.setCurrentTournament(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
						break;
					}
					
					
					case 1494268048:
					{
						this.processTournamentBattle(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
						break;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
					
					
				}
				
			}
			
			return default(object);
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
		
	}
}
