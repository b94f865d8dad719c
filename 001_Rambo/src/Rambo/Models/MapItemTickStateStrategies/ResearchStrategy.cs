/*
 * Ticking state for a research upgrade. It hands speed-up, abort and completion to the data
 * center's research model, using its Try methods. The dialog text names whichever item the
 * research model reports as upgrading.
 */
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class ResearchStrategy : TickingStateStrategyBase {

		public ResearchStrategy(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, int duration)
			: base(model, logic, dataCenter, scheduler, duration) {
		}

		public override StringsEntry SpeedUpEntry {
			// A new entry is built on each read, so the name shown follows the item being upgraded
			// at that moment.
			get { return new StringsEntry("speed_up_dialog_label", "research_speed_up_dialog_question", GetObjectName()); }
		}

		/// <summary>
		/// Runs the base speed-up first and then asks the research model to finish the upgrade
		/// early.
		/// </summary>
		public override void SpeedUp() {
			base.SpeedUp();
			_dataCenter.ResearchModel.TrySpeedUpUpgrade();
		}

		public override StringsEntry AbortEntry {
			get { return new StringsEntry("abort_research_label", "abort_research_question", GetObjectName()); }
		}

        public override ButtonEntry ExtraButtonEntry {
			get { return null; }
		}

		private string GetObjectName() {
			return _dataCenter.ResearchModel.GetUpgradingItemName();
		}
		
		public override void Abort() {
			_dataCenter.ResearchModel.TryAbortUpgrade();
		}


		/// <summary>
		/// When the timer ends, it asks the research model to try finishing the current upgrade.
		/// </summary>
		protected override void Tick() {
			_dataCenter.ResearchModel.TryFinishUpgrade();
		}
	}
}
