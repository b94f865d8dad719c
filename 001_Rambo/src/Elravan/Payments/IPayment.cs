/*
 * One purchase run as a disposable ITask. Setup supplies the session id, processing queue and
 * parameter provider, and Cancel aborts it. It exposes product, order, receipt and signature
 * strings.
 */
using Elravan.Common;
using Elravan.Server;
using System;

namespace Elravan.Payments
{
	public interface IPayment : IDisposable, ITask<IPayment>
	{
		string ProductId
		{
			get;
		}

		string OrderId
		{
			get;
		}

		string Receipt
		{
			get;
		}

		string Signature
		{
			get;
		}

		void Setup(string sessionId, ProcessingQueue processingQueue, IAdditionalParamsProvider paramsProvider);

		void Cancel();
	}
}
