// Stands in for the DeltaDNA Unity SDK's DDNA: an analytics service; recorded events are sent nowhere.
namespace DeltaDNA
{
    public class DDNA : Singleton<DDNA>
    {
        public string ClientVersion { get; set; }

        public string UserID { get; private set; }

        public bool HasStarted { get; private set; }

        public void StartSDK(string envKey, string collectURL, string engageURL, string userID)
        {
            UserID = userID;
            HasStarted = true;
        }

        public void RecordEvent(GameEvent gameEvent)
        {
        }
    }
}
