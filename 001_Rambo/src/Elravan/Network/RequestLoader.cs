using System;
using System.Collections.Generic;
using System.Text;
using Elravan.Network.WebRequestBridge;
using UnityEngine;

namespace Elravan.Network
{
	/// <summary>
	/// Runs one web request and keeps its reply. Complete is raised when the reply arrived and was
	/// read; Error when the request failed or the reply could not be read.
	/// </summary>
	public abstract class RequestLoader
	{
		protected readonly string _debugInfo;

		private readonly bool _printLoadedData;

		private WebRequestBase _webRequest;

		private string _rawData;

		protected RequestLoader(string debugInfo, bool printLoadedData = true)
		{
			_debugInfo = debugInfo;
			_printLoadedData = printLoadedData;
		}

		public event Action<RequestLoader> Complete;

		public event Action<RequestLoader> Error;

		public byte[] Bytes { get; private set; }

		/// <summary>
		/// The reply as UTF-8 text.
		/// </summary>
		public string RawData
		{
			get
			{
				if (_rawData == null && Bytes != null)
				{
					_rawData = Encoding.UTF8.GetString(Bytes);
				}
				return _rawData;
			}
		}

		/// <summary>
		/// The HTTP status of a failed request, 0 when no reply came (timeout or no connection).
		/// </summary>
		public int ErrorCode { get; private set; }

		public string ErrorMessage { get; private set; }

		public Dictionary<string, string> ResponseHeaders { get; private set; }

		public void Load(WebRequestBase request)
		{
			_webRequest = request;
			request.Send(OnRequestDone);
		}

		public void Close()
		{
			if (_webRequest != null)
			{
				_webRequest.Abort();
				_webRequest = null;
			}
		}

		/// <summary>
		/// Reads the loaded reply; false makes the load an error.
		/// </summary>
		protected virtual bool Parse()
		{
			return true;
		}

		private void OnRequestDone(WebRequestBase request)
		{
			if (request != _webRequest)
			{
				return;
			}
			_webRequest = null;

			ResponseHeaders = request.ResponseHeaders;
			Bytes = request.Bytes;
			_rawData = null;

			if (request.IsError)
			{
				ErrorCode = request.StatusCode;
				ErrorMessage = request.Error;
				Debug.LogWarning(string.Format("{0} failed: {1} {2}", _debugInfo, ErrorCode, ErrorMessage));
				if (Error != null)
				{
					Error(this);
				}
				return;
			}

			if (_printLoadedData)
			{
				Debug.Log(_debugInfo + " loaded: " + RawData);
			}

			bool parsed;
			try
			{
				parsed = Parse();
			}
			catch (Exception e)
			{
				ErrorMessage = e.Message;
				parsed = false;
			}

			if (!parsed)
			{
				ErrorCode = request.StatusCode;
				if (ErrorMessage == null)
				{
					ErrorMessage = "bad data";
				}
				Debug.LogWarning(string.Format("{0} cannot be read: {1}", _debugInfo, ErrorMessage));
				if (Error != null)
				{
					Error(this);
				}
				return;
			}

			if (Complete != null)
			{
				Complete(this);
			}
		}
	}
}
