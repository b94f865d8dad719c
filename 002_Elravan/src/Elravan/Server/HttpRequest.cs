using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using UnityEngine;

namespace Elravan.Server
{
	/// <summary>
	/// One call to the game server. The URL comes from the helper set with SetHelper; a POST form
	/// carries the request's own fields and the helper's platform, version and language, a GET
	/// only its own fields. A GET with a version is cached while the version stays. A reply
	/// that arrives goes through the request's handler and then the common handler, and Complete
	/// is raised only if both let processing go on. Failures without a reply (and server faults,
	/// 5xx) are retried as the helper says before Error is raised.
	/// </summary>
	public class HttpRequest
	{
		public const string GET = "GET";

		public const string POST = "POST";

		private static IHttpRequestHelper _helper;

		private static global::Server.ResponseHandler _commonHandler;

		protected readonly string _debugInfo;

		private readonly UrlType _urlType;

		private readonly string _method;

		private readonly string _version;

		/// <summary>
		/// The loader of the current attempt, made by CreateLoader.
		/// </summary>
		protected RequestLoader _request;

		private global::Server.ResponseHandler _handler;

		private Dictionary<string, object> _jsonBody;

		private bool _jsonRead;

		private int _retry;

		private bool _stopped;

		public HttpRequest(UrlType urlType, string debugInfo, string method = POST, string version = null)
		{
			_urlType = urlType;
			_debugInfo = debugInfo;
			_method = method;
			_version = version;
			PrintLoadedData = true;
		}

		/// <summary>
		/// Raised by the request, and by a subclass whose reply turns out unreadable.
		/// </summary>
		public Action<HttpRequest> Complete { get; set; }

		public Action<HttpRequest> Error { get; set; }

		public bool PrintLoadedData { get; set; }

		public string ResponseBody
		{
			get { return _request != null ? _request.RawData : null; }
		}

		/// <summary>
		/// The reply read as a JSON object; null when there is no reply or it is not an object.
		/// </summary>
		public Dictionary<string, object> JsonBody
		{
			get
			{
				if (!_jsonRead && ResponseBody != null)
				{
					_jsonRead = true;
					try
					{
						_jsonBody = JsonReader.Deserialize(ResponseBody) as Dictionary<string, object>;
					}
					catch (Exception)
					{
						_jsonBody = null;
					}
				}
				return _jsonBody;
			}
		}

		public Dictionary<string, string> ResponseHeaders
		{
			get { return _request != null ? _request.ResponseHeaders : null; }
		}

		/// <summary>
		/// The HTTP status of a failed request, 0 when no reply came.
		/// </summary>
		public int ErrorCode
		{
			get { return _request != null ? _request.ErrorCode : 0; }
		}

		public static void SetHelper(IHttpRequestHelper helper)
		{
			_helper = helper;
		}

		/// <summary>
		/// The handler every reply goes through, after the request's own; null removes it.
		/// </summary>
		public static void SetCommonHandler(global::Server.ResponseHandler handler)
		{
			_commonHandler = handler;
		}

		public void SetHandler(global::Server.ResponseHandler handler)
		{
			_handler = handler;
		}

		public void Start()
		{
			_stopped = false;
			_retry = 0;
			Send();
		}

		public void Stop()
		{
			_stopped = true;
			if (_request != null)
			{
				_request.Close();
			}
		}

		protected virtual List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>();
		}

		protected virtual RequestLoader CreateLoader()
		{
			return new RawLoader(_debugInfo, PrintLoadedData);
		}

		private void Send()
		{
			var fields = new List<IHttpField>();
			var own = GenerateRequestFields();
			if (own != null)
			{
				fields.AddRange(own);
			}
			// Files fetched with GET (definitions, locales, manifests) are the same for every
			// client: only the calls to the game server say who is asking.
			if (_method != GET)
			{
				fields.Add(new HttpVariable("platform", _helper.Platform));
				fields.Add(new HttpVariable("version", _helper.Version));
				fields.Add(new HttpVariable("lang", _helper.Lang));
			}

			var query = new StringBuilder();
			foreach (var field in fields)
			{
				if (field.Value == null)
				{
					continue;
				}
				if (query.Length > 0)
				{
					query.Append('&');
				}
				query.Append(Uri.EscapeDataString(field.Name)).Append('=').Append(Uri.EscapeDataString(field.Value));
			}

			var url = _helper.GetUrl(_urlType);
			WebRequestBase webRequest;
			if (_method == GET)
			{
				webRequest = WebRequestFactory.Instance.CreateWebRequest(query.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + query, RequestType.Get);
				webRequest.CacheVersion = _version;
			}
			else
			{
				var headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
				webRequest = WebRequestFactory.Instance.CreateWebRequest(url, Encoding.UTF8.GetBytes(query.ToString()), headers);
			}

			_jsonRead = false;
			_jsonBody = null;
			_request = CreateLoader();
			_request.Complete += OnLoaded;
			_request.Error += OnLoadError;
			_request.Load(webRequest);
		}

		private void OnLoaded(RequestLoader loader)
		{
			if (_stopped || loader != _request)
			{
				return;
			}
			RunHandlers(new[] { _handler, _commonHandler }, 0);
		}

		private void RunHandlers(global::Server.ResponseHandler[] handlers, int index)
		{
			if (_stopped)
			{
				return;
			}
			if (index == handlers.Length)
			{
				if (Complete != null)
				{
					Complete(this);
				}
				return;
			}
			var handler = handlers[index];
			if (handler == null)
			{
				RunHandlers(handlers, index + 1);
				return;
			}
			handler.HandleDone += keepProcessing =>
			{
				if (keepProcessing)
				{
					RunHandlers(handlers, index + 1);
				}
				else
				{
					Debug.Log(_debugInfo + ": processing stopped by the reply");
				}
			};
			handler.Handle(this);
		}

		private void OnLoadError(RequestLoader loader)
		{
			if (_stopped || loader != _request)
			{
				return;
			}

			var code = loader.ErrorCode;
			if ((code == 0 || code >= 500) && _retry < _helper.MaxRetries)
			{
				var delay = _helper.GetRetryDelay(_retry);
				_retry++;
				Debug.LogWarning(string.Format("{0}: retry {1} in {2}s", _debugInfo, _retry, delay));
				WebRequestFactory.Instance.StartCoroutine(RetryAfter(delay));
				return;
			}

			if (Error != null)
			{
				Error(this);
			}
		}

		private IEnumerator RetryAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			if (!_stopped)
			{
				Send();
			}
		}
	}
}
