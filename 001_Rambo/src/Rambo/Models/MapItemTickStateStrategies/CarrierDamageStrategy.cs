/*
 * Passive timer for a damaged carrier item. It only reports times taken from the model's damage
 * state. It schedules nothing, reports Ticking as false, offers no dialogs or buttons, treats
 * every action as a no-op and returns null costs.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class CarrierDamageStrategy : IDisposable, ITickingStateInfo, ITickingStateStrategy {
        protected readonly IMapItemModel   _model;
        protected readonly ISharedLogic    _logic;
        protected long        _duration;

		public CarrierDamageStrategy(IMapItemModel model, ISharedLogic logic) {
			_model = model;
			_logic = logic;
			// The duration is fixed at construction from the damage window. For example, start
			// 1000 and end 61000 give 60000.
			_duration = (long)(_model.DamageState.endTime - _model.DamageState.startTime);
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
		}

		public void SpeedUpClanMapItem(long time)
		{
		}

		public void Abort() {
		}

		public PlayerResources GetSpeedUpCost() {
			return null;
		}
		
		public virtual PlayerResources GetSpeedUpCostByTime(long speedupTime) {
			return null;
		}

		public bool Ticking {
			get { return false; }
		}

		public void SetDuration(long duration) {
			_duration = duration;
		}

		/// <summary>
		/// Continuing that example at time 31000, remaining is 30000 and elapsed is 30000. After
		/// endTime, remaining goes negative and elapsed exceeds the duration.
		/// </summary>
		public long GetElapsedTime() {
			return _duration - GetRemainingTime();
		}

		public long GetRemainingTime() {
			return (long)_model.DamageState.endTime - _logic.TimeProvider.GetTime();
		}

		public long GetDuration() {
			return _duration;
		}

		public void Dispose() {
		}
	}
}
