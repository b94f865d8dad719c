// Stands in for the device's Google Play billing service. No payment is ever taken: every
// purchase comes back unpaid, unless a test's own call sets Paid. A paid answer carries an
// unsigned receipt, which no server accepts as proof of payment.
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
