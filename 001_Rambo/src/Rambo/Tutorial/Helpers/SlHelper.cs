/*
 * Tutorial start actions that go through shared game logic. They skip the current tutorial stage,
 * run an OpenChestTask for the chest named by the action value, or activate a buff and then
 * refresh the shield status on the main screen.
 */
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;

namespace Rambo.Tutorial.Helpers
{
    public class SlHelper : BaseHelper
    {
        private ISharedLogic _logic;
        private GuiManager _guiManager;

        public SlHelper(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager)
            : base(dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
        }

        [ActionHandler(TutorStartActionType.SkipStage)]
        protected void SkipStage(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            _logic.Commands.SkipTutorStage();
        }

        [ActionHandler(TutorStartActionType.OpenChest)]
        protected void OpenChest(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            var task = new OpenChestTask(_logic, _guiManager, _dataCenter);
            // The action value goes to InitOpenChest, which must run before Start.
            task.InitOpenChest(value);
            task.Start();
        }

        [ActionHandler(TutorStartActionType.ActivateBuff)]
        protected void ActivateBuff(string value, System.Collections.Generic.Dictionary<string, string> additionalParams)
        {
            _logic.Commands.ActivateBuff(value, true);
            // After activating the buff, the main screen's shield display is refreshed through
            // TryGet.
            _guiManager.TryGet<ScreenMain>(screen =>
            {
                screen.InitShieldStatus();
            });
        }
    }
}
