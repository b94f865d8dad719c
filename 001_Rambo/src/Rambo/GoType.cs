/*
 * Object categories Battle, Common, Location, Obstacles and GlobalMap, with Battle as zero.
 */
namespace Rambo
{
	public enum GoType
	{

		Battle,

		Common,

		Location,

		Obstacles,

		GlobalMap
	}
}
