using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge
{
	/// <summary>
	/// Makes the web requests of the client and runs them on its own object, which lives for the
	/// whole run. Init chooses the transport and the cache; without it the factory starts with the
	/// defaults.
	/// </summary>
	public class WebRequestFactory : MonoBehaviour
	{
		private static WebRequestFactory _instance;

		private static NetworkLoaderType _loaderType = NetworkLoaderType.WWW;

		private static CacheProvider _cache = new CacheProvider();

		private static Action<string, string, LogType> _log;

		static WebRequestFactory()
		{
			RequestTimeout = 30f;
			BundleRequestTimeout = 120f;
		}

		/// <summary>
		/// A prefix put before every URL while UseProxy is on.
		/// </summary>
		public static string ProxiUrl { get; set; }

		public static bool UseProxy { get; set; }

		/// <summary>
		/// Seconds.
		/// </summary>
		public static float RequestTimeout { get; set; }

		public static float BundleRequestTimeout { get; set; }

		public static WebRequestFactory Instance
		{
			get
			{
				if (_instance == null)
				{
					var go = new GameObject("WebRequestFactory");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<WebRequestFactory>();
				}
				return _instance;
			}
		}

		public static void Init(NetworkLoaderType loaderType, CacheProvider cache, Action<string, string, LogType> log)
		{
			_loaderType = loaderType;
			_cache = cache;
			_log = log;
		}

		public WebRequestBase CreateWebRequest(string url)
		{
			return CreateWebRequest(url, RequestType.Get);
		}

		public WebRequestBase CreateWebRequest(string url, RequestType type)
		{
			return new WebRequestBase(ProxiedUrl(url), type, null, null, RequestTimeout, _cache);
		}

		public WebRequestBase CreateWebRequest(string url, byte[] postData)
		{
			return CreateWebRequest(url, postData, null);
		}

		public WebRequestBase CreateWebRequest(string url, byte[] postData, Dictionary<string, string> headers)
		{
			return new WebRequestBase(ProxiedUrl(url), RequestType.Post, postData, headers, RequestTimeout, _cache);
		}

		public void ClearCachedItem(string url)
		{
			_cache.Remove(ProxiedUrl(url));
		}

		private static string ProxiedUrl(string url)
		{
			return UseProxy && !string.IsNullOrEmpty(ProxiUrl) ? ProxiUrl + url : url;
		}

		internal static void Log(string message)
		{
			if (_log != null)
			{
				_log(message, string.Empty, LogType.Warning);
			}
		}
	}
}
