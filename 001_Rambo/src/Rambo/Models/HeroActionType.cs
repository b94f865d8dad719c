/*
 * Hero action kinds with implicit values from 0 for Free, so reordering the entries changes their
 * numbers.
 */
namespace Rambo.Models
{
	public enum HeroActionType
	{
		Free,
		Base,
		Squad,
		Mine,
		Select,
		Carrier
	}
}
