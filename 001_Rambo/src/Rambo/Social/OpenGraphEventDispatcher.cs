using Rambo.SharedLogic;

namespace Rambo.Social
{
    /// <summary>
    /// Tells Facebook of the player's progress as it happens: a headquarters upgrade and a new
    /// player level become feed stories (posted only while the player is signed in to Facebook).
    /// </summary>
    public class OpenGraphEventDispatcher
    {
        private readonly DataCenter _dataCenter;

        public OpenGraphEventDispatcher(ISharedLogic logic, DataCenter dataCenter)
        {
            _dataCenter = dataCenter;
        }

        public void Init()
        {
            _dataCenter.MapModel.HeadquartersLevelChanged += FacebookOpenGraph.PostUpgradeHeadquartersStory;
            _dataCenter.PlayerModel.LevelChanged += FacebookOpenGraph.PostLevelUpStory;
        }
    }
}
