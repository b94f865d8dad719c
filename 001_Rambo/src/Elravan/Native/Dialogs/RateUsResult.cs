/*
 * The three results of a rate-us dialog, one per caption passed to ShowRateUs.
 */
namespace Elravan.Native.Dialogs
{
	public enum RateUsResult
	{
		Now,
		Later,
		Never
	}
}
