/*
 * Initializes in-app payments and completes at once. It uses the PaymentManager created by
 * InitPluginsTask, the product ids from the shared logic defs, the auth processing queue and the
 * world session id. Every later successful purchase becomes a Mellano purchase event with receipt
 * and signature attached, plus a statistics payment event. Price and currency come from the store
 * items; bought amount and USD price come from the defs.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Payments;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Statistic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Initialization.Tasks
{
	public class InitPaymentsTask : ITask<ILoadingTask>, ILoadingTask
	{
		private InitPluginsTask _pluginsTask;
		private readonly InitSharedLogicTask _logicTask;
		private readonly GetWorldTask _getWorldTask;
		private readonly AuthTask _authTask;
		private PaymentParamsProvider _additionalRequestParams;

		public InitPaymentsTask(InitPluginsTask pluginsTask, InitSharedLogicTask logicTask, AuthTask authTask, GetWorldTask getWorldTask)
		{
			_pluginsTask = pluginsTask;
			_authTask = authTask;
			_logicTask = logicTask;
			_getWorldTask = getWorldTask;
		}

		public System.Action<ILoadingTask> Complete { get; set; }
		public System.Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 1; } }
		public float Progress { get { return -1f; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "IPA"; } }

		public PaymentManager PaymentManager { get; private set; }

		public void Start()
		{
			PaymentManager = _pluginsTask.PaymentManager;
			// Subscribed before Init, so a purchase success reported from Init onward reaches
			// OnPurchaseSucceded.
			PaymentManager.PurchaseSucceeded += OnPurchaseSucceded;
			var defs = _logicTask.Logic.Defs;

			// The product list is every key of defs.products, the same map OnPurchaseSucceded
			// later uses to turn a product id into a product value id.
			PaymentManager.Init(defs, defs.products.Keys.ToList(), _authTask.ProcessingQueue, _getWorldTask.SessionId, new PaymentParamsProvider(PaymentManager, _logicTask.Logic));

			if (Complete != null)
			{
				Complete(this);
			}
		}

		private void OnPurchaseSucceded(IPayment payment)
		{
			string productId = payment.ProductId;
			string receipt = payment.Receipt;
			string signature = payment.Signature;

			ISharedLogic logic = _logicTask.Logic;

			InAppItem product = PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == productId);
			// If the store list has no item with this product id, the currency is reported as
			// "NONE" and the sum as 0.
			string transCurrency = product != null ? product.Currency : "NONE";
			// The cast drops the fractional part, so a price of 4.99 is reported as 4.
			int transSum = product != null ? (int)product.Price : 0;

			PurchaseDoneEvent evt = MellanoStats.CreateEvent<PurchaseDoneEvent>(false);

			// products maps the store product id to a product value id, whose productValues entry
			// supplies the "real" resource amount and the USD price.
			string productValueId = logic.Defs.products[productId];
			ProductValue productValue = logic.Defs.productValues[productValueId];

			evt.BoughtAmt = productValue.resources["real"];
			evt.TierName = productId;
			evt.TransCurrency = transCurrency;
			evt.TransId = payment.OrderId;
			evt.TransSum = transSum;
			evt.TransSumUsEqv = productValue.usdPrice;
			evt.WindowName = GuiManager.LastOpenedGui;
			// The offer and algorithm names are read from lastPacksBought before
			// ClearLastPackBought runs below for the same product value id.
			evt.OfferName = GetOfferName(productValueId);
			evt.AlgorithmName = GetAlgorithmName(productValueId);

			logic.Commands.ClearLastPackBought(productValueId);

			// Receipt and signature are sent to Mellano as extra request parameters alongside the
			// event.
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters["receipt"] = receipt;
			parameters["sig"] = signature;
			MellanoStats.SendEvent(evt, parameters);

			StatisticSystem.PaymentEvent(transCurrency, transSum, "Bucks", productId, MarketType.Premium.ToString(), receipt, signature);
		}

		string GetOfferName(string productValueId)
		{
			// Returns the pack id of the last pack bought for this product value, or an empty
			// string when the map is null or has no entry for it.
			return _logicTask.Logic.Data.self.offers.lastPacksBought != null && _logicTask.Logic.Data.self.offers.lastPacksBought.ContainsKey(productValueId) ? _logicTask.Logic.Data.self.offers.lastPacksBought[productValueId].packId : string.Empty;
		}

		string GetAlgorithmName(string productValueId)
		{
			// Same lookup as GetOfferName, but returns the recorded algorithm name.
			return _logicTask.Logic.Data.self.offers.lastPacksBought != null && _logicTask.Logic.Data.self.offers.lastPacksBought.ContainsKey(productValueId) ? _logicTask.Logic.Data.self.offers.lastPacksBought[productValueId].algorithm : string.Empty;
		}

		public void Stop() {}
	}
}
