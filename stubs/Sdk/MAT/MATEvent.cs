// Stands in for the MobileAppTracking (Tune) Unity plugin's MATEvent: the fields the client fills.
namespace MATSDK
{
    public class MATEvent
    {
        public string name;
        public int? level;
        public string currencyCode;
        public double? revenue;
        public MATItem[] eventItems;
        public string attribute1;
        public string attribute2;
        public string attribute3;

        public MATEvent(string name)
        {
            this.name = name;
        }
    }
}
