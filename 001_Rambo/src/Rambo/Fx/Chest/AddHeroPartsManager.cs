using Rambo.SharedLogic;
using Rambo.Social;
using lanvetor.rambo.gameData;

namespace Rambo.Fx.Chest
{
    /// <summary>
    /// Shows hero parts granted outside a chest (a contract or daily quest reward) with the chest
    /// effect, without the drum; parts that complete the hero can be shared. It uses the bronze chest's prefab, as the airport's consumable
    /// rewards do.
    /// </summary>
    class AddHeroPartsManager : UiEffectManager<ChestController>
    {
        private const string PrefabChestId = "bronzeChest";

        private readonly ISharedLogic _logic;
        private readonly DataCenter _dataCenter;

        private AddHeroPartsClientResult _result;

        public AddHeroPartsManager(ISharedLogic logic, Gui.GuiManager guiManager, DataCenter dataCenter) : base(guiManager)
        {
            _logic = logic;
            _dataCenter = dataCenter;
        }

        public void Init(AddHeroPartsClientResult result, string sourceId)
        {
            _result = result;
            HeroPartEffectTools.SendStats(result, _logic, sourceId);
            Init(_logic.Defs.chests[PrefabChestId].prefab);
        }

        protected override void OnControllerInited(ChestController controller)
        {
            controller.Init(_logic, _dataCenter, 0, _modal.SetHeroPartsLabel, _modal.SetHeroName, _modal.ShowShareButtons, SetModalClickClose);
            HeroPartEffectTools.InitChestController(_result, controller);
        }

        /// <summary>
        /// The share buttons are shown only when the parts completed the hero: the post is the new
        /// hero's.
        /// </summary>
        protected override void OnShareClick()
        {
            base.OnShareClick();
            FacebookOpenGraph.PostRecruitNewMercStory(_result.defId, new FacebookOpenGraph.ExplicitData
            {
                UI = FacebookOpenGraph.ExplicitData.UIType.new_hero,
                Reason = _result.defId
            });
        }
    }
}
