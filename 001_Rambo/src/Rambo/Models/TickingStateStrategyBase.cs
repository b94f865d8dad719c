/*
 * Base for a map item state that ends at a known time and runs Tick when it does. The constructor
 * stores its inputs and schedules OnTick at GetEndTime, but only when the map belongs to the
 * player or is the current clan map. OnTick, SpeedUp, SpeedUpClanMapItem and Dispose all drop the
 * scheduled event first. Remaining time, elapsed time and speed-up cost derive from the end time,
 * the current time and _duration.
 */
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using Elravan.SharedLogic;

namespace Rambo.Models
{
	public abstract class TickingStateStrategyBase : IDisposable, ITickingStateInfo, ITickingStateStrategy
	{
		protected readonly IMapItemModel _model;
		protected readonly ISharedLogic _logic;
		protected readonly DataCenter _dataCenter;
		protected readonly ITickScheduler _scheduler;
		protected ITickEvent _tickEvent;
		protected long _duration;

		protected TickingStateStrategyBase(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, long duration)
		{
			_duration = duration;
			_model = model;
			_logic = logic;
			_dataCenter = dataCenter;
			_scheduler = scheduler;

			// Reinit calls the virtual GetEndTime during construction, so an override runs before
			// the derived constructor's body and cannot rely on fields set there.
			Reinit();
		}

		public virtual long GetEndTime()
		{
			return (long)_model.State.endTime;
		}

		private void Reinit()
		{
			StopTimer();
			var isClanMap = _logic.Clan != null && _logic.Clan.map != null && _logic.Clan.map.clanId == _dataCenter.MapModel.ClanMapId;
			var isMyMap = _logic.Data.map.owner == _logic.Data.self.userId;

			if (!(isClanMap || isMyMap))
				return;

			_tickEvent = _scheduler.AddAt(GetEndTime(), OnTick);
		}

		public bool Ticking
		{
			get { return true; }
		}

		public abstract StringsEntry SpeedUpEntry { get; }

		public abstract ButtonEntry ExtraButtonEntry { get; }

		public abstract StringsEntry AbortEntry { get; }

		public void SetDuration(long duration)
		{
			_duration = duration;
		}

		public virtual PlayerResources GetSpeedUpCost()
		{
			var speedupTime = GetRemainingTime();
			return GetSpeedUpCostByTime(speedupTime);
		}

		/// <summary>
		/// The price depends on the time to skip and on GetTotalStateDuration, which subclasses can
		/// override.
		/// </summary>
		public virtual PlayerResources GetSpeedUpCostByTime(long speedupTime)
		{
			var price = _logic.Queries.GetSpeedUpCost(speedupTime, GetTotalStateDuration());
			return PlayerResources.Create(price);
		}

		/// <summary>
		/// With duration 600, end time 1000 and current time 700, remaining is 300 and elapsed is
		/// 300.
		/// </summary>
		public long GetElapsedTime()
		{
			return _duration - GetRemainingTime();
		}

		public long GetRemainingTime()
		{
			return GetEndTime() - _logic.TimeProvider.GetTime();
		}
		
		public long GetDuration()
		{
			return _duration;
		}


		public virtual void SpeedUp()
		{
			StopTimer();
		}

		public virtual void SpeedUpClanMapItem(long time)
		{
			StopTimer();
		}

		private void StopTimer()
		{
			if (_tickEvent != null)
			{
				_tickEvent.Dispose();
				_tickEvent = null;
			}
		}

		public void Dispose()
		{
			StopTimer();
		}

		private void OnTick()
		{
			StopTimer();
			Tick();
		}

		public abstract void Abort();

		protected virtual long GetTotalStateDuration()
		{
			return GetDuration();
		}

		protected abstract void Tick();

	}



}
