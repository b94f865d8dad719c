/*
 * Drives the construction phase of a map item as a ticking state. When the timer ends, the model
 * finishes the building. Speed-up and abort send commands and also report analytics events that
 * carry total and remaining build time in whole seconds. The dialog text for speed-up and abort is
 * built once, in the constructor, from the definition's name.
 */
using System.Linq;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models.MapItemTickStateStrategies {
	public class BuildStrategy: TickingStateStrategyBase {
        private readonly StringsEntry _speedupEntry;
        private readonly StringsEntry _abortEntry;
        private readonly ButtonEntry  _buttonEntry;

        public BuildStrategy(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, int duration) : base(model, logic, dataCenter, scheduler, duration) {
			_speedupEntry = new StringsEntry("speed_up_dialog_label", "build_speed_up_dialog_question", _model.MapItemDef.name);
			_abortEntry = new StringsEntry("abort_build_label", "abort_build_question", _model.MapItemDef.name);
			
			// The extra "add builders" button exists only when the map's first BuildersBaseModel
			// exists and is upgradable; otherwise it stays null.
			var baseBuilder = dataCenter.MapModel.GetMapItems<BuildersBaseModel>().FirstOrDefault();
			if (baseBuilder != null && baseBuilder.IsUpgradable) {
				_buttonEntry = new ButtonEntry("add_builders_button", "builder");
			}
		}

		public override StringsEntry SpeedUpEntry {
			get { return _speedupEntry; }
		}

		/// <summary>
		/// The remaining time and the cost are read before the command is sent, so the event
		/// describes the state before the speed-up. Times appear to be milliseconds: a remaining
		/// 90,500 becomes 90 through long integer division.
		/// </summary>
		public override void SpeedUp() {
			base.SpeedUp();

			var elapsedTime = GetRemainingTime() / 1000;
			var cost = GetSpeedUpCost();
			_logic.Commands.SpeedUpMapItemBuilding(_model.ItemId);

			var stats = MellanoStats.CreateEvent<BuildingSpeedUpEvent>();
			stats.BuildingName = _model.DefId;
			stats.MarketType = _model.MapItemDef.marketType;
			stats.BuildTime = (int) (_duration / 1000);
			stats.RemainingBuildTime = (int) elapsedTime;
			stats.SpeedUpCost = cost.GetResource("real");
			MellanoStats.SendEvent(stats);
		}

		/// <summary>
		/// Clan variant of the speed-up, which shortens the state by the given time through the
		/// clan manager. The cost is priced for that time rather than for the full remainder.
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
			get { return _abortEntry; }
		}

		/// <summary>
		/// The abort is carried out through the model itself rather than through a shared-logic
		/// command. The event has no cost field.
		/// </summary>
		public override void Abort() {
			var elapsedTime = GetRemainingTime() / 1000;
			_model.AbortMapItemBuilding();
			var stats = MellanoStats.CreateEvent<BuildingAbortEvent>();
			stats.BuildingName = _model.DefId;
			stats.MarketType = _model.MapItemDef.marketType;
			stats.BuildTime = (int) (_duration / 1000);
			stats.RemainingBuildTime = (int)elapsedTime;
			MellanoStats.SendEvent(stats);
		}

        public override ButtonEntry ExtraButtonEntry {
			get { return _buttonEntry; }
		}

		/// <summary>
		/// Completion action for the state, which marks the building finished on the model.
		/// </summary>
		protected override void Tick() {
			_model.FinishMapItemBuilding();
		}

		/// <summary>
		/// A definition without a buildDuration yields 0.
		/// </summary>
		protected override long GetTotalStateDuration() {
			var duration = _model.MapItemDef.buildDuration.GetValueOrDefault();
			return duration;
		}
	}
}
