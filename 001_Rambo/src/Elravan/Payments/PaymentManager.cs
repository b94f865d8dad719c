using System;
using System.Collections.Generic;
using GooglePlayBilling;
using Elravan.Server;

namespace Elravan.Payments
{
	/// <summary>
	/// The shop's in-app purchases. Init lists the products with the prices the store gives;
	/// Purchase runs one payment at a time and reports it through
	/// PurchaseSucceeded or PurchaseFailed. Payments the store took but the server did not credit
	/// are kept and sent again by ValidateUnused.
	/// </summary>
	public class PaymentManager
	{
		private readonly List<Payment> _unused = new List<Payment>();

		private ProcessingQueue _processingQueue;
		private string _sessionId;
		private IAdditionalParamsProvider _paramsProvider;
		private Payment _current;

		private PaymentManager()
		{
			InAppItems = new List<InAppItem>();
		}

		public event Action InitComplete;
		public event Action<IPayment> PurchaseSucceeded;
		public event Action<IPayment> PurchaseFailed;

		public bool Inited { get; private set; }

		public List<InAppItem> InAppItems { get; private set; }

		public static PaymentManager Create()
		{
			return new PaymentManager();
		}

		/// <summary>
		/// The definitions are not read here: the products and their prices come from the store.
		/// </summary>
		public void Init(object defs, List<string> productIds, ProcessingQueue processingQueue, string sessionId, IAdditionalParamsProvider paramsProvider)
		{
			_processingQueue = processingQueue;
			_sessionId = sessionId;
			_paramsProvider = paramsProvider;

			BillingClient.QueryProducts(productIds, products =>
			{
				InAppItems = new List<InAppItem>();
				foreach (var product in products)
				{
					InAppItems.Add(new InAppItem(product.ProductId, product.Price, product.Currency, product.PriceLabel));
				}

				Inited = true;
				if (InitComplete != null)
				{
					InitComplete();
				}
			});
		}

		/// <summary>
		/// Ignored while another purchase is running.
		/// </summary>
		public void Purchase(string productId)
		{
			if (_current != null)
			{
				return;
			}
			Run(new Payment(productId));
		}

		public void ValidateUnused()
		{
			if (_current != null || _unused.Count == 0)
			{
				return;
			}
			var payment = _unused[0];
			_unused.RemoveAt(0);
			Run(payment);
		}

		private void Run(Payment payment)
		{
			_current = payment;
			payment.Setup(_sessionId, _processingQueue, _paramsProvider);
			payment.Complete = p =>
			{
				_current = null;
				if (PurchaseSucceeded != null)
				{
					PurchaseSucceeded(p);
				}
			};
			payment.Error = p =>
			{
				_current = null;
				if (payment.Paid)
				{
					_unused.Add(payment);
				}
				if (PurchaseFailed != null)
				{
					PurchaseFailed(p);
				}
			};
			payment.Start();
		}
	}
}
