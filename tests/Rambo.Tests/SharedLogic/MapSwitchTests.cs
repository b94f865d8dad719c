/*
 * Checks that server changes apply to a context's storage. It also checks that switching to
 * another player's map replaces "map" and adds "owner" until switchToSelf restores the player's
 * own state. While the other map is shown, it is not the primary owned map and building commands
 * throw.
 */
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class MapSwitchTests
    {
        [Fact]
        public void ServerChangesApplyAndAnotherMapIsShownUntilTheOwnComesBack()
        {
            var context = LogicFixture.Create();
            // The second change carries no value, and the test expects that to clear the field.
            Array changes = context.applyChanges((Array)haxe.Json.parse("[{\"path\":[\"self\",\"player\",\"rating\"],\"value\":42},{\"path\":[\"self\",\"randomSeed\"]}]"));

            Assert.Equal(2, changes.length);
            Assert.Equal(42, Runtime.toInt(LogicFixture.Get(context, "self", "player", "rating")));
            Assert.Null(LogicFixture.Get(context, "self", "randomSeed"));

            // Taken before the switch so the player's own state can be handed back to
            // switchToSelf.
            object own = LogicFixture.NewState();
            context.switchToOther(haxe.Json.parse("{\"map\":{\"id\":\"base_u2\",\"owner\":\"u2\",\"lastItemId\":1,\"items\":{}},\"owner\":{\"userId\":\"u2\"}}"));

            Assert.Equal("base_u2", Runtime.toString(LogicFixture.Get(context, "map", "id")));
            Assert.Equal("u2", Runtime.toString(LogicFixture.Get(context, "owner", "userId")));
            Assert.False(new rambo.Queries(context).isPrimaryOwnedMap());
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 1000, "buyMapItem", "woodGenerator", 5, 5, false));

            Array back = context.switchToSelf(own);
            // switchToSelf returns the changes it made, and the first of them has the Set tag.
            Assert.Equal("Set", ((elravan.core.Change)back.__get(0)).getTag());
            Assert.Equal("base_u1", Runtime.toString(LogicFixture.Get(context, "map", "id")));
            Assert.Null(LogicFixture.Get(context, "owner"));
        }
    }
}
