/*
 * Camera modes with explicit values 0 to 2, so adding members cannot shift them.
 */
namespace Rambo.Common
{
	public enum CameraType
	{
		GlobalMap = 0,
		LocalIsland = 1,
		ClanGlobalMap = 2
	}
}
