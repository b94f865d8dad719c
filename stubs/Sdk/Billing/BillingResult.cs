// Stands in for a purchase answer of the device's Google Play billing service.
namespace GooglePlayBilling
{
	public class BillingResult
	{
		public BillingResult(string productId, bool paid, string orderId, string receipt, string signature)
		{
			ProductId = productId;
			Paid = paid;
			OrderId = orderId;
			Receipt = receipt;
			Signature = signature;
		}

		public string ProductId { get; private set; }

		public bool Paid { get; private set; }

		public string OrderId { get; private set; }

		public string Receipt { get; private set; }

		public string Signature { get; private set; }
	}
}
