/*
 * Wraps one `Hero` data record with its definitions and skill helpers and tracks the hero's death.
 * A tick is scheduled at `deathEndTime`, and `Dead` stays true while it is pending. Each change of
 * the end time cancels the old tick, schedules a new one, sends a `HeroKilledEvent` when set, and
 * raises `DeadChanged`. Only owned heroes send the death-tick and speed-up commands. Per-hero view
 * and touch flags live in `LocalData` and are saved through `HeroesModel`.
 */
using System;
using System.Runtime.CompilerServices;
using JsonFx.Json;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.queries;
using Elravan.Locale;
using rambo.battle.skills;
using Rambo.Utils;

namespace Rambo.Models
{
	public class HeroModel : IDisposable
	{
		private readonly ISharedLogic _logic;
		private readonly DataCenter _dataCenter;
		/// <summary>
		/// False for another player's hero; blocks the commands in `OnDeathTickComplete` and
		/// `SpeedUp`.
		/// </summary>
		private readonly bool _own;
		private ITickEvent _deathTick;

		public readonly Hero Data;
		public readonly HeroDef Def;
		public readonly SkillDef BattleSkillDef;
		public readonly int Id;

		public HeroModel(Hero data, ISharedLogic logic, DataCenter dataCenter, bool own = true)
		{
			_logic = logic;
			_dataCenter = dataCenter;
			_own = own;
			Id = data.heroId;
			Data = data;
			Def = _logic.Defs.heroes[Data.defId];
			BattleSkillDef = _logic.GetBattleHeroSkillDef(Def.skillId);
			Data.deathEndTimeChanged += OnDeathEndTimeChanged;
			SetDeathEndTime(data.deathEndTime);
			LocalData = new HeroLocalData();
		}

		public event Action<bool> DeadChanged;

		public bool Dead
		{
			// Derived from the pending tick, not directly from `Data.deathEndTime`.
			get { return _deathTick != null; }
		}

		public int DeadDuration
		{
			get { return _logic.Defs.heroFuses[Data.fusionCounter].deathCooldown; }
		}

		public HeroLocalData LocalData { get; set; }

		private void OnDeathEndTimeChanged(double? deathEndTime)
		{
			// Disposes the old tick before scheduling, so at most one death tick is pending.
			DisposeDeathTick();
			SetDeathEndTime(deathEndTime);
			if (deathEndTime != null)
			{
				var heroKilledEvent = MellanoStats.CreateEvent<HeroKilledEvent>(false);
				heroKilledEvent.DefId = Data.defId;
				heroKilledEvent.FusionCount = Data.fusionCounter;
				// Reports the level as `Data.level + 1`; the duration uses integer division by
				// 1000, so 90500 becomes 90.
				heroKilledEvent.Level = Data.level + 1;
				heroKilledEvent.Duration = _logic.Defs.heroFuses[Data.fusionCounter].deathCooldown / 1000;
				MellanoStats.SendEvent(heroKilledEvent, null);
			}
			if (DeadChanged != null)
			{
				DeadChanged(Dead);
			}
		}

		public int GetElapsedDeathTime()
		{
			// Start is end minus cooldown. With end 10000, cooldown 3000 and now 8000, start is
			// 7000 and the result is 1000.
			var startTime = Data.deathEndTime - DeadDuration;
			var elapsedDeathTime = _logic.TimeProvider.GetTime() - startTime;
			return (int)elapsedDeathTime;
		}

		private void SetDeathEndTime(double? deathEndTime)
		{
			if (deathEndTime != null)
			{
				_deathTick = _logic.GlobalTicks.AddAt(deathEndTime.Value, OnDeathTickComplete);
			}
		}

		private void OnDeathTickComplete()
		{
			DisposeDeathTick();
			// Non-owned heroes only drop the tick; owned heroes ask the server logic to finish the
			// death.
			if (_own)
			{
				_logic.Commands.TickHeroDeath(Data.heroId);
			}
		}

		public bool CanBoost()
		{
			var reason = _logic.Queries.GetMaxHeroLevel(Data.heroId);
			return (Data.level < reason.level);
		}

		public bool CanFuse()
		{
			// Fusion is allowed below the last index; with 5 fuse entries, counters 0 to 3 can
			// fuse.
			return Data.fusionCounter < _logic.Defs.heroFuses.Length - 1;
		}

		public int CalculateSkillPowerForView(int effectIndex)
		{
			return DefTools.CalculateSkillPowerForView(_logic, Def.skillId, Data.fusionCounter, effectIndex);
		}

		public float CalculateSkillPower(int effectIndex)
		{
			return (float)_logic.Queries.CalculateSkillPower(Def.skillId, Data.fusionCounter, effectIndex);
		}

		public string GetSkillDescription(bool shortDesc = false)
		{
			var def = _logic.Defs.heroSkills[Def.skillId];
			return Locale.TryGet((shortDesc) ? def.shortDesc : def.desc, CalculateSkillPowerForView(0));
		}

		/// <summary>
		/// `reason` is filled only when boosting is refused, and null otherwise.
		/// </summary>
		public bool CanBoost(out ReturnType_getMaxHeroLevel reason)
		{
			var maxLevel = _logic.Queries.GetMaxHeroLevel(Data.heroId);
			if (Data.level >= maxLevel.level)
			{
				reason = maxLevel;
				return false;
			}
			reason = null;
			return true;
		}

		private void DisposeDeathTick()
		{
			if (_deathTick != null)
			{
				_deathTick.Dispose();
				_deathTick = null;
			}
		}

		public void Dispose()
		{
			Data.deathEndTimeChanged -= OnDeathEndTimeChanged;
			DisposeDeathTick();
			// Clears all listeners so a disposed model raises nothing more; the data event handler
			// is detached as well.
			DeadChanged = null;
		}

		public PlayerResources CalculateSpeedUpCost()
		{
			// The cost is based on remaining time and the full cooldown.
			return PlayerResources.Create(_logic.Queries.GetSpeedUpCost((int)GetTimeLeft(), DeadDuration));
		}

		public long GetTimeLeft()
		{
			// Requires a set `deathEndTime`; `.Value` on a null value throws
			// `InvalidOperationException`.
			return (long)(Data.deathEndTime.Value - _logic.TimeProvider.GetTime());
		}

		public void SpeedUp()
		{
			if (!_own)
			{
				throw new Exception("Нельзя вызывать SpeedUp для чужих героев");
			}
			_logic.Commands.SpeedUpHeroDeath(Data.heroId);
		}

		public bool IsNew()
		{
			// New means untouched and either never viewed or viewed in the current session; viewed
			// in session 4 while now in 5 is not new.
			return !LocalData.Touched &&
				   (LocalData.ViewedInSession == 0 ||
					LocalData.ViewedInSession == _logic.Data.self.sessionNumber);
		}

		public void Touch(bool save = true)
		{
			if (LocalData.Touched)
			{
				return;
			}
			LocalData.Touched = true;
			if (save)
			{
				_dataCenter.HeroesModel.SaveLocalHeroesData();
			}
		}

		public void View(bool save = true)
		{
			// Records only the first viewing session; later calls return without saving.
			if (LocalData.ViewedInSession > 0)
			{
				return;
			}
			LocalData.ViewedInSession = _logic.Data.self.sessionNumber.Value;
			if (save)
			{
				_dataCenter.HeroesModel.SaveLocalHeroesData();
			}
		}

		public int CalculateSacrificeExp()
		{
			return _logic.Queries.CalculateHeroSacrificeExp(Data.heroId);
		}

		public class HeroLocalData
		{
			/// <summary>
			/// `JsonName` keeps the serialized keys fixed for saved local hero data.
			/// </summary>
			[JsonName("ViewedInSession")]
			public int ViewedInSession;
			[JsonName("Touched")]
			public bool Touched;
			public HeroLocalData()
			{
			}
		}
	}
}
