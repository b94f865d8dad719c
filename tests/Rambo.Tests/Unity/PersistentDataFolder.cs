using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Rambo.Tests.Unity
{
    /// <summary>
    /// Each test run keeps the client's files (PlayerPrefs, the override config) under
    /// Application.persistentDataPath in a folder of its own, so a run starts without the state another
    /// run or the Player saved. UNITY_PERSISTENT_DATA_PATH, if set, is kept.
    /// </summary>
    internal static class PersistentDataFolder
    {
        [ModuleInitializer]
        internal static void Init()
        {
            if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") != null)
            {
                return;
            }
            var folder = Path.Combine(Path.GetTempPath(), "Rambo.Tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            };
        }
    }
}
