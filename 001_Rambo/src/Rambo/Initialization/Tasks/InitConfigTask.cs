/*
 * Builds the global Config at startup by layering JSON sources in order: the main config resource,
 * an optional platform-specific resource and an optional config.json in the persistent data path,
 * each appended over the last. The finished config then drives a forced crash, a forced shader
 * quality, and the client version and platform stored in the crash session info.
 * LoadOverrideConfig is public and static so GetStatusTask can apply the override again after
 * server values.
 */
using System;
using System.IO;
using Elravan.Common;
using Elravan.Configuration;
using Elravan.Server;
using Rambo.Common;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class InitConfigTask : ITask<ILoadingTask>, ILoadingTask
	{
		public InitConfigTask()
		{      
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }

		public int Priority { get; private set; }
		public int Weight { get { return 1; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "CON"; } }

		public void Start()
		{
			var config = Config.Create();
			// Requests get their helper from the new config before any other loading step runs.
			HttpRequest.SetHelper(Config.Instance);

            //Load Main Config File
			var configResourcePath = ConfigUtils.GetMainConfigResourcePath();
			var configResource = Resources.Load<TextAsset>(configResourcePath);
			// The main config resource is required: if it is missing, configResource is null and
			// this line throws, unlike the optional platform resource below.
			config.AppendConfig(configResource.text);
			Resources.UnloadAsset(configResource);

            //Load Platform Dependent Config File
            var platformConfigResourcePath = ConfigUtils.GetPlatformDependentConfigResourcePath();
            var platformConfigResource = Resources.Load<TextAsset>(platformConfigResourcePath);
            if (platformConfigResource != null)
            {
                config.AppendConfig(platformConfigResource.text);
                Resources.UnloadAsset(platformConfigResource);
            }

            //Try to apply override config if exists
			LoadOverrideConfig();

			// The forced crash is checked after all layers are loaded, so the override file can
			// turn it on.
			if (Config.Instance.ForceCrash == Config.CrashType.BeforeInit)
				UncaughtExceptionManager.ForceCrash();

			if (Config.Instance.ForceQuality != null)
			{
				// ForceQuality is nullable, and its value is cast to the shader quality enum only
				// when set.
				ShaderQualitySwitcher.SetupShaderQuality((ShaderQuality)Config.Instance.ForceQuality);
			}

			UncaughtExceptionManager.CurrentSessionInfo.ClientVersion = Config.Instance.Version;
			UncaughtExceptionManager.CurrentSessionInfo.ClientType = Config.Instance.Build.PlatformType.ToString().ToLower();
	  		UncaughtExceptionManager.SaveSessionInfo();

			if (Complete != null)
				Complete(this);
		}

		public void Stop()
		{

		}

		public static void LoadOverrideConfig()
		{
			var overrideConfig = GetOverrideConfig();
			if (!string.IsNullOrEmpty(overrideConfig))
			{
				Config.Instance.AppendConfig(overrideConfig);
			}
		}

		private static string GetOverrideConfig()
		{
			// A missing file gives null, and LoadOverrideConfig treats an empty file the same way,
			// applying nothing.
			var filePath = Path.Combine(Application.persistentDataPath, "config.json");
			if (File.Exists(filePath))
			{
				string json;
				using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					using (var reader = new StreamReader(file))
					{
						json = reader.ReadToEnd();
					}
				}
				return json;
			}
			return null;
		}
	}
}
