namespace Elravan.Configuration
{
    /// <summary>
    /// Where the config resources lie under Resources: the main config, and the one of the
    /// platform the client is built for.
    /// </summary>
    public static class ConfigUtils
    {
        public static string GetMainConfigResourcePath()
        {
            return "Configs/main";
        }

        public static string GetPlatformDependentConfigResourcePath()
        {
#if UNITY_ANDROID
            return "Configs/android";
#elif UNITY_IOS
            return "Configs/ios";
#else
            return "Configs/develop";
#endif
        }
    }
}
