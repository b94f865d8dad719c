/*
 * Drives a LogicFixture context with no server. It redeems a payment service result once, claims
 * invite rewards once each, and runs queries on levels, limits and costs against the shipped
 * definitions. Commands run through Execute with rising times, and a repeated or unearned claim
 * throws a HaxeException out of the logic.
 */
using haxe.lang;
using haxe.root;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class ServiceAndQueryTests
    {
        [Fact]
        public void AStoredPaymentResultIsUsedOnceAndGivesItsResources()
        {
            var context = LogicFixture.Create();
            context.addServices((Array)haxe.Json.parse("[{\"id\":\"svc_7\",\"type\":\"payment\",\"data\":{\"productId\":\"com.rambo.real_small\",\"usdPrice\":\"5\"}}]"));
            // storeServices runs after addServices, so the service is in self.services before
            // useServiceResult looks it up.
            LogicFixture.Execute(context, 1000, "storeServices");

            object result = LogicFixture.Execute(context, 2000, "useServiceResult", "svc_7");

            // The payment's resources give the player 150 real.
            Assert.Equal(150, LogicFixture.Resource(context, "real"));
            Assert.Null(LogicFixture.Get(context, "self", "services", "svc_7"));
            // The command result is a dynamic object, and its changesDescription string names the
            // UseService change.
            Assert.Contains("UseService", (string)Reflect.field(result, "changesDescription"));
            // The service entry is gone after the first use, so using it again throws.
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 3000, "useServiceResult", "svc_7"));
        }

        [Fact]
        public void InviteRewardsAreClaimedOnceEachWhenEarned()
        {
            var context = LogicFixture.Create();
            var queries = new rambo.Queries(context);
            // Friend a reached invites.rewardLevel, friend b only registered.
            context.storage._set(new Array<object>(new object[] { "self", "invites" }), haxe.Json.parse("{\"users\":{\"a\":1,\"b\":0},\"claimedRewards\":[],\"inviters\":[]}"));
            Assert.Equal(1, queries.getRegisterRewardCount());
            Assert.Equal(1, queries.getLevelRewardCount());

            // The register reward is claimed by index and the level reward by friend id.
            LogicFixture.Execute(context, 1000, "claimRegisterReward", 0);
            LogicFixture.Execute(context, 2000, "claimLevelReward", "a");

            // The two rewards together give 60 real and one wooden chest; a's count moves from 1
            // to 2, which marks it as claimed.
            Assert.Equal(60, LogicFixture.Resource(context, "real"));
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "chests", "wooden")));
            Assert.Equal(2, Runtime.toInt(LogicFixture.Get(context, "self", "invites", "users", "a")));
            Assert.Equal(0, queries.getRegisterRewardCount() + queries.getLevelRewardCount());
            // Index 0 is already claimed and only one register reward was earned, so both indexes
            // throw; b never earned a level reward.
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 3000, "claimRegisterReward", 0));
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 3000, "claimRegisterReward", 1));
            Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 3000, "claimLevelReward", "b"));
        }

        [Fact]
        public void QueriesReadLevelsPricesAndLimitsFromTheState()
        {
            var context = LogicFixture.Create();
            var queries = new rambo.Queries(context);

            // getLevel maps an amount to a level through the definitions: 24 gives 0 and 150 gives
            // 2.
            Assert.Equal(0, queries.getLevel(24));
            Assert.Equal(2, queries.getLevel(150));
            Assert.Equal(5000, queries.getResourceLimit("wood"));
            Assert.Equal(1, Runtime.toInt(Reflect.field(queries.getResourcesCost(haxe.Json.parse("{\"wood\":100}")), "real")));
            // Speeding up 3600000 ms, with the same value passed for both arguments, costs 20
            // real.
            Assert.Equal(20, Runtime.toInt(Reflect.field(queries.getSpeedUpCost(3600000, 3600000), "real")));
            Assert.True(queries.isPrimaryOwnedMap());
        }
    }
}
