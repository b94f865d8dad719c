// Stands in for the Chartboost Unity SDK (ChartboostSDK.Chartboost): an ad and tracking service; events go nowhere.
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour
    {
        public static void trackLevelInfo(string eventLabel, CBLevelType type, int mainLevel, string description)
        {
        }

        public static void trackInAppGooglePlayPurchaseEvent(string title, string description, string price, string currency, string productID, string purchaseData, string purchaseSignature)
        {
        }
    }
}
