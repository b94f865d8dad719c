/*
 * Checks that change paths given as stacks reach the right field of a client data tree through
 * Dispatch and raise its change event. The first test replays, on a fresh GameData, each change a
 * buyMapItem command returns from the shared logic; the other two dispatch one nested path by hand
 * into a GameData or a GetClanServiceData reply.
 */
using System.Collections.Generic;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class DispatchTests
    {
        [Fact]
        public void ACommandsChangesKeepTheClientDataInStep()
        {
            var context = LogicFixture.Create();
            var data = new lanvetor.rambo.gameData.GameData(LogicFixture.NewState());
            int? wood = null;
            // Subscribed before any change is replayed, so it holds the last wood value
            // dispatched, or null if none was.
            data.self.player.resources.ItemChanged += (name, value) => { if (name == "wood") wood = value; };

            object result = LogicFixture.Execute(context, 1000, "buyMapItem", "woodGenerator", 5, 5, false);
            var changes = (Array)Reflect.field(result, "changes");
            for (int i = 0; i < changes.length; i++)
            {
                var change = (elravan.core.Change)changes.__get(i);
                var path = (Array)change.@params.__get(0);
                // The path is pushed from its end, so its first element is on top and is popped
                // first.
                var stack = new Stack<string>();
                for (int j = path.length; j-- > 0;)
                    stack.Push((string)path.__get(j));
                // Only a Set change carries a value, at params[1]; every other tag is dispatched
                // with null.
                data.Dispatch(stack, change.getTag() == "Set" ? change.@params.__get(1) : null);
            }

            Assert.Equal(800, wood);
            Assert.Equal("building", data.map.items[5].state.stateId);
            Assert.Equal(1, data.self.options.lastCommandId);
        }

        [Fact]
        public void ACurrentBattleTakesANestedChangeToItsCell()
        {
            var data = new lanvetor.rambo.gameData.GameData(LogicFixture.NewState());
            // The nested object goes in first, so currentBattle exists before its event is
            // subscribed to.
            data.Dispatch(new Stack<string>(new[] { "currentBattle", "self" }), haxe.Json.parse("{\"cellId\":\"3_4\"}"));
            string cell = null;
            data.self.currentBattle.cellIdChanged += value => cell = value;

            // A Stack built from an array pushes in order, so "self" is on top: the path reads
            // self, then currentBattle, then cellId.
            Assert.True(data.Dispatch(new Stack<string>(new[] { "cellId", "currentBattle", "self" }), "5_6"));

            Assert.Equal("5_6", cell);
            Assert.Equal("5_6", data.self.currentBattle.cellId);
        }

        [Fact]
        public void AGetClanReplyTakesANestedChangeToItsPurpose()
        {
            var reply = new lanvetor.rambo.gameData.GetClanServiceData(haxe.Json.parse(
                "{\"clanId\":\"clan1\",\"purpose\":{\"joinClanSuccess\":false},\"data\":{\"id\":\"clan1\",\"version\":1,\"creationTime\":0,\"matchmakingRating\":0,\"resources\":{},\"resourceLimits\":{}}}"));
            bool? joined = null;
            reply.purpose.joinClanSuccessChanged += value => joined = value;

            Assert.True(reply.Dispatch(new Stack<string>(new[] { "joinClanSuccess", "purpose" }), true));

            Assert.True(joined);
            Assert.True(reply.purpose.joinClanSuccess);
        }
    }
}
