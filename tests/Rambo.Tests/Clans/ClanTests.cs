using Rambo.Tests.Server;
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
            using (var game = new Start.StartedGame(_server))
            {
                var name = ClanSteps.CreateClan(game);

                Assert.Equal(name, game.Logic.Clan.name);
                Assert.Contains("createClan", _server.Host.GetPlayer(game.Logic.Data.self.userId).Commands);
            }
        }
    }
}
