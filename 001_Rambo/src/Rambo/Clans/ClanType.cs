/*
 * Whether a clan is open or closed; Opened is zero.
 */
namespace Rambo.Clans
{
	public enum ClanType
	{
		Opened,
		Closed
	}
}
