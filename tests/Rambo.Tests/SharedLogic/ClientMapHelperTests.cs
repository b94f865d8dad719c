/*
 * Checks the spatial lookup of map items in ClientMapHelper: radius queries must follow adds,
 * moves and removes.
 */
using Xunit;

namespace Rambo.Tests.SharedLogic
{
    public class ClientMapHelperTests
    {
        [Fact]
        public void ItemsAreFoundInARadiusAfterAddsMovesAndRemoves()
        {
            var helper = new rambo.ClientMapHelper();
            helper.addItem(1, 2, 10, 10);
            helper.addItem(2, 2, 40, 40);
            helper.addItem(3, 2, 12, 11);

            // The radius is given in hundredths of a cell: 500 is five cells.
            Assert.Equal(new[] { 1, 3 }, Sorted(helper.getItemsInRadius(10, 10, 500)));

            helper.moveItem(2, 11, 9);
            helper.removeItem(3);

            Assert.Equal(new[] { 1, 2 }, Sorted(helper.getItemsInRadius(10, 10, 500)));
            // A zero radius at the origin is expected to return every remaining item.
            Assert.Equal(new[] { 1, 2 }, Sorted(helper.getItemsInRadius(0, 0, 0)));
        }

        private static int[] Sorted(int[] ids)
        {
            System.Array.Sort(ids);
            return ids;
        }
    }
}
