/*
 * Drives the upgrade phase of a map item as a ticking state. When the timer ends, the model
 * finishes the upgrade. The total duration comes from the current level definition's upgrade
 * entry. Speed-up and abort send shared-logic commands and report analytics events with total and
 * remaining times in whole seconds, and a clan speed-up goes through the clan manager. The "add
 * builders" button is offered on the same condition as during construction.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class UpgradeStrategy : TickingStateStrategyBase {
        private ButtonEntry _buttonEntry;

        public UpgradeStrategy(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, int duration): base(model, logic, dataCenter, scheduler, duration) {
            var baseBuilder = dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
            // The button appears only if the first BuildersBaseModel on the map exists and is
            // upgradable; otherwise ExtraButtonEntry returns null.
            if (baseBuilder != null && baseBuilder.IsUpgradable) {
                _buttonEntry = new ButtonEntry("add_builders_button", "builder");
            }
        }

		public override StringsEntry SpeedUpEntry {
			get { return new StringsEntry("speed_up_dialog_label", "upgrade_speed_up_dialog_question", _model.MapItemDef.name); }
		}

        /// <summary>
        /// Remaining time and cost are captured before the speed-up command, so the event records
        /// the state beforehand. For example, a remaining 45,999 gives 45 seconds.
        /// </summary>
        public override void SpeedUp() {
            base.SpeedUp();
            var elapsedTime = GetRemainingTime() / 1000;
            var cost = GetSpeedUpCost();
            _logic.Commands.SpeedUpMapItemUpgrade(_model.ItemId);

            var stats = MellanoStats.CreateEvent<UpgradeSpeedUpEvent>();
            stats.BuildingName = _model.DefId;
            stats.MarketType = _model.MapItemDef.marketType;
            stats.UpgradeTime = (int)(_duration / 1000);
            stats.RemainingUpgradeTime = (int)elapsedTime;
            stats.SpeedUpCost = cost.GetResource("real");
            MellanoStats.SendEvent(stats);
        }

		/// <summary>
		/// The clan speed-up prices only the given time and reports a BuildingSpeedUpEvent using
		/// its build-time fields, not the upgrade event used by SpeedUp.
		/// </summary>
		public override void SpeedUpClanMapItem(long time) {
			base.SpeedUpClanMapItem(time);

			var elapsedTime = GetRemainingTime() / 1000;
			var cost = GetSpeedUpCostByTime(time);
            _dataCenter.ClanManager.SpeedupClanMapItemState(_model.ItemId, time);

			var stats = MellanoStats.CreateEvent<BuildingSpeedUpEvent>();
			stats.BuildingName = _model.DefId;
			stats.MarketType = _model.MapItemDef.marketType;
			stats.BuildTime = (int) (_duration / 1000);
			stats.RemainingBuildTime = (int) elapsedTime;
			stats.SpeedUpCost = cost.GetResource("real");
			MellanoStats.SendEvent(stats);
		}

		public override StringsEntry AbortEntry {
			get { return new StringsEntry("abort_upgrade_label", "abort_upgrade_question", _model.MapItemDef.name); }
		}

		/// <summary>
		/// Unlike BuildStrategy, the abort goes through a shared-logic command rather than a method
		/// on the model. The event has no cost field.
		/// </summary>
		public override void Abort() {
			var elapsedTime = GetRemainingTime() / 1000;
			_logic.Commands.AbortMapItemUpgrade(_model.ItemId);

			var stats = MellanoStats.CreateEvent<UpgradeAbortEvent>();
			stats.BuildingName = _model.DefId;
			stats.MarketType = _model.MapItemDef.marketType;
			stats.UpgradeTime = (int)(_duration / 1000);
			stats.RemainingUpgradeTime = (int)elapsedTime;
			MellanoStats.SendEvent(stats);
		}

        public override ButtonEntry ExtraButtonEntry {
			get { return _buttonEntry; }
		}


		/// <summary>
		/// Completion action for the state, which marks the upgrade finished on the model.
		/// </summary>
		protected override void Tick() {
			_model.FinishMapItemUpgrade();
		}

		/// <summary>
		/// Reads the duration from the level definition the model currently points to.
		/// </summary>
		protected override long GetTotalStateDuration() {
			var duration = _model.MapItemLevelDef.upgrade.duration;
			return duration;
		}
	}
}
