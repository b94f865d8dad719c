/*
 * Checks restrictions and costs read from definition shapes: a unit upgrade that is gated on an
 * open global map cell, and a black market lot that costs resources and grants an item.
 */
using haxe.lang;
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class DefShapeTests
    {
        [Fact]
        public void AnOpenCellRestrictionNamesItsCellByIdAndIsMetOnceTheCellIsOpen()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "startUnitUpgrade", "rifleman", false, false);
            LogicFixture.Execute(context, 601000, "finishUnitUpgrade", "rifleman");

            // After the first rifleman upgrade, the next one is refused, and the message names the
            // openCell restriction.
            var refused = Assert.Throws<HaxeException>(() => LogicFixture.Execute(context, 602000, "startUnitUpgrade", "rifleman", false, false));
            Assert.Contains("openCell", refused.Message);

            // Adding c1 to globalMap.openCells meets the restriction; the cell's value is an empty
            // object.
            context.storage._set(new haxe.root.Array<object>(new object[] { "self", "globalMap", "openCells", "c1" }), new DynamicObject());
            LogicFixture.Execute(context, 603000, "startUnitUpgrade", "rifleman", false, false);
            Assert.Equal("upgrade", Runtime.toString(LogicFixture.Get(context, "self", "units", "rifleman", "stateId")));
        }

        [Fact]
        public void BuyingABlackMarketLotSpendsItsResourcesCostAndGivesItsItem()
        {
            var context = LogicFixture.Create();
            LogicFixture.Execute(context, 1000, "refreshBlackMarket", false);
            LogicFixture.Execute(context, 1000, "buyBlackMarketItem", "smallBoostLot", 1, false);

            // Once the market is refreshed, the lot costs bucks (leaving 900), grants one
            // smallBoost and is counted once as bought in blackMarketState.
            Assert.Equal(900, LogicFixture.Resource(context, "bucks"));
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "heroBoostConsumables", "smallBoost")));
            Assert.Equal(1, Runtime.toInt(LogicFixture.Get(context, "self", "blackMarketState", "items", "smallBoostLot")));
        }
    }
}
