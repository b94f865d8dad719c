/*
 * Reports leaving a location, with the previous location, FPS figures from one shared FpsMeter and
 * the quality level, and FillData adds system memory. InitFpsMeter must run before Init,
 * InitFromReplay or ResetFpsMeter, because each of them reads the static meter.
 */
using JsonFx.Json;
using Elravan.Native.DeviceInfo;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.LocationChange)]
	public class LocationChangeEvent : TrackEventRequest
	{
		private const string LocationBase = "base";
		private const string LocationReplay = "replay";
		private const string LocationScouting = "scouting";
		private const string LocationAttack = "attack";
		private const string LocationGlobalMap = "global_map";
		private const string LocationCarrier = "carrier";
		private const string LocationClanGlobalMap = "clan_global_map";

		/// <summary>
		/// One meter shared by every instance, created once by InitFpsMeter.
		/// </summary>
		private static FpsMeter _fpsMeter;
		public LocationChangeEvent()
		{
		}

		[JsonName("previous_location")]
		public string PreviousLocation { get; private set; }

		[JsonName("min_fps")]
		public int MinFps { get; private set; }

		[JsonName("max_fps")]
		public int MaxFps { get; private set; }

		[JsonName("avg_fps")]
		public int AvgFps { get; private set; }

		[JsonName("memory_amount")]
		public float MemoryAmount { get; private set; }

		[JsonName("quality_settings")]
		public int QualitySettings { get; private set; }

		public static void InitFpsMeter()
		{
			// Repeated calls return here, so only one holder object is ever created.
			if (_fpsMeter != null)
				return;
			var holder = new GameObject("LocationFpsMeter");
			_fpsMeter = holder.AddComponent<FpsMeter>();
			// Keeps the meter's GameObject alive across scene loads.
			Object.DontDestroyOnLoad(holder);
		}

		public static void ResetFpsMeter()
		{
			_fpsMeter.Clear();
		}

		public void Init(GameState state)
		{
			PreviousLocation = GetPrevLocation(state);
			InitCommon();
		}

		public void InitFromReplay()
		{
			PreviousLocation = LocationReplay;
			InitCommon();
		}

		private void InitCommon()
		{
			// The name is fully qualified because this class's QualitySettings property hides the
			// Unity type.
			QualitySettings = UnityEngine.QualitySettings.GetQualityLevel();
			MinFps = _fpsMeter.MinFps;
			MaxFps = _fpsMeter.MaxFps;
			AvgFps = _fpsMeter.AverageFps;
		}

		private string GetPrevLocation(GameState state)
		{
			// Checks run in this order and the first match wins, so a state that is both a
			// location and a fight yields base. A state that matches none logs an error and leaves
			// PreviousLocation null.
			if (state.IsLocation || state.IsOurMine)
				return LocationBase;
			if (state.IsPreview)
				return LocationScouting;
			if (state.IsFight)
				return LocationAttack;
			if (state.IsGlobalMap)
				return LocationGlobalMap;
			if (state.IsCarrier)
				return LocationCarrier;
			if (state.IsClanGlobalMap)
				return LocationClanGlobalMap;
			UnityEngine.Debug.LogError("Unknown previous location " + state);
			return null;
		}

		public override void FillData(IDeviceInfoProvider deviceInfo)
		{
			// Unity reports systemMemorySize in megabytes.
			MemoryAmount = SystemInfo.systemMemorySize;
		}
	}
}
