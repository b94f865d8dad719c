// Stands in for the AppsFlyer Unity plugin (AppsFlyer): an attribution service; events go nowhere and no conversion
// data comes back.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appleAppId)
    {
    }

    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
    }

    public static void setCollectAndroidID(bool shouldCollect)
    {
    }

    public static void getConversionData()
    {
    }

    public static void trackAppLaunch()
    {
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
    }
}
