/*
 * Records a completed bucks purchase: JsonFx fields hold the tier, amount, window, offer and
 * transaction. AddDDnaParams maps them into a DeltaDNA transaction event, recording bought bucks
 * as received virtual currency and the paid sum as spent real currency. It then attaches store
 * receipt data, chosen by runtime platform, from extraParams.
 */
using System.Collections.Generic;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.PurchaseDone)]
	public class PurchaseDoneEvent : TrackEventRequest
	{
		[JsonName("tier_name")]
		public string TierName { get; set; }

		[JsonName("bought_amt")]
		public int BoughtAmt { get; set; }

		[JsonName("window_name")]
		public string WindowName { get; set; }

		[JsonName("offer_name")]
		public string OfferName { get; set; }

		[JsonName("algorithm_name")]
		public string AlgorithmName { get; set; }

		[JsonName("trans_sum")]
		public int TransSum { get; set; }

		[JsonName("trans_currency")]
		public string TransCurrency { get; set; }

		[JsonName("trans_id")]
		public string TransId { get; set; }

		[JsonName("trans_sum_us_eqv")]
		public string TransSumUsEqv { get; set; }

		public override string DDnaEventName()
		{
			// DeltaDNA receives this event under the name transaction.
			return "transaction";
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			gameEvent.AddParam("paymentCountry", Country);
			gameEvent.AddParam("transactionName", "BUCKS PURCHASE");
			gameEvent.AddParam("transactionOfferName", OfferName);
			gameEvent.AddParam("transactionType", "PURCHASE");
			gameEvent.AddParam("userLevel", UserLevel);
			gameEvent.AddParam("userScore", UserRating);
			gameEvent.AddParam("userRating", UserRating);
			gameEvent.AddParam("userXP", logic.Data.self.player.exp);
			gameEvent.AddParam("woodAmt", WoodAmt);
			gameEvent.AddParam("productID", TierName);
			var productsReceived = new Product();
			// Bought bucks count as PREMIUM virtual currency named BUCKS, so a BoughtAmt of 500
			// records 500 BUCKS received.
			productsReceived.AddVirtualCurrency("BUCKS", "PREMIUM", BoughtAmt);
			gameEvent.AddParam("productsReceived", productsReceived);
			var productsSpent = new Product();
			// TransSum in TransCurrency is recorded as what the player spent.
			productsSpent.SetRealCurrency(TransCurrency, TransSum);
			gameEvent.AddParam("productsSpent", productsSpent);
			gameEvent.AddParam("ironAmt", IronAmt);
			gameEvent.AddParam("bucksAmt", BucksAmt);
			gameEvent.AddParam("realsAmt", RealsAmt);
			gameEvent.AddParam("stoneAmt", StoneAmt);
			gameEvent.AddParam("productAmt", ProductAmt);
			gameEvent.AddParam("hqLevel", HqLevel);
			// A null or empty TransId leaves transactionID out.
			if (!string.IsNullOrEmpty(TransId))
				gameEvent.AddParam("transactionID", TransId);
			// iPhone builds report APPLE and send the sig value as the receipt, and every other
			// platform reports GOOGLE.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				gameEvent.AddParam("transactionServer", "APPLE");
				if (extraParams != null && extraParams["sig"] != null)
					gameEvent.AddParam("transactionReceipt", extraParams["sig"]);
			}
			else
			{
				gameEvent.AddParam("transactionServer", "GOOGLE");
				// The Google branch needs both sig and receipt, and sig becomes the receipt
				// signature.
				if (extraParams != null && extraParams["sig"] != null && extraParams["receipt"] != null)
				{
					gameEvent.AddParam("transactionReceiptSignature", extraParams["sig"]);
					try
					{
						// The receipt is JSON text and only its data field is forwarded, so a
						// receipt of {"data": X} sends X as transactionReceipt.
						var dictionary = JsonReader.Deserialize<Dictionary<string, object>>(extraParams["receipt"]);
						if (dictionary != null && dictionary["data"] != null)
							gameEvent.AddParam("transactionReceipt", dictionary["data"]);
					}
					catch (System.Exception)
					{
						// A receipt that fails to parse is logged and skipped, so the event keeps
						// all its other params.
						UnityEngine.Debug.LogError("Error converting Google receipt to json");
					}
				}
			}
		}
	}
}
