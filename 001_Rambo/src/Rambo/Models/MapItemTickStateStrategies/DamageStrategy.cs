/*
 * Timer for a damaged map item that clears the damage when it ends. The constructor schedules
 * OnTick at the damage end time. When that callback fires, it cancels the scheduled event and
 * sends ClearMapItemDamage. Speed-up, clan speed-up, abort and Dispose only cancel the scheduled
 * event and do not clear the damage themselves.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class DamageStrategy : IDisposable, ITickingStateInfo, ITickingStateStrategy {
        protected readonly IMapItemModel   _model;
        protected readonly ISharedLogic    _logic;
        protected readonly ITickScheduler  _scheduler;
        protected readonly ITickEvent      _tickEvent;
        protected long        _duration;

		public DamageStrategy(IMapItemModel model, ISharedLogic logic, ITickScheduler scheduler) {
			_model = model;
			_logic = logic;
			_scheduler = scheduler;
			_duration = (long)(_model.DamageState.endTime - _model.DamageState.startTime);
			// The returned handle is what StopTimer disposes; once it is disposed, OnTick will not
			// be called.
			_tickEvent = _scheduler.AddAt(_model.DamageState.endTime, OnTick);
		}

		public StringsEntry SpeedUpEntry {
			get { return null; }
		}

		public ButtonEntry ExtraButtonEntry {
			get { return null; }
		}

		public StringsEntry AbortEntry {
			get { return null; }
		}

		public void SpeedUp() {
			StopTimer();
		}

		public void SpeedUpClanMapItem(long time) {
			StopTimer();
		}

		public void Abort() {
			StopTimer();
		}

		public PlayerResources GetSpeedUpCost() {
			return null;
		}
		
		public virtual PlayerResources GetSpeedUpCostByTime(long speedupTime) {
			return null;
		}

		/// <summary>
		/// Reports as ticking even though no speed-up or abort dialogs are offered.
		/// </summary>
		public bool Ticking {
			get { return true; }
		}

		public void SetDuration(long duration) {
			_duration = duration;
		}

		public long GetElapsedTime() {
			return _duration - GetRemainingTime();
		}

		/// <summary>
		/// Measured against the damage state's end time, not against _duration, so SetDuration
		/// changes the elapsed time but not the remaining time.
		/// </summary>
		public long GetRemainingTime() {
			return (long)_model.DamageState.endTime - _logic.TimeProvider.GetTime();
		}

		public long GetDuration() {
			return _duration;
		}

		private void StopTimer() {
			_tickEvent.Dispose();
		}

		public void Dispose() {
			 StopTimer();
		}

		/// <summary>
		/// Stops the timer before sending the command, so this callback runs once per scheduled
		/// event.
		/// </summary>
		private void OnTick() {
			StopTimer();
			_logic.Commands.ClearMapItemDamage(_model.ItemId);
		}
	}
}
