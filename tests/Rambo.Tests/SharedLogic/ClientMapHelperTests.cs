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
            Assert.Equal(new[] { 1, 2 }, Sorted(helper.getItemsInRadius(0, 0, 0)));
        }

        [Fact]
        public void AnItemAtTheMapCornerIsFoundAsOneElsewhere()
        {
            var helper = new rambo.ClientMapHelper();
            helper.addItem(1, 2, 0, 0);
            helper.addItem(2, 2, 10, 10);

            // Two cells to the right of each item, within two cells of its centre.
            Assert.Equal(new[] { 2 }, helper.getItemsInRadius(12, 10, 200));
            Assert.Equal(new[] { 1 }, helper.getItemsInRadius(2, 0, 200));
        }

        private static int[] Sorted(int[] ids)
        {
            System.Array.Sort(ids);
            return ids;
        }
    }
}
