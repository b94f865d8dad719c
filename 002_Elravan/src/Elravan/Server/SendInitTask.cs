/*
 * Sends the Init request for a user and build and reports through Complete or Error. A reply
 * counts as success only when it parses as JSON, has no error key, and holds both sessionId and
 * state; its dictionary stays in Response. A server error keeps the coerced RequestResult, while
 * transport failures, empty bodies and replies missing those keys become UnknownError.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server.Result;
using UnityEngine;

namespace Elravan.Server
{
    public class SendInitTask : IProcessingTask
	{
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _logicBuildId;
		private InitRequest _request;
		
		public SendInitTask(string userId, string authKey, string logicBuildId)
		{
            _userId = userId;
            _authKey = authKey;
            _logicBuildId = logicBuildId;
		}

        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }
        public Dictionary<string, object> Response { get; private set; }
        public RequestResult Result { get; private set; }

		public void Start()
		{
            _request = new InitRequest(_userId, _authKey, _logicBuildId);
            // Turns off the loader's own data printing; the body is logged here in chunks instead.
            _request.PrintLoadedData = false;
            _request.Complete += OnRequestComplete;
			_request.Error += OnRequestError;
			_request.Start();
		}

        public void Clear()
        {
            if (_request == null)
                return;

            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;
        }
        
        /// <summary>
        /// Stop also clears the caller's Complete and Error, so the task reports nothing
        /// afterwards.
        /// </summary>
        public void Stop()
		{
			if (_request != null)
			{
                _request.Complete -= OnRequestComplete;
                _request.Error -= OnRequestError;
				_request.Stop();
			}

			_request = null;
			Complete = null;
			Error = null;
		}

        private void OnRequestComplete(HttpRequest request)
		{
            // Handlers are removed first so a late event from this request cannot run the task
            // twice.
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            SafeLog("Init received: " + request.ResponseBody);

            Response = _request.JsonBody;

            if (Response == null)
            {
                OnRequestError(request);
                return;
            }

            // The server's error code is kept in Result, unlike the local failures below, which
            // all become UnknownError.
            if (Response.ContainsKey("error"))
            {
                Result = JsonReader.CoerceType<RequestResult>(Response);

                if (Error != null)
                    Error(this);
                return;
            }

            if (Response.ContainsKey("sessionId") && Response.ContainsKey("state"))
            {
                Result = new RequestResult { Error = ServerError.None };

                if (Complete != null)
                    Complete(this);
            }
            else
            {
                OnRequestError(request);
            }
		}

        /// <summary>
        /// Logs the message in pieces of at most 8192 characters; for 20000 characters that gives
        /// 8192, 8192 and 3616, and an empty message logs nothing.
        /// </summary>
        private void SafeLog(string message)
        {
            var sum = 0;
            while (sum < message.Length)
            {
                var cnt = Math.Min(message.Length - sum, 8192);
                Debug.Log(message.Substring(sum, cnt));
                sum += cnt;
            }
        }

		/// <summary>
		/// Always overwrites Result with UnknownError, so any server error code set earlier is not
		/// kept here.
		/// </summary>
		private void OnRequestError(HttpRequest request)
		{
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            Result = new RequestResult { Error = ServerError.UnknownError };

            if (Error != null)
                Error(this);
		}
	}
}
