// Stands in for the device's Google Play billing service. It has no price list: every product
// asked for is listed at 0 USD. No payment is ever taken: every purchase comes back unpaid,
// unless a test's own call sets Paid. A paid answer carries an unsigned receipt, which no server
// accepts as proof of payment.
using System;
using System.Collections.Generic;

namespace GooglePlayBilling
{
	public static class BillingClient
	{
		private static int _orders;

		/// <summary>
		/// False unless a test sets it.
		/// </summary>
		public static bool Paid { get; set; }

		public static void QueryProducts(List<string> productIds, Action<List<BillingProduct>> onResult)
		{
			var products = new List<BillingProduct>();
			foreach (var productId in productIds)
			{
				products.Add(new BillingProduct(productId, 0m, "USD", "$0.00"));
			}
			onResult(products);
		}

		public static void Purchase(string productId, Action<BillingResult> onResult)
		{
			if (!Paid)
			{
				onResult(new BillingResult(productId, false, null, null, null));
				return;
			}
			_orders++;
			var orderId = "GPA.STANDIN-" + _orders;
			var receipt = JsonFx.Json.JsonWriter.Serialize(new Dictionary<string, object>
			{
				{ "orderId", orderId },
				{ "productId", productId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }
			});
			onResult(new BillingResult(productId, true, orderId, receipt, string.Empty));
		}
	}
}
