/*
 * Sends one named server command and reports through Started, Complete and Error. Each Start
 * fetches a fresh command id and time from the supplied delegate, so retries after a clan lock go
 * out as new commands. Complete fires only for a reply without an error key. Every failure is
 * logged, followed by an empty unforced batch request, and whatever that batch returns, Error is
 * raised, with Response replaced by the batch body when it succeeded.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server.Result;
using Elravan.SharedLogic;
using UnityEngine;

namespace Elravan.Server
{
	public class ServerCommandTask : IProcessingTask
	{
        /// <summary>
        /// Fills in the id and time for the next command; it is called once per send, including
        /// retries.
        /// </summary>
        public delegate void GetServerCommandParams(out int commandId, out long commandTime);

        /// <summary>
        /// The fifth ClanLocked reply ends in failure; replies 1 to 4 each trigger a resend.
        /// </summary>
        private const int MaxClanLockedRetries = 5;

        private readonly string _sessionId;
        private readonly string _name;
        private readonly string _params;
        private readonly GetServerCommandParams _getParams;
        private ServerCommandRequest _request;

        private BatchRequest _batchRequest;

        private int _clanLockedRetries;

        public ServerCommandTask(string sessionId, GetServerCommandParams getParams, string name, string @params)
		{
            _sessionId = sessionId;
            _getParams = getParams;
            _name = name;
            _params = @params;
        }

        public Action<IProcessingTask> Started { get; set; }
        public Action<IProcessingTask> Complete { get; set; }
        public Action<IProcessingTask> Error { get; set; }

        public int Priority { get { return 0; } }
        public Dictionary<string, object> Response { get; private set; }
        public RequestResult Result { get; private set; }
        public Dictionary<string, object> Changes { get; private set; }

        public void Clear()
        {
            if (_request != null)
            {
                ClearRequestEvents(_request);
            }

            if (_batchRequest != null)
            {
                ClearBatchRequestEvents(_batchRequest);
            }
        }

        public void Start()
		{
            Debug.Log("Sending server command: " + _name);

            int id;
            long time;
            _getParams(out id, out time);

            _request = new ServerCommandRequest(_sessionId, id, time, _name, _params);
            _request.Complete += OnRequestComplete;
            _request.Error += OnRequestError;

            // Started fires before the request is started and again on each ClanLocked retry.
            if (Started != null)
                Started(this);

            _request.Start();
        }

        public void Stop()
		{
			if (_request != null)
			{
                ClearRequestEvents(_request);
				_request.Stop();
			}
			_request = null;

            if (_batchRequest != null)
            {
                ClearBatchRequestEvents(_batchRequest);
                _batchRequest.Stop();
            }
            _batchRequest = null;

            Complete = null;
			Error = null;
		}

        private void ClearRequestEvents(HttpRequest request)
        {
            request.Complete -= OnRequestComplete;
            request.Error -= OnRequestError;
        }

        private void ClearBatchRequestEvents(HttpRequest request)
        {
            request.Complete -= OnBatchComplete;
            request.Error -= OnBatchError;
        }

        private void OnRequestComplete(HttpRequest request)
        {
            ClearRequestEvents(request);
            
            Response = _request.JsonBody;
            if (Response == null)
            {
                OnRequestError(request);
                return;
            }

            if (Response.ContainsKey("error"))
            {
                Result = JsonReader.CoerceType<RequestResult>(Response);

                switch (Result.Error)
                {
                    case ServerError.ClanLocked:
                        _clanLockedRetries++;
                        if (_clanLockedRetries >= MaxClanLockedRetries)
                        {
                            OnRequestError(request);
                        }
                        else
                        {
                            // Start builds a new request, so handlers were already removed from
                            // the previous one above.
                            Start();
                        }
                        break;

                    default:
                        OnRequestError(request);
                        break;
                }
                return;
            }

            if (Complete != null)
                Complete(this);
        }

        /// <summary>
        /// Keeps at most one handler attached to Error through this property: setting it removes
        /// the previous value before adding the new one, while handlers added to Error directly
        /// stay.
        /// </summary>
        public Action<IProcessingTask> ErrorUnique
        {
            get { return _errorUnique; }
            set
            {
                if (_errorUnique != null)
                    Error -= _errorUnique;

                _errorUnique = value;

                Error += _errorUnique;
            }
        }


        private Action<IProcessingTask> _errorUnique;

		private void OnRequestError(HttpRequest request)
		{
            ClearRequestEvents(request);

            // A server-supplied code such as ClanLocked is kept; only a missing or None result
            // becomes UnknownError.
            if (Result == null || Result.Error == ServerError.None)
			{
				Result = new RequestResult { Error = ServerError.UnknownError };
			}

            if (request != null && request.ResponseBody != null)
            {
                Debug.LogWarning("Server command error: " + request.ResponseBody);
            }
            else
            {
                Debug.LogWarning("empty response");
            }

            // Every failure path, including the fifth clan lock, ends here with the follow-up
            // batch rather than raising Error directly.
            SendBatch();
		}

		private void SendBatch()
		{
			Debug.Log("Sending batch after server command error");
			// The batch carries no items and is unforced.
			_batchRequest = new BatchRequest(_sessionId, new List<BatchItem>(), force:false, unsent:false);
		    _batchRequest.Complete += OnBatchComplete;
		    _batchRequest.Error += OnBatchError;
            _batchRequest.Start();
		}

		private void OnBatchComplete(HttpRequest request)
		{
			Debug.Log("Send batch after server command error complete: " + request.ResponseBody);
			
			// Response now holds the batch reply rather than the command reply, yet the task still
			// reports Error.
			Response = request.JsonBody;

            if (Error != null)
                Error(this);
		}

		private void OnBatchError(HttpRequest request)
		{
			// Error is raised here as well, so the follow-up batch never changes the outcome.
			Debug.Log("Send batch after server command error failed: " + request.ResponseBody);
			if (Error != null)
				Error(this);
		}
	}
}
