using System.Collections.Generic;
using Rambo.Models;
using Xunit;

namespace Rambo.Tests.Models
{
    public class PlayerResourcesTests
    {
        /// <summary>
        /// ResourceSpendTool refuses a purchase on this check: the costs count together, the
        /// deficit holds only what falls short, by how much, and a missing resource counts as 0.
        /// </summary>
        [Fact]
        public void SeveralCostsAreCheckedTogetherAndTheDeficitHoldsOnlyTheShortfall()
        {
            var held = PlayerResources.Create(new Dictionary<string, int> { { "wood", 300 }, { "stone", 50 } });
            var build = PlayerResources.Create(new Dictionary<string, int> { { "wood", 200 }, { "stone", 50 } });
            var upgrade = PlayerResources.Create(new Dictionary<string, int> { { "wood", 150 }, { "iron", 10 } });

            PlayerResources deficit;
            Assert.True(held.IsEnough(new[] { build }, out deficit));
            Assert.Empty(deficit.GetData());

            Assert.False(held.IsEnough(new[] { build, upgrade }, out deficit));
            Assert.Equal(new Dictionary<string, int> { { "wood", 50 }, { "iron", 10 } }, deficit.GetData());

            var afterBuying = held - build + deficit;
            Assert.Equal(150, afterBuying["wood"]);
            Assert.Equal(0, afterBuying["stone"]);
            Assert.True(afterBuying.IsEnough(upgrade - deficit));
        }
    }
}
