/*
 * SponsorPay log levels from Verbose up to Fatal, then Off; values are implicit from 0.
 */
namespace SponsorPay
{
	public enum SPLogLevel
	{
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
	}
}
