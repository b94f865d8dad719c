/*
 * Callback type for SponsorPay errors, receiving a RequestError.
 */
namespace SponsorPay
{
	public delegate void ErrorHandler(RequestError error);
}
