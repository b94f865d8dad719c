// Stand-in for Unity's UnityEngine.SystemInfo: the host machine's details.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private static string _deviceId;

		public static string deviceModel
		{
			get { return "Stand-in"; }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}

		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}

		public static bool supportsImageEffects
		{
			get { return false; }
		}

		/// <summary>A device id, kept in the PlayerPrefs so that it stays the same between runs.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (_deviceId == null)
				{
					_deviceId = PlayerPrefs.GetString("__deviceUniqueIdentifier", null);
					if (string.IsNullOrEmpty(_deviceId))
					{
						_deviceId = Guid.NewGuid().ToString("N");
						PlayerPrefs.SetString("__deviceUniqueIdentifier", _deviceId);
						PlayerPrefs.Save();
					}
				}
				return _deviceId;
			}
		}
	}
}
