/*
 * Shader quality levels rising from Low at 0 to High at 2.
 */
namespace Rambo.Common
{
	public enum ShaderQuality
	{
		Low,
		Medium,
		High
	}
}
