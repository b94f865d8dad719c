using System.Collections.Generic;

namespace Elravan.Network.WebRequestBridge
{
	/// <summary>
	/// Keeps loaded replies by URL for the rest of the run. An entry stored with a version is only
	/// served to a request of the same version.
	/// </summary>
	public class CacheProvider
	{
		private class Entry
		{
			public string Version;
			public byte[] Bytes;
		}

		private readonly Dictionary<string, Entry> _items = new Dictionary<string, Entry>();

		public CacheProvider()
		{
		}

		public bool TryGet(string url, string version, out byte[] bytes)
		{
			Entry entry;
			if (_items.TryGetValue(url, out entry) && entry.Version == version)
			{
				bytes = entry.Bytes;
				return true;
			}
			bytes = null;
			return false;
		}

		public void Put(string url, string version, byte[] bytes)
		{
			_items[url] = new Entry { Version = version, Bytes = bytes };
		}

		public void Remove(string url)
		{
			_items.Remove(url);
		}
	}
}
