// Stands in for a product's details as the device's Google Play billing service gives them.
namespace GooglePlayBilling
{
	public class BillingProduct
	{
		public BillingProduct(string productId, decimal price, string currency, string priceLabel)
		{
			ProductId = productId;
			Price = price;
			Currency = currency;
			PriceLabel = priceLabel;
		}

		public string ProductId { get; private set; }

		public decimal Price { get; private set; }

		public string Currency { get; private set; }

		public string PriceLabel { get; private set; }
	}
}
