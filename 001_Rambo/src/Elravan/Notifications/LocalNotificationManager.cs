/*
 * Turns the player's game state into scheduled Android local notifications when the app is paused,
 * and cancels all of them when it resumes. Start registers a fixed list of creator methods. Init
 * must then supply the shared logic and data center, because pause handling and planning return
 * early until it has run. On pause, PlanNotifications empties the dictionary and runs each
 * creator, and each creator may add entries keyed by id with a local fire time. SendNotifications
 * then hands every entry still in the future to the alarm service as a millisecond delay.
 */
using Rambo.SharedLogic;
using Rambo;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Notifications
{
	public class LocalNotificationManager : MonoBehaviour
	{
		private ISharedLogic _sharedLogic;
		private DataCenter _dataCenter;

		/// <summary>
		/// Set in Start and cleared in OnDestroy, so it is null before this component's Start and
		/// after it is destroyed. With several instances, the one that started last is exposed.
		/// </summary>
		public static LocalNotificationManager Instance;
		
		private bool _inited = false;
		/// <summary>
		/// PlanNotifications runs these in insertion order. The registered creators all produce
		/// distinct ids, so none overwrites another's entry.
		/// </summary>
		private List<Action> _notificationCreaters = new List<Action>();
		
		private class NotificationData
		{
			public string id;
			public string title;
			public string message;
			public DateTime fireDate;
		}
		private Dictionary<string, NotificationData> _notifications = new Dictionary<string, NotificationData>();
		
		private void Start()
		{
			_notificationCreaters.Add(SetupAllSquadsReady);
			_notificationCreaters.Add(SetupBuildBuildingComplete);
			_notificationCreaters.Add(SetupUpgradeBuildingComplete);
			_notificationCreaters.Add(SetupFreeChestAvailable);
			_notificationCreaters.Add(SetupRequareUserActivity1);
			_notificationCreaters.Add(SetupRequareUserActivity2);
			_notificationCreaters.Add(SetupRequareUserActivity3);
			_notificationCreaters.Add(SetupRequareUserActivity7);
			_notificationCreaters.Add(SetupRequareUserActivity14);
			_notificationCreaters.Add(SetupRequareUserActivity30);
			_notificationCreaters.Add(SetupShieldExpire);
			_notificationCreaters.Add(SetupTournamentEnd12);
			_notificationCreaters.Add(SetupTournamentEnd0);

			Instance = this;
		}
		
		private void OnDestroy()
		{
			Instance = null;
		}
		
		/// <summary>
		/// For right-to-left locales the lookup runs with the RTL fixer unset, and the fixer is
		/// restored afterwards. Notification strings therefore come back without the fixer's
		/// processing, while other text keeps using it.
		/// </summary>
		private string GetLocaleStr(string id, params object[] args)
		{
			if(!Locale.Locale.Current.RTL)
				return Locale.Locale.TryGet(id, args);
			
			// temporary disable RTL fixer
			Elravan.Locale.IRtlTextFixer localRtlFixer = Locale.Locale.RtlFixer;
			Locale.Locale.RtlFixer = null;
			
			string result = Locale.Locale.TryGet(id, args);
			Locale.Locale.RtlFixer = localRtlFixer;
			return result;
		}

		/// <summary>
		/// Cancels every alarm already scheduled before marking the manager ready, so alarms
		/// planned during an earlier background period are dropped once the game is set up.
		/// </summary>
		public void Init(ISharedLogic sharedLogic, global::Rambo.DataCenter dataCenter)
		{
			_sharedLogic = sharedLogic;
			_dataCenter = dataCenter;
			CancelAllNotifications();
			_inited = true;
		}

		public void RegisterForLocalNotification()
		{
		}

		/// <summary>
		/// Unity sends this with true when the app is paused and false when it resumes. Resuming
		/// cancels every alarm; pausing rebuilds the set from current state and schedules it.
		/// </summary>
		public void OnApplicationPause(bool pause)
		{
			if(!_inited) return;
			if(!pause)
			{
				CancelAllNotifications();
			}
			else
			{
				PlanNotifications();
				SendNotifications();
			}
		}

		/// <summary>
		/// Keyed by id, so re-planning replaces an entry rather than duplicating it. Entries are
		/// cleared at the start of each planning pass, so no stale one stays in the dictionary.
		/// </summary>
		private void AddNotification(string id, string title, string message, DateTime fireDate)
		{
			_notifications[id] = new NotificationData { id = id, title = title, message = message, fireDate = fireDate};
		}
		
		private void SendNotification(string id, string title, string message, DateTime fireDate, bool printLog = false)
		{
			if(printLog)
				Debug.Log("Send notification: " + id + " | " + title + " | " + message + " | " + fireDate);
			
			// The delay is measured against local Now; a fire date 90 seconds ahead gives 90000
			// ms. The message also serves as the ticker and subtitle text, and both the interval
			// and the removal delay are 0.
			TimeSpan delay = fireDate - System.DateTime.Now;
			AndroidAlarmNotificationService.Instance.ScheduleNotification(id, message, title, message, (long)delay.TotalMilliseconds, 0, 0);
		}
		
		private void SendNotifications(bool printLog = false)
		{
			foreach (NotificationData data in _notifications.Values)
			{
				// Entries whose time has already passed are skipped rather than scheduled with a
				// negative delay.
				if(data.fireDate > System.DateTime.Now)
				{
					SendNotification(data.id, data.title, data.message, data.fireDate, printLog);
				}
			}
		}

	    /// <summary>
	    /// Public and idempotent: each call discards the previous plan before running the creators,
	    /// but it schedules nothing by itself.
	    /// </summary>
	    public void PlanNotifications()
		{
			if(!_inited) return;
			_notifications.Clear();
			for(int i = 0; i < _notificationCreaters.Count; ++i)
			{
				_notificationCreaters[i]();
			}
		}
	
		private void CancelAllNotifications()
		{
			AndroidAlarmNotificationService.Instance.CancelAllAlarms();
		}
		
		#region Notifications.
		
		private bool IsOurMapLoaded()
		{
			// Compares the loaded map's id with the player's primary map. The map-based creators
			// return without adding anything when another map is loaded.
			return _sharedLogic.Data.map.id == _sharedLogic.Data.self.primaryMap;
		}
		
		private void SetupAllSquadsReady()
		{
			if(!IsOurMapLoaded()) return;
			
			// Produces a single notification at the latest of all training and hero-recovery
			// times. For example, trainings ending in 60000 and 120000 ms plus a dead hero with
			// 90000 ms left fire at 120000 ms; when the maximum stays 0, nothing is added.
			long maxTime = 0;
			var trainingGrounds = _dataCenter.MapModel.GetMapItems<global::Rambo.Models.TrainingGroundModel>();
			foreach(var t in trainingGrounds)
			{
				if(t.State.stateId == "training") // still training
				{
					maxTime = System.Math.Max(maxTime, t.GetRemainingStateTime());
				}
				if(t.Hero != null && t.Hero.Dead) // hero dead
				{
					maxTime = System.Math.Max(maxTime, t.Hero.GetTimeLeft());
				}
			}
			if(maxTime > 0)
			{
				DateTime fireDate = System.DateTime.Now.AddMilliseconds(maxTime);
				string appName = GetLocaleStr("application_name");
				AddNotification("AllSquadsReady", GetLocaleStr("notification_title", appName), GetLocaleStr("notification_all_squads_ready"), fireDate);
			}
		}
		
		private void SetupBuildBuildingComplete()
		{
			if(!IsOurMapLoaded()) return;
			
			var items = _dataCenter.MapModel.GetMapItems();
			foreach(var item in items)
			{
				// Adds one entry per item under construction. Suffixing the id with ItemId lets
				// several constructions be scheduled side by side.
				if(item.State.stateId == "building") // still building
				{
					DateTime fireDate = System.DateTime.Now.AddMilliseconds(item.GetRemainingStateTime());
					string appName = GetLocaleStr("application_name");
					AddNotification("BuildBuildingComplete_" + item.ItemId, GetLocaleStr("notification_title", appName), string.Format(GetLocaleStr("notification_build_building_complete"), item.GetObjectNameText()), fireDate);
				}
			}
		}
		
		private void SetupUpgradeBuildingComplete()
		{
			if(!IsOurMapLoaded()) return;
			
			var items = _dataCenter.MapModel.GetMapItems();
			foreach(var item in items)
			{
				if(item.State.stateId == "upgrade") // still upgrading
				{
					DateTime fireDate = System.DateTime.Now.AddMilliseconds(item.GetRemainingStateTime());
					string appName = GetLocaleStr("application_name");
					// The message format receives Level + 2; for example, an item at Level 1
					// passes 3.
					AddNotification("UpgradeBuildingComplete_" + item.ItemId, GetLocaleStr("notification_title", appName), string.Format(GetLocaleStr("notification_upgrade_building_complete"), item.GetObjectNameText(), item.Level + 2), fireDate);
				}
			}
		}
		
		private void SetupFreeChestAvailable()
		{
			// Only the difference between the chest time and the TimeProvider time is used, added
			// to local Now. An offset between that time source and the device clock therefore does
			// not shift the fire time.
			long curTime	= _sharedLogic.TimeProvider.GetTime();
			double chestTime	= _sharedLogic.Queries.GetFreeChestTime();
			if(curTime < chestTime)
			{
				DateTime fireDate = System.DateTime.Now.AddMilliseconds(chestTime - curTime);
				string appName = GetLocaleStr("application_name");
				AddNotification("FreeChestAvailable", GetLocaleStr("notification_title", appName), GetLocaleStr("notification_free_chest_available"), fireDate);
			}
		}
		
		/// <summary>
		/// The reminder fires the given number of whole days after planning. The id ends in the day
		/// count, for example RequareUserActivity7, while the text keys number the six reminders 1
		/// to 6.
		/// </summary>
		private void SetupRequareUserActivity(int days, string message)
		{
			string appName = GetLocaleStr("application_name");
			DateTime fireDate = System.DateTime.Now.AddDays(days);
			AddNotification("RequareUserActivity" + days, GetLocaleStr("notification_title", appName), GetLocaleStr(message), fireDate);
		}
		
		private void SetupRequareUserActivity1()
		{
			SetupRequareUserActivity(1, "notification_requare_user_activity");
		}
		
		private void SetupRequareUserActivity2()
		{
			SetupRequareUserActivity(2, "notification_requare_user_activity2");
		}
		
		private void SetupRequareUserActivity3()
		{
			SetupRequareUserActivity(3, "notification_requare_user_activity3");
		}
		
		private void SetupRequareUserActivity7()
		{
			SetupRequareUserActivity(7, "notification_requare_user_activity4");
		}
		
		private void SetupRequareUserActivity14()
		{
			SetupRequareUserActivity(14, "notification_requare_user_activity5");
		}
		
		private void SetupRequareUserActivity30()
		{
			SetupRequareUserActivity(30, "notification_requare_user_activity6");
		}
		
		private void SetupShieldExpire()
		{
			// The notification fires 12 hours before the shield ends. With 36 h left it fires in
			// 24 h; with 12 h or less left, the fire date is not in the future and nothing is
			// added.
			double shieldTimeLeft = _dataCenter.BuffModel.GetTimerTimeLeftOfBuffType("shield");
			DateTime fireDate = System.DateTime.Now.AddMilliseconds(shieldTimeLeft);
			fireDate = fireDate.AddHours(-12);
			string appName = GetLocaleStr("application_name");
			if(fireDate > System.DateTime.Now)
				AddNotification("ShieldExpire", GetLocaleStr("notification_title", appName), GetLocaleStr("notification_shield_expire"), fireDate);
		}
		
		private void SetupTournamentEnd(int fromHours, string text)
		{
			// Both tournament reminders are planned only while the tournament state is InProgress.
			if(_dataCenter.Tournament.State != global::Rambo.Models.TournamentModel.TournamentState.InProgress)
				return;
			
			// The session end is read as milliseconds since the Unix epoch in UTC and converted to
			// local time before the hours are subtracted. With fromHours 12 the notification fires
			// 12 h before the end; with 0 it fires at the end itself.
			double tournamentEndTime = _dataCenter.Tournament.GetSessionEndTime();
			System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
			System.DateTime fireDate = startTime.AddMilliseconds(tournamentEndTime).ToLocalTime();

			fireDate = fireDate.AddHours(-fromHours);
			string appName = GetLocaleStr("application_name");
			if(fireDate > System.DateTime.Now)
				AddNotification("TournamentEnd" + fromHours, GetLocaleStr("notification_title", appName), GetLocaleStr(text), fireDate);
		}
		
		private void SetupTournamentEnd12()
		{
			SetupTournamentEnd(12, "notification_tournament_reminder");
		}
		
		private void SetupTournamentEnd0()
		{
			SetupTournamentEnd(0, "notification_tournament_end");
		}
		
		#endregion
	}
} // namespace Elravan.Notifications
