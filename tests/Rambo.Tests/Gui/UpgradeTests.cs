using System.Linq;
using Elravan.Gui;
using Rambo.Gui.Controllers;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tutorial;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>The upgrade dialog of a building on the base, opened as its map menu's upgrade button opens it.</summary>
    [Collection("Server")]
    public class UpgradeTests
    {
        private readonly ServerFixture _server;

        public UpgradeTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheHeadquartersUpgradeDialogStartsItsUpgrade()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.DataCenter.MapModel.HeadquartersModel;
                var dialog = game.GuiManager.Show<UpgradeDialog>(DisplayMode.Hiding, true);
                dialog.Init(headquarters);
                Assert.True(GuiSteps.Get<Button>(dialog, "_upgradeButton").gameObject.activeSelf);

                GuiSteps.Click(dialog, "OnUpgradeClicked");
                game.Sync();
                Assert.Null(game.GuiManager.TryGet<UpgradeDialog>());
                Assert.Equal("upgrade", headquarters.State.stateId);
                Assert.Contains("startMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }

        [Fact]
        public void AnUpgradeIsSpedUpFromTheBuildingsMenuForRealCurrency()
        {
            using (var game = new StartedGame(_server))
            {
                var headquarters = game.DataCenter.MapModel.HeadquartersModel;
                headquarters.Upgrade(false, false);
                var view = game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single();
                ExecuteEvents.Execute(view.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                game.RunFrames(2);

                var speedUp = GameObject.Find("Button_SpeedUp").GetComponent<MapItemMenuButton>();
                GuiSteps.Get<SpecialButton>(speedUp, "_button").onClick.Invoke();
                var dialog = game.GuiManager.TryGet<SimpleDialog>();
                dialog.OnOk();
                game.Sync();
                Assert.Equal(1, headquarters.Level);
                Assert.True(game.DataCenter.PlayerModel.Resources.GetResource("real") < 50);
                Assert.Contains("speedUpMapItemUpgrade", GuiSteps.ServerCommands(game));
            }
        }
    }
}