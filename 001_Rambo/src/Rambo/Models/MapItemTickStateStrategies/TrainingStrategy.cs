/*
 * Ticking state for unit training in a training-ground item. Speed-up, abort and the timer's
 * completion each send a shared-logic command with the item's id. The dialog text names the unit
 * being trained, when one can be found.
 */
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class TrainingStrategy : TickingStateStrategyBase {

		public TrainingStrategy(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, int duration) : base(model, logic, dataCenter, scheduler, duration) {
		}

		public override StringsEntry SpeedUpEntry {
			get { return new StringsEntry("speed_up_dialog_label", "training_speed_up_dialog_question", GetObjectName()); }
		}

		public override void SpeedUp() {
            base.SpeedUp();
            _logic.Commands.SpeedUpTraining(_model.ItemId);
		}

		public override StringsEntry AbortEntry
        {
			get { return new StringsEntry("abort_training_label", "abort_training_question", GetObjectName()); }
		}

        public override void Abort() {
            _logic.Commands.AbortTraining(_model.ItemId);
		}

		public override ButtonEntry ExtraButtonEntry {
			get { return null; }
		}

        /// <summary>
        /// On each timer completion it asks the shared logic to update the item's units rather than
        /// ending a state directly.
        /// </summary>
        protected override void Tick() {
			_logic.Commands.UpdateUnits(_model.ItemId);
		}

        /// <summary>
        /// Returns an empty string when the model is not a TrainingGroundModel or its UnitDefId is
        /// not in the unit definitions.
        /// </summary>
        private string GetObjectName() {
			var trainingModel = _model as TrainingGroundModel;
			if (trainingModel != null && _logic.Defs.units.ContainsKey(trainingModel.UnitDefId)) {
				return _logic.Defs.units[trainingModel.UnitDefId].name;
			}
			return string.Empty;
		}

        /// <summary>
        /// Requires the model to be a TrainingGroundModel, since the cast result is used without a
        /// null check.
        /// </summary>
        public override PlayerResources GetSpeedUpCost()
        {
            return (_model as TrainingGroundModel).GetTrainingSpeedUpCost();
        }
    }
}
