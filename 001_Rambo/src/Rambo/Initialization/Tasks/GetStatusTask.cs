/*
 * Fetches the server status document at startup and applies it to the global Config and Locale:
 * server version, extra params and routes, localized strings, the region from the X-Country
 * response header, and a defs version derived from DefsUrl. After the server values are applied,
 * the local override config is applied again, so local overrides win. The task fails when the
 * request fails, the body can't be parsed or no DefsUrl results.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Configuration;

namespace Rambo.Initialization.Tasks
{
	public class GetStatusTask : ITask<ILoadingTask>, ILoadingTask
	{
		private StatusRequest _request;

		public GetStatusTask()
		{
		}

		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }

		public int Priority { get; protected set; }
		public int Weight { get { return 10; } }

		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "GS"; } }
		public string Region { get; private set; }

		public void Start()
		{
            UnityEngine.Debug.Log("Try to get server status " +  Config.Instance.GetUrl(UrlType.AppState ));
            
			_request = new StatusRequest();
			_request.Complete += RequestOnComplete;
			_request.Error += RequestOnError;
			_request.Start();
		}

		private void RequestOnError(HttpRequest task)
		{
			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;
			if (Error != null)
				Error(this);
		}

		private void RequestOnComplete(HttpRequest task)
		{
			Dictionary<string, object> res = null;
			try
			{
				// A body that parses but is not a JSON object gives null here, which skips all
				// server sections without failing.
				res = JsonReader.Deserialize(_request.ResponseBody) as Dictionary<string, object>;
			}
			catch (Exception ex)
			{
				ErrorMsg = "status has wrong format. " + ex.Message;
				RequestOnError(_request);
				return;
			}

			if (res != null)
			{
				// Server version
				if (res.ContainsKey("version"))
				{
					Config.Instance.ServerVersion = (string)res["version"];
					UncaughtExceptionManager.CurrentSessionInfo.ServerVersion = (string) res["version"];
				}
				else
				{
					Config.Instance.ServerVersion = "undefined";
				}

				// Server specific parameters
				if (res.ContainsKey("params"))
				{
					var p = res["params"] as Dictionary<string, object>;
					Config.Instance.AppendConfig(p);
				}

				// Base URLs
				if (res.ContainsKey("routes"))
				{
					var p = res["routes"] as Dictionary<string, object>;
					Config.Instance.AppendConfig(p);
				}

				// Strings 
				if (res.ContainsKey("strings"))
				{
					var dict = new Dictionary<string, string>();
					var s = res["strings"] as Dictionary<string, object>;
					if (s != null)
					{
						foreach (var kvp in s)
						{
							// Values that are not strings are stored as null.
							dict.Add(kvp.Key, kvp.Value as string);
						}
					}
					Locale.AddStrings(dict);
				}
			}
			ParseRegion();

			// This runs after the server values so the local config.json overrides them.
			InitConfigTask.LoadOverrideConfig();

			// A missing DefsUrl fails the task, leaving ErrorMsg as it was.
			if (Config.Instance.DefsUrl == null)
			{
				RequestOnError(_request);
				return;
			}

			// DefsVersion is the second-to-last dot-separated piece, e.g. ".../defs.1234.json"
			// gives "1234"; a URL with no dot gets a fixed marker.
			var lastPart = Config.Instance.DefsUrl.Split(new[] { '.' });
			if (lastPart.Length > 1)
			{
				Config.Instance.DefsVersion = lastPart[lastPart.Length - 2];
			}
			else
			{
				Config.Instance.DefsVersion = "dufe";
			}

			task.Complete -= RequestOnComplete;
			task.Error -= RequestOnError;
			if (Complete != null)
				Complete(this);
		}
		private void ParseRegion()
		{
			if (_request.ResponseHeaders == null)
				return;
			foreach (var key in _request.ResponseHeaders.Keys)
			{
				// Header names are compared case-insensitively and the first match wins; with
				// none, Region stays null.
				if (key.ToLower() != "x-country")
					continue;

				Region = _request.ResponseHeaders[key];
				break;
			}
		}

		public void Stop()
		{
			if (_request != null)
				_request.Stop();
		}
	}
}
