using Elravan.Common;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
    /// <summary>
    /// The academy (training camp) researches units, actions and mines, one at a time. While it
    /// researches it is in the "research" state, whose timer, speed-up and abort act on the item
    /// the research model reports as upgrading.
    /// </summary>
    public class AcademyModel : MapItemModel<TrainingCampDef, TrainingCampLevelDef>
    {
        public const string ResearchState = "research";

        public AcademyModel(MapItem item, TrainingCampDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

        protected override void InitSpecialStateStrategy(MapItemState state)
        {
            if (state.stateId == ResearchState)
            {
                _tickingStateStrategy = new ResearchStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, _dataCenter.ResearchModel.GetUpgradeItemDuration());
            }
        }
    }
}
