/*
 * Sends a request that moves the session to a map or NPC and reports through Started, Complete and
 * Error. A reply counts as success only when it parses as JSON, has no error key and holds a state
 * key. A server error keeps the coerced RequestResult; transport failures, empty bodies or a
 * missing state become UnknownError.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server.Result;
using UnityEngine;

namespace Elravan.Server
{
    public class SendSwitchTask : IProcessingTask
	{
        private readonly string _sessionId;
        private readonly string _mapId;
        private readonly bool _isNpc;
        private SwitchRequest _request;
		
        public SendSwitchTask(string sessionId, string mapId, bool isNpc)
		{
            _sessionId = sessionId;
			_mapId = mapId;
            _isNpc = isNpc;
        }

        /// <summary>
        /// Raised right after the request is started, before any reply can be handled.
        /// </summary>
        public Action<SendSwitchTask> Started { get; set; }
        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }
        public Dictionary<string, object> Response { get; private set; }
        public RequestResult Result { get; private set; }

		public void Start()
		{
            Debug.Log("Sending switch");

            _request = new SwitchRequest(_sessionId, _mapId, _isNpc);
            _request.Complete += OnRequestComplete;
			_request.Error += OnRequestError;
			_request.Start();

            if (Started != null)
                Started(this);
        }

        public void Clear()
        {
            if (_request == null)
                return;

            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;
        }
        
        /// <summary>
        /// Unhooks and stops the request and drops the caller's Complete and Error, so nothing is
        /// reported after Stop.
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
            // Handlers are removed before the reply is read so the request is answered once.
            _request.Complete -= OnRequestComplete;
            _request.Error -= OnRequestError;

            Debug.Log("Switch recieved : " + request.ResponseBody);

            Response = _request.JsonBody;

            if (Response == null)
            {
                OnRequestError(request);
                return;
            }

            // The server's error code is kept in Result and raised as Error without retry.
            if (Response.ContainsKey("error"))
            {
                Result = JsonReader.CoerceType<RequestResult>(Response);

                if (Error != null)
                    Error(this);
                return;
            }

            // Only the presence of state is checked; its value is left in Response for the caller.
            if (Response.ContainsKey("state"))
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
		/// Always sets UnknownError, replacing any earlier Result.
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
