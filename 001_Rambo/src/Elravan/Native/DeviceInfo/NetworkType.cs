/*
 * Network connection kinds returned by IDeviceInfoProvider.GetNetworkType, with None as zero.
 */
namespace Elravan.Native.DeviceInfo
{
	public enum NetworkType
	{
		None,
		Wifi,
		Mobile,
		Unknown
	}
}
