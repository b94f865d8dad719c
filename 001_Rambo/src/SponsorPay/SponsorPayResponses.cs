/*
 * Plain property classes for response payloads. AbstractResponse carries a success flag, and the
 * subclasses add error text plus either an availability flag or a close reason. VCSResponse pairs
 * a structured RequestError with a currency transaction.
 */
namespace SponsorPay
{
    public class AbstractResponse
    {
        public bool success { get; set; }
    }

    public class BrandEngageResponse : AbstractResponse
    {
        public string error { get; set; }
        public bool offersAvailable { get; set; }
    }

    public class InterstitialResponse : AbstractResponse
    {
        public string error { get; set; }
        public bool adsAvailable { get; set; }
    }

    public class InterstitialAdStatus : AbstractResponse
    {
        public string error { get; set; }
        public string closeReason { get; set; }
    }

    /// <summary>
    /// Unlike the other responses, error here is a RequestError object with type, code and message.
    /// </summary>
    public class VCSResponse : AbstractResponse
    {
        public RequestError error { get; set; }
        public SuccessfulCurrencyResponse transaction { get; set; }
    }

    public class SuccessfulCurrencyResponse
    {
        public string LatestTransactionId { get; set; }
        /// <summary>
        /// Declared as double, so a coin delta can hold fractional values.
        /// </summary>
        public double DeltaOfCoins { get; set; }
        public string CurrencyId { get; set; }
        public string CurrencyName { get; set; }
    }

    public class RequestError
    {
        public string Type { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
