// Stands in for Fabric's Crashlytics for Unity (Fabric.Crashlytics.Crashlytics): a crash-report service; nothing is
// sent anywhere.
namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Log(string message)
        {
        }

        public static void RecordCustomException(string name, string reason, string stackTrace)
        {
        }
    }
}
