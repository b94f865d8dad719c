/*
 * Start asks BillingClient for the purchase and stores a paid result. It then calls Validate,
 * which posts the receipt as a PaymentRequest and, on success, asks the ProcessingQueue for a
 * batch before raising Complete. Setup must come before Start to supply the session id, the queue
 * and the optional extra fields. Because Paid and the receipt are kept, starting a paid payment
 * again skips the store and only validates.
 */
using System;
using System.Collections.Generic;
using GooglePlayBilling;
using Elravan.Network;
using Elravan.Server;
using UnityEngine;

namespace Elravan.Payments
{
	/// <summary>
	/// One purchase: the store takes the payment, then the server checks the receipt and credits
	/// the player. Complete is raised only when both did; an unpaid or cancelled purchase, and a
	/// receipt the server refuses, raise Error.
	/// </summary>
	public class Payment : IPayment
	{
		private string _sessionId;
		private ProcessingQueue _processingQueue;
		private IAdditionalParamsProvider _paramsProvider;
		private PaymentRequest _request;
		/// <summary>
		/// Set by Cancel; a store result that arrives later is dropped.
		/// </summary>
		private bool _cancelled;

		public Payment(string productId)
		{
			ProductId = productId;
		}

		public Action<IPayment> Complete { get; set; }
		public Action<IPayment> Error { get; set; }
		public int Priority { get { return 0; } }

		public string ProductId { get; private set; }
		public string OrderId { get; private set; }
		public string Receipt { get; private set; }
		public string Signature { get; private set; }

		/// <summary>
		/// True once the store took the payment.
		/// </summary>
		public bool Paid { get; private set; }

		public void Setup(string sessionId, ProcessingQueue processingQueue, IAdditionalParamsProvider paramsProvider)
		{
			_sessionId = sessionId;
			_processingQueue = processingQueue;
			_paramsProvider = paramsProvider;
		}

		public void Start()
		{
			_cancelled = false;
			// A paid payment goes straight to the server check, without a new purchase.
			if (Paid)
			{
				Validate();
				return;
			}
			BillingClient.Purchase(ProductId, result =>
			{
				if (_cancelled)
				{
					return;
				}
				if (!result.Paid)
				{
					Debug.Log("Purchase of " + ProductId + " not paid");
					RaiseError();
					return;
				}
				Paid = true;
				OrderId = result.OrderId;
				Receipt = result.Receipt;
				Signature = result.Signature;
				Validate();
			});
		}

		public void Stop()
		{
			Cancel();
		}

		public void Cancel()
		{
			// The store purchase itself is not stopped and only its result is ignored; a running
			// server check is stopped.
			_cancelled = true;
			if (_request != null)
			{
				_request.Stop();
				_request = null;
			}
		}

		public void Dispose()
		{
			Cancel();
			// With the handlers dropped, a late reply reaches no owner.
			Complete = null;
			Error = null;
		}

		private void Validate()
		{
			// Without a provider, no extra fields are sent.
			var extra = _paramsProvider != null ? _paramsProvider.GetParams(ProductId) : null;
			_request = new PaymentRequest(_sessionId, ProductId, Receipt, Signature, extra);
			_request.Complete += r =>
			{
				var body = r.JsonBody;
				if (body == null || body.ContainsKey("error"))
				{
					RaiseError();
					return;
				}
				// The credit comes back as changes of the next batch.
				if (_processingQueue != null)
				{
					// Skipped when Setup gave no queue.
					_processingQueue.SendBatch(true);
				}
				if (Complete != null)
				{
					Complete(this);
				}
			};
			_request.Error += r => RaiseError();
			_request.Start();
		}

		private void RaiseError()
		{
			if (Error != null)
			{
				Error(this);
			}
		}

		private class PaymentRequest : HttpRequest
		{
			private readonly List<IHttpField> _fields = new List<IHttpField>();

			public PaymentRequest(string sessionId, string productId, string receipt, string signature, Dictionary<string, string> extra)
				: base(UrlType.Payment, "Payment request")
			{
				_fields.Add(new HttpVariable("sessionId", sessionId));
				_fields.Add(new HttpVariable("productId", productId));
				_fields.Add(new HttpVariable("receipt", receipt));
				// The store's signature is sent as sig, next to the receipt.
				_fields.Add(new HttpVariable("sig", signature));
				if (extra != null)
				{
					foreach (var kvp in extra)
					{
						_fields.Add(new HttpVariable(kvp.Key, kvp.Value));
					}
				}
			}

			protected override List<IHttpField> GenerateRequestFields()
			{
				// Returns the list built in the constructor as it is.
				return _fields;
			}
		}
	}
}
