/*
 * Log verbosity levels, ordered from none through error and warn to info.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_LogLevel {
		none,
		error,
		warn,
		info
	}
}
