// Stand-in for Unity's UnityEngine.Application: paths, platform and level loading of the running client.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback _logCallback;
		private static string _dataPath;
		private static string _persistentDataPath;

		/// <summary>001_Rambo/Assets of the repository (found above the running program), or UNITY_DATA_PATH.</summary>
		public static string dataPath
		{
			get
			{
				if (_dataPath == null)
				{
					_dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
					for (string dir = AppContext.BaseDirectory; _dataPath == null && dir != null; dir = Path.GetDirectoryName(dir))
					{
						if (Directory.Exists(Path.Combine(dir, "001_Rambo", "src")))
						{
							_dataPath = Path.Combine(dir, "001_Rambo", "Assets");
						}
					}
					_dataPath = _dataPath ?? Path.GetFullPath(Path.Combine("001_Rambo", "Assets"));
				}
				return _dataPath;
			}
		}

		/// <summary>Where the client keeps its files: UNITY_PERSISTENT_DATA_PATH, or a Rambo folder of the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					_persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
						?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Rambo");
					Directory.CreateDirectory(_persistentDataPath);
				}
				return _persistentDataPath;
			}
		}

		public static RuntimePlatform platform
		{
			// Always Android, whatever the host.
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			// Always reports local-network reachability, even offline.
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index)
		{
			EngineLoop.ScheduleLevelLoad(index);
		}

		public static void LoadLevel(string name)
		{
			// The name is ignored and level 0 is always scheduled; Unity loads the level of that
			// name.
			EngineLoop.ScheduleLevelLoad(0);
		}

		public static void OpenURL(string url)
		{
			// This only logs the address; Unity opens it.
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			EngineLoop.Quit();
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			_logCallback = handler;
		}

		internal static void DispatchLog(string condition, string stackTrace, LogType type)
		{
			if (_logCallback != null)
			{
				_logCallback(condition, stackTrace, type);
			}
		}
	}
}
