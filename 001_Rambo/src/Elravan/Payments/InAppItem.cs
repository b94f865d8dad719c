namespace Elravan.Payments
{
	/// <summary>
	/// A product of the store as the shop shows it.
	/// </summary>
	public class InAppItem
	{
		public InAppItem(string productId, decimal price, string currency, string priceLabel)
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
