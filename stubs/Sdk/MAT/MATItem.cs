// Stands in for the MobileAppTracking (Tune) Unity plugin's MATItem: one item of an event.
namespace MATSDK
{
    public class MATItem
    {
        public string name;
        public int? quantity;
        public double? revenue;

        public MATItem(string name)
        {
            this.name = name;
        }
    }
}
