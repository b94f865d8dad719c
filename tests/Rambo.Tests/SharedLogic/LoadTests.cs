/*
 * Checks loading of the shared logic: a player group patches the definitions, the starting state
 * and build id are present, and added services are stored by storeServices.
 */
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class LoadTests
    {
        [Fact]
        public void DefinitionsArePatchedForThePlayersGroupAndStateAndServicesLoad()
        {
            var plain = LogicFixture.Create();
            var patched = LogicFixture.Create("cheapWood");

            Assert.Equal(200, Runtime.toInt(plain.defs._get(new Array<object>(new object[] { "mapItems", "woodGenerator", "buildCost", "wood" }))));
            // The cheapWood patch lowers the woodGenerator's wood cost from 200 to 50.
            Assert.Equal(50, Runtime.toInt(patched.defs._get(new Array<object>(new object[] { "mapItems", "woodGenerator", "buildCost", "wood" }))));
            Assert.Equal("u1", Runtime.toString(LogicFixture.Get(patched, "self", "userId")));
            Assert.False(string.IsNullOrEmpty(rambo.Context.getBuildId()));

            patched.addServices((Array)haxe.Json.parse("[{\"id\":\"svc_1\",\"type\":\"payment\",\"data\":{\"productId\":\"com.rambo.real_small\",\"usdPrice\":\"5\"}}]"));
            // The services appear under self.services, keyed by id, once storeServices runs.
            LogicFixture.Execute(patched, 1000, "storeServices");

            Assert.Equal("payment", Runtime.toString(LogicFixture.Get(patched, "self", "services", "svc_1", "type")));
        }
    }
}
