/*
 * Callback types for SponsorPay results: Brand Engage and interstitial request responses and
 * errors, interstitial close and status errors, offer wall results, native exceptions, and
 * currency responses. Most take a message string or a bool; DeltaOfCoinsResponseReceivedHandler
 * passes a double amount with a transaction id.
 */
namespace SponsorPay
{
    public delegate void BrandEngageRequestErrorReceivedHandler(string message);
    public delegate void BrandEngageRequestResponseReceivedHandler(bool offersAvailable);
    public delegate void BrandEngageResultHandler(string message);
    public delegate void DeltaOfCoinsResponseReceivedHandler(double deltaOfCoins, string transactionId);
    public delegate void InterstitialRequestErrorReceivedHandler(string message);
    public delegate void InterstitialRequestResponseReceivedHandler(bool offersAvailable);
    public delegate void InterstitialStatusCloseHandler(string closeReason);
    public delegate void InterstitialStatusErrorHandler(string message);
    public delegate void NativeExceptionHandler(string message);
    public delegate void OfferWallResultHandler(string message);
    public delegate void SuccessfulCurrencyResponseReceivedHandler(SuccessfulCurrencyResponse response);
}
