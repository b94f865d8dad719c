using System;
using Rambo.Fx.Chest;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using lanvetor.rambo.gameData;

namespace Rambo.SharedLogic
{
    /// <summary>
    /// Opens a chest through the shared logic, or shows results already given (a bought pack),
    /// with the chest reveal; the task is complete when the player closes the reveal. Init one of
    /// the two, then Start.
    /// </summary>
    public class OpenChestTask : IBattleEndRewardAnimationTask
    {
        private readonly ISharedLogic _logic;
        private readonly GuiManager _guiManager;
        private readonly DataCenter _dataCenter;
        private Action<OpenChestManager> _show;

        public OpenChestTask(ISharedLogic logic, GuiManager guiManager, DataCenter dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
            _dataCenter = dataCenter;
        }

        public Action<IBattleEndRewardAnimationTask> Complete { get; set; }

        public Action<IBattleEndRewardAnimationTask> Error { get; set; }

        public int Priority
        {
            get { return 0; }
        }

        /// <summary>
        /// The chest is opened (the OpenChest command runs) when the task starts.
        /// </summary>
        public void InitOpenChest(string chestId)
        {
            _show = manager => manager.OpenChest(chestId);
        }

        public void InitShowPackResult(string packId, OpenChestResult[] results)
        {
            _show = manager => manager.ShowPackResults(packId, results);
        }

        public void Start()
        {
            var manager = new OpenChestManager(_logic, _guiManager, _dataCenter);
            manager.Complete += () =>
            {
                if (Complete != null)
                {
                    Complete(this);
                }
            };
            _show(manager);
        }

        /// <summary>
        /// A reveal once shown is left to the player to close.
        /// </summary>
        public void Stop()
        {
        }
    }
}
