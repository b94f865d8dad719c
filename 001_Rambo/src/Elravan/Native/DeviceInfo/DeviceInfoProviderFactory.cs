/*
 * Supplies device facts (storage, memory, network state, identifiers, country code) and two device
 * actions (clipboard copy and mail) by wrapping Java helper objects created through Unity's
 * Android bridge. Create always returns the Android implementation. The private abstract base
 * fixes the contract and implements the parts that need no Java: a hashed identifier built from
 * the MAC address or Unity's device ID, connectivity from Unity's reachability, and a hardware
 * check that always passes. The Android subclass creates its Java helpers when it is constructed,
 * and Dispose releases the statistics, hardware and advertising handles.
 */
using UnityEngine;
using System;
using System.Text;
using JsonFx.Json;
using System.Security.Cryptography;
using Elravan.Auth;

namespace Elravan.Native.DeviceInfo
{
	public static class DeviceInfoProviderFactory
	{
		/// <summary>
		/// Each call builds a new provider with its own set of Java objects, so a caller should
		/// keep one and reuse it.
		/// </summary>
		public static IDeviceInfoProvider Create()
		{
			return new AndroidDeviceInfoProvider();
		}

		private abstract class DeviceInfoProviderBase : IDeviceInfoProvider
		{
			protected DeviceInfoProviderBase() { }

			public abstract bool IsStorageAvailable();
			public abstract float GetTotalSpaceMb();
			public abstract float GetFreeSpaceMb();
			public abstract float GetUsedMemoryMb();
			public abstract float GetAvailableMemoryMb();
			public abstract float GetTotalMemoryMb();
			public abstract float GetAppSpaceUsageMb();

			public abstract string GetAdvertisingId();
			public abstract string GetMacAddress();
			
			public abstract string GetDeviceId();
			public abstract string GetProxy();			
			public abstract NetworkType GetNetworkType();
			public abstract void CopyToClipboard(string str);
			public abstract void SendMail( string email, string title, string message, string attachmentUri );

			public abstract string GetDeviceCountryCode();
			
			/// <summary>
			/// The MAC address is used when it is non-empty; a null or empty value falls back to
			/// Unity's device identifier. The UTF-8 bytes are hashed with SHA-1, and each of the 20
			/// bytes is written as two lowercase hex digits, giving 40 characters; for example,
			/// byte 0x0A becomes "0a".
			/// </summary>
			public virtual string GetOdin()
			{
				string result = GetMacAddress();
				if(string.IsNullOrEmpty(result))
				{
					result = SystemInfo.deviceUniqueIdentifier;
				}
				
				byte[] bytes = Encoding.UTF8.GetBytes(result);
				
				SHA1Managed sha1 = new SHA1Managed();
				byte[] hash = sha1.ComputeHash(bytes);
				
				var sb = new StringBuilder();
				foreach(var b in hash)
				{
					sb.Append(string.Format("{0:x2}", b));
				}
				
				return sb.ToString();
			}

			/// <summary>
			/// Only carrier and LAN reachability count as connected, so NotReachable gives false.
			/// Unity reports that a route exists, not that a host answers.
			/// </summary>
			public virtual bool IsNetworkConnected()
			{
				bool connectedByCarrier = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
				bool connectedByLan = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
				return connectedByCarrier || connectedByLan;
			}

			public virtual bool IsHardwareSupported()
			{
				return true;
			}
			
			public virtual void Dispose() { }
		}

		private class AndroidDeviceInfoProvider : DeviceInfoProviderBase
		{
			/// <summary>
			/// The field initialisers run during construction, so creating the provider
			/// instantiates all four Java helpers at once.
			/// </summary>
			private AndroidJavaObject _stats = new AndroidJavaObject("com.elravan.common.Statistics");
			private AndroidJavaObject _hardware = new AndroidJavaObject("com.elravan.common.Hardware");
			private AndroidJavaObject _advertising = new AndroidJavaObject("com.elravan.common.Advertising");
			private AndroidJavaObject _clipboard = new AndroidJavaObject("com.elravan.common.Clipboard");

			public AndroidDeviceInfoProvider() { }
			
			public override bool IsStorageAvailable()       { return _stats.Call<bool>("IsStorageAvailable"); }
			public override float GetTotalSpaceMb()         { return _stats.Call<float>("GetTotalSpaceMb");   }
			public override float GetFreeSpaceMb()          { return _stats.Call<float>("GetFreeSpaceMb");    }
			public override float GetAppSpaceUsageMb()      { return _stats.Call<float>("GetAppSpaceUsageMb");}
			public override float GetUsedMemoryMb()         { return _stats.Call<float>("GetUsedMemoryMb");   }
			public override float GetAvailableMemoryMb()    { return _stats.Call<float>("GetAvailableMemoryMb"); }
			public override float GetTotalMemoryMb()        { return _stats.Call<float>("GetTotalMemoryMb");  }
			
			public override string GetAdvertisingId()		{ return _advertising.Call<string>("GetAdvertisingId"); }
			public override string GetMacAddress()			{ return _hardware.Call<string>("GetMacAddress"); }

			public override string GetDeviceId()			{ return _hardware.Call<string>("GetDeviceId"); }
			public override string GetProxy()				{ return _hardware.Call<string>("GetProxy"); }
			
			public override NetworkType GetNetworkType()
			{
				// Java returns a member name as text. Enum.Parse is case-sensitive here: it throws
				// ArgumentException for a name that NetworkType lacks and ArgumentNullException
				// for null.
				string netType = _hardware.Call<string>("GetNetworkType");
				return (NetworkType) Enum.Parse(typeof(NetworkType), netType);
			}

			/// <summary>
			/// Unity's reachability is checked first. The Java helper is asked only when Unity
			/// reports no route, so either source can report connected.
			/// </summary>
			public override bool IsNetworkConnected()
			{
				bool ret = base.IsNetworkConnected();
				if(ret) return true;
				return _hardware.Call<bool>("IsNetworkConnected");
			}

			public override void CopyToClipboard(string str)
			{
				_clipboard.Call("Copy", new object[] { str });
			}
			
			public override string GetDeviceCountryCode()
			{
				return _hardware.Call<string>("GetCountryCode");
			}

			/// <summary>
			/// The mail helper, the UnityPlayer class and the current activity are created for each
			/// call and released by the using blocks. The activity is passed to SendMail together
			/// with the four strings.
			/// </summary>
			public override void SendMail( string email, string title, string message, string attachmentUri )
			{
				using( AndroidJavaObject mail = new AndroidJavaObject( "com.elravan.common.Mail" ) )
				using( AndroidJavaClass unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
				using( AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" ) )
				{
					mail.Call( "SendMail", activity, email, title, message,  attachmentUri );
				}
			}
			
			/// <summary>
			/// References are set to null after disposal, so a later call on this provider throws
			/// NullReferenceException instead of reaching a released Java handle.
			/// </summary>
			public override void Dispose()
			{
				base.Dispose();
				
				_stats.Dispose();
				_stats = null;
				
				_hardware.Dispose();
				_hardware = null;
				
				_advertising.Dispose();
				_advertising = null;
			}
		}
	}
} // namespace Elravan.Native.DeviceInfo
