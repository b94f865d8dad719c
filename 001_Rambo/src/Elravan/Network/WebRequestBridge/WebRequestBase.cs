using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Network.WebRequestBridge
{
	/// <summary>
	/// One HTTP request over the engine's WWW: a GET when there is no body, a POST otherwise.
	/// Send runs it on the factory and calls back once, when it is done, failed or timed out.
	/// </summary>
	public class WebRequestBase
	{
		private readonly CacheProvider _cache;

		private bool _aborted;

		public WebRequestBase(string url, RequestType type, byte[] postData, Dictionary<string, string> headers, float timeout, CacheProvider cache)
		{
			Url = url;
			Type = type;
			PostData = postData;
			Headers = headers ?? new Dictionary<string, string>();
			Timeout = timeout;
			_cache = cache;
		}

		public string Url { get; private set; }

		public RequestType Type { get; private set; }

		public byte[] PostData { get; private set; }

		public Dictionary<string, string> Headers { get; private set; }

		/// <summary>
		/// Seconds; zero or less waits without limit.
		/// </summary>
		public float Timeout { get; private set; }

		/// <summary>
		/// When set, the reply is cached under the URL with this version and served from the
		/// cache while the version stays the same.
		/// </summary>
		public string CacheVersion { get; set; }

		public bool IsError { get; private set; }

		public string Error { get; private set; }

		public int StatusCode { get; private set; }

		public byte[] Bytes { get; private set; }

		public Dictionary<string, string> ResponseHeaders { get; private set; }

		private bool Cached
		{
			get { return _cache != null && (Type == RequestType.Files || CacheVersion != null); }
		}

		public void Send(Action<WebRequestBase> onDone)
		{
			byte[] cached;
			if (Cached && _cache.TryGet(Url, CacheVersion, out cached))
			{
				Finish(200, null, cached, new Dictionary<string, string>());
				onDone(this);
				return;
			}
			WebRequestFactory.Instance.StartCoroutine(Run(onDone));
		}

		public void Abort()
		{
			_aborted = true;
		}

		private IEnumerator Run(Action<WebRequestBase> onDone)
		{
			var www = PostData != null ? new WWW(Url, PostData, Headers) : new WWW(Url);
			var started = Time.realtimeSinceStartup;
			while (!www.isDone)
			{
				if (_aborted)
				{
					www.Dispose();
					yield break;
				}
				if (Timeout > 0 && Time.realtimeSinceStartup - started > Timeout)
				{
					www.Dispose();
					Finish(0, "timeout", null, new Dictionary<string, string>());
					onDone(this);
					yield break;
				}
				yield return null;
			}

			if (_aborted)
			{
				www.Dispose();
				yield break;
			}

			var headers = www.responseHeaders ?? new Dictionary<string, string>();
			if (string.IsNullOrEmpty(www.error))
			{
				Finish(200, null, www.bytes, headers);
				if (Cached)
				{
					_cache.Put(Url, CacheVersion, Bytes);
				}
			}
			else
			{
				Finish(ReadStatus(www.error, headers), www.error, www.bytes, headers);
			}
			www.Dispose();
			onDone(this);
		}

		private void Finish(int status, string error, byte[] bytes, Dictionary<string, string> headers)
		{
			IsError = error != null;
			if (IsError)
			{
				WebRequestFactory.Log(string.Format("{0} {1}: {2}", PostData != null ? "POST" : "GET", Url, error));
			}
			Error = error;
			StatusCode = status;
			Bytes = bytes;
			ResponseHeaders = headers;
		}

		/// <summary>
		/// The status is the number leading the STATUS header ("HTTP/1.1 404 Not Found") or the
		/// error text ("404 Not Found"); 0 when neither has one (no reply came).
		/// </summary>
		private static int ReadStatus(string error, Dictionary<string, string> headers)
		{
			string status;
			int code;
			if (headers.TryGetValue("STATUS", out status))
			{
				var parts = status.Split(' ');
				if (parts.Length > 1 && int.TryParse(parts[1], out code))
				{
					return code;
				}
			}
			var first = error.Split(' ')[0];
			return int.TryParse(first, out code) ? code : 0;
		}
	}
}
