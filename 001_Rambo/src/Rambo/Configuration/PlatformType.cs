/*
 * Build platforms, including a Develop entry; Android is zero.
 */
namespace Rambo.Configuration
{
	public enum PlatformType
	{
		Android,
		Develop,
		Ios,
		Web
	}
}
