/*
 * Covers the clan perk research flow. A clan is created, the carrier restored and 200 bucks
 * donated. The leader then opens the laboratory from the club's menu and opens the storage perk.
 * The research is started there and finished with a paid speed-up. The checks cover the research
 * cost taken from the clan bank, the perk's entry in the player's data and the raised wood
 * capacity.
 */
using System.Linq;
using Rambo.Gui.Controllers;
using Rambo.Tests.Gui;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Rambo.Tests.Views;
using Rambo.Views;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ClanPerksTests
    {
        private readonly ServerFixture _server;

        public ClanPerksTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TheLeaderResearchesAPerkInTheClubAndSpeedsItUp()
        {
            using (var game = new StartedGame(_server))
            {
                ClanSteps.CreateClan(game);
                ClanSteps.RestoreCarrier(game);
                // The 200 bucks cover the research; 100 are left after it starts.
                ClanSteps.Donate(game, ("bucks", 200));
                // The club's laboratory button opens the perk trees; a pack tapped there opens its window.
                ViewSteps.PressMenuButton(game, game.DataCenter.MapView.GetMapItemViews().OfType<ClanClubView>().Single(), "Research");
                Assert.Equal("Economy", GuiSteps.Get<UnityEngine.UI.Text>(game.GuiManager.TryGet<LaboratoryWindow>(), "_tabTitle").text);
                // OnPackTap is invoked by name with the pack id "storage".
                GuiSteps.Click(game.GuiManager.TryGet<LaboratoryWindow>(), "OnPackTap", "storage");
                var window = game.GuiManager.TryGet<LaboratoryPerkWindow>();
                Assert.Equal("The clan's storage holds more wood", GuiSteps.Get<UnityEngine.UI.Text>(window, "_descriptionText").text);
                Assert.DoesNotContain("unknown perkType", Elravan.Log.Logger.Instance.GetCurSessionLog()); // its details have their icon

                window.OnUpgrade();
                // A non-null perkGradeResearch marks research in progress; the wait below uses its
                // return to null as completion.
                game.RunUntil(() => game.Logic.Clan.perkGradeResearch != null);
                Assert.Equal(100, game.DataCenter.ClanManager.GetResource("bucks"));
                Assert.True(game.DataCenter.ClanManager.GetPerkResearchTimeLeft() > 0);

                // The second speed-up button finishes the hour's research.
                var real = game.DataCenter.PlayerModel.GetResource("real");
                // Index 1 is the second speed-up button; the SimpleDialog's OK confirms the gold
                // payment.
                window.OnSpeedup(1);
                game.GuiManager.TryGet<SimpleDialog>().OnOk();
                game.RunUntil(() => game.Logic.Clan.perkGradeResearch == null);
                Assert.Equal(0, game.Logic.Data.self.clanPerksTrees["economy"]["storage"]);
                Assert.True(game.DataCenter.PlayerModel.GetResource("real") < real);
                // The finished storage perk raises the clan's wood capacity to 5500.
                Assert.Equal(5500, game.DataCenter.ClanManager.GetResourceCapacity("wood"));
            }
        }
    }
}
