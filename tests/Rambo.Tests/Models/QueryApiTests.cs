using System.Collections.Generic;
using lanvetor;
using Rambo.Tests.SharedLogic;
using Xunit;

namespace Rambo.Tests.Models
{
    public class QueryApiTests
    {
        /// <summary>
        /// The price the client shows for a shortfall (MapItemLocation.ProcessPurchasing asks
        /// Queries.GetResourcesCost) is what the build command charges when it spends real on it.
        /// </summary>
        [Fact]
        public void ResourcesCostIsWhatBuyingWithRealCharges()
        {
            var context = LogicFixture.Create();
            var queries = new QueryAPI(new rambo.Queries(context));
            // A player who holds less iron than the training ground's 500.
            context.storage._set(new haxe.root.Array<object>(new object[] { "self", "player", "resources", "iron" }), 400);
            int ironShort = 500 - LogicFixture.Resource(context, "iron");
            int realBefore = LogicFixture.Resource(context, "real");

            Dictionary<string, int> price = queries.GetResourcesCost(new Dictionary<string, int> { { "iron", ironShort } });
            LogicFixture.Execute(context, 1000, "buyMapItem", "trainingGround", 10, 10, true);

            Assert.Equal(new[] { "real" }, price.Keys);
            Assert.True(price["real"] > 0);
            Assert.Equal(realBefore - price["real"], LogicFixture.Resource(context, "real"));
            Assert.Equal(0, LogicFixture.Resource(context, "iron"));
        }
    }
}
