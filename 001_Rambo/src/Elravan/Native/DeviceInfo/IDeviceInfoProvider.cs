/*
 * Queries a platform layer answers about the device, extending IOdinProvider. They cover storage
 * and memory sizes in megabytes, device and advertising identifiers, proxy, network state,
 * hardware support and country code. It also offers clipboard copy and sending mail with an
 * attachment.
 */
using Elravan.Auth;

namespace Elravan.Native.DeviceInfo
{
	public interface IDeviceInfoProvider : IOdinProvider
	{
		bool IsStorageAvailable();

		float GetTotalSpaceMb();

		float GetFreeSpaceMb();

		float GetAppSpaceUsageMb();

		float GetUsedMemoryMb();

		float GetAvailableMemoryMb();

		float GetTotalMemoryMb();

		string GetAdvertisingId();

		string GetMacAddress();

		string GetDeviceId();

		string GetProxy();

		bool IsNetworkConnected();

		NetworkType GetNetworkType();

		bool IsHardwareSupported();

		void CopyToClipboard(string str);

		string GetDeviceCountryCode();

		void SendMail(string email, string title, string message, string attachmentUri);
	}
}
