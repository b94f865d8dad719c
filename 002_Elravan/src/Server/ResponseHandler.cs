/*
 * Runs a chain of handlers over one request, innermost first. AddHandler appends to the end of the
 * chain, and Handle passes the request all the way down before any ProcessAction runs. A subclass
 * finishes by calling ProcessDoneEvent, whose keep-going flag is ANDed into every outer handler,
 * so one false stops the chain's consensus.
 */
using System;

namespace Server
{
	public abstract class ResponseHandler
	{
		public event Action<bool> HandleDone;

        protected ResponseHandler _innerHandler;

		protected Elravan.Server.HttpRequest _request;

        protected ResponseHandler()
        {
        }

        /// <summary>
        /// Recurses to the last handler, so handlers added later run earlier.
        /// </summary>
        public void AddHandler(ResponseHandler handler)
		{
			if (_innerHandler == null)
			{
				_innerHandler = handler;
			}
			else
			{
				_innerHandler.AddHandler(handler);
			}
		}

		protected abstract void ProcessAction(Elravan.Server.HttpRequest requset);

		protected bool _keepProcessing = true;

		protected void ProcessDoneEvent(bool keepGoing)
		{
			// Once false, _keepProcessing stays false for later requests; nothing in this class
			// resets it to true.
			_keepProcessing &= keepGoing;

			if (HandleDone != null)
				HandleDone(_keepProcessing);

			// Subscribers are dropped after one notification, so each Handle call needs a fresh
			// subscription.
			HandleDone = null;
		}

		public void Handle(Elravan.Server.HttpRequest request)
		{
			_request = request;

			if (_innerHandler != null)
			{
				// Subscribing before the inner Handle call catches an inner handler that finishes
				// synchronously.
				_innerHandler.HandleDone += InnerHandlerOnHandleDone; ;
				_innerHandler.Handle(request);
			}
			else
			{
				ProcessAction(_request);
				// _request is cleared as soon as ProcessAction returns, so work that finishes
				// later must use the request passed in.
				_request = null;
			}
		}

		private void InnerHandlerOnHandleDone(bool keepProcessing)
		{
			_innerHandler.HandleDone -= InnerHandlerOnHandleDone;

			_keepProcessing &= keepProcessing;

			ProcessAction(_request);
			_request = null;
		}

		
	}
}
