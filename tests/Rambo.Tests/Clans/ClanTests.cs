using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Clans;
using Rambo.Tests.Server;
using Rambo.Tests.Start;
using Elravan.Gui;
using Xunit;

namespace Rambo.Tests.Clans
{
    [Collection("Server")]
    public class ClanTests
    {
        private readonly ServerFixture _server;

        public ClanTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void CreatesAClanFromTheClanDialog()
        {
            using (var game = new StartedGame(_server))
            {
                var dialog = game.GuiManager.Show<ClanDialog>(DisplayMode.AddAbove);
                dialog.Init();
                dialog.OnAllianceClicked();
                var create = ClanSteps.Field<object>(dialog, "_editClan");
                ClanSteps.Field<CustomInputField>(create, "_nameField").Text = "Wolves";
                ClanSteps.Call(create, "OnUpdateClicked");
                game.Sync();
                game.RunUntil(() => game.Logic.Clan != null);

                Assert.Equal("Wolves", game.Logic.Clan.name);
            }
        }
    }
}
