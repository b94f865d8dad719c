/*
 * Ticking state for a clan perk-grade research. The end time comes from the clan's perk research
 * record. The strategy offers no dialogs or extra button, and its abort and completion actions do
 * nothing. Speed-up behaviour is inherited unchanged from the base.
 */
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;

namespace Rambo.Models.MapItemTickStateStrategies {

	public class PerkResearchStrategy : TickingStateStrategyBase {

		public PerkResearchStrategy(IMapItemModel model, ISharedLogic logic, DataCenter dataCenter, ITickScheduler scheduler, long duration)
			: base(model, logic, dataCenter, scheduler, duration) {
		}

		public override StringsEntry SpeedUpEntry {
			get { return null; }
		}

		public override StringsEntry AbortEntry {
			get { return null; }
		}

		public override ButtonEntry ExtraButtonEntry {
			get { return null; }
		}
		
		public override void Abort() {
		}


		protected override void Tick() {
		}


		/// <summary>
		/// The end time comes from the clan data, not from the item's model or the given duration.
		/// </summary>
		public override long GetEndTime()
		{
			return (long)_logic.Clan.perkGradeResearch.endTime;
		}
	}
}
