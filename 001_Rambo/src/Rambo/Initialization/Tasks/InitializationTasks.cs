/*
 * Holds three startup tasks. InitSharedLogicTask exposes the shared logic object that the other
 * tasks read. InitSocialTask starts the social manager, completes when the manager reports it is
 * initialized, and afterwards keeps listening for Facebook invite results to forward them to
 * statistics and tracking. InitWorldTask feeds the fetched world and clan data into the shared
 * logic, records user identity for statistics and crash reporting, starts the session, and
 * migrates clan hero places when needed. InitWorldTask needs Logic from the shared logic task and
 * data from GetWorldTask to be ready before it starts; its data center and payments tasks are
 * optional and skipped when null.
 */
using System.Collections.Generic;
using SharedLogic = Rambo.SharedLogic.SharedLogic;
using Rambo.SharedLogic;

using System;
using Facebook.Unity;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Rambo.Resources;
using Elravan.Rambo.Resources.CDN;
using Elravan.Server;
using Elravan.Social;
using Rambo.Clans;
using Rambo.Configuration;
using Rambo.Social;
using Rambo.Statistic;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    
    #region InitSharedLogicTask

    public partial class InitSharedLogicTask : ITask<ILoadingTask>, ILoadingTask
    {
        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight { get { return 1; } }
        public float Progress { get { return -1f; } }
        public string LoadingText  { get { return null; } } 

        private readonly TimeProvider _timeProvider;
        private readonly IProcessingProvider _processingQueueProvider;

        public InitSharedLogicTask(IProcessingProvider processingQueueProvider)
        {
            _processingQueueProvider = processingQueueProvider;
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "ISL"; }
        }

        /// <summary>
        /// The object InitWorldTask and LoadDefinitionsTask read; only this class can set it, and
        /// it is null until then.
        /// </summary>
        public ISharedLogic Logic{get; private set;}

        public void Stop()
        {

        }
    }
    #endregion


    #region InitSocialTask

    /// <summary>
    /// Typed over itself rather than ILoadingTask, so it carries no weight, progress, loading text
    /// or error code.
    /// </summary>
    public class InitSocialTask : ITask<InitSocialTask>
    {
        public Action<InitSocialTask> Complete { get; set; }
        public Action<InitSocialTask> Error { get; set; }
        public int Priority { get; private set; }


        public InitSocialTask()
        {

        }

        public void Start()
        { 
            // Clears the stored "invitedFriends" preference each time social initialization
            // starts.
            PlayerPrefs.DeleteKey("invitedFriends");
            // Subscribes before Init so that an Initialized event raised during Init is not
            // missed.
            SocialManager.Instance.Initialized += OnSocialInitialized;
            SocialManager.Instance.Init ();
        }

        /// <summary>
        /// Removes itself so completion runs once per subscription. The FriendsInvited handler
        /// added here stays attached after completion, since Stop does not remove it.
        /// </summary>
        private void OnSocialInitialized()
        {
            SocialManager.Instance.FriendsInvited += OnFriendsInvited;
            SocialManager.Instance.Initialized -= OnSocialInitialized;
            UncaughtExceptionManager.InitSocial (SocialManager.Instance);

            if (Complete != null)
            {
                Complete(this);
            }
        }


        /// <summary>
        /// Acts only on Facebook results with a non-null payload. The payload is read as a JSON
        /// object that must have both "request" and "to"; "to" is a comma-separated id list, e.g.
        /// "11,22" gives two ids. Any failure here, including a non-string result that becomes null
        /// under "as string", ends in the catch and is only logged.
        /// </summary>
        private void OnFriendsInvited(SocialPlatform platform, object result)
        {
            if(platform != SocialPlatform.Facebook || result == null)
                return;

            try
            {
                Dictionary<string, object> response = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(result as string);
                if(response.ContainsKey ("request") && response.ContainsKey ("to"))
                {
                    string[] invitedFriends = response["to"].ToString().Split(',');
                    if(invitedFriends != null && invitedFriends.Length > 0)
                    {
                        // Sending RequestSentEvent
                        var requestSentEvent =  MellanoStats.CreateEvent<RequestSentEvent>(false);
                        requestSentEvent.SetIds(invitedFriends);
                        // This cast throws if "request" is not a string, and the catch below logs
                        // it.
                        requestSentEvent.UniqueTrackingId = (string)response["request"];
                        MellanoStats.SendEvent(requestSentEvent, null);

                        FB.LogAppEvent("invitation request FB");

                        TrackingSystem.Instance.FBInvite(SocialManager.Instance.GetId(SocialPlatform.Facebook), invitedFriends);

                    }
                    else
                    {
                        Debug.Log("No friends invited");
                    }
                }
            }
            catch(Exception)
            {
                Debug.Log("Failed to parse invite friends response");
            }
        }

        /// <summary>
        /// Removes only the Initialized handler, which matters when Stop comes before
        /// initialization finishes.
        /// </summary>
        public void Stop()
        {
            SocialManager.Instance.Initialized -= OnSocialInitialized;
        }
    }

    #endregion


    #region InitWorldTask

    public class InitWorldTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _sharedLogicTask;
        private readonly InitDataCenterTask _dataCenterTask;
        private readonly GetWorldTask _getWorldTask;
        private readonly InitPaymentsTask _initPaymentsTask;

        public InitWorldTask(InitSharedLogicTask sharedLogicTask, InitDataCenterTask dataCenterTask,GetWorldTask getWorldTask, InitPaymentsTask initPaymentsTask)
        {
            _initPaymentsTask = initPaymentsTask;
            _getWorldTask = getWorldTask;
            _sharedLogicTask = sharedLogicTask;
            _dataCenterTask = dataCenterTask;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; protected set; }
        public int Weight{ get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null;} }
        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "IWT";}
        }

        /// <summary>
        /// The order matters: the data center's before-hook runs before logic.Init, and its
        /// after-hook runs after session start and migration. Services are stored before
        /// EnableUsingServices, and payment validation runs last.
        /// </summary>
        public void Start()
        {
            if (_dataCenterTask != null)
            {
                _dataCenterTask.DataCenter.BeforeSharedLogicInited();
            }

            var logic = _sharedLogicTask.Logic;

            // Missing clan data is passed as null; otherwise the string is parsed with haxe.Json.
            logic.SetClanData(_getWorldTask.ClanData == null ? null : haxe.Json.parse(_getWorldTask.ClanData));
            
            logic.Init(_getWorldTask.WorldState, "[]");

            // A null isAdmin is treated as false.
            StatisticSystem.IsAdmin = logic.Data.self.player.isAdmin ?? false;
            StatisticSystem.UserId = logic.Data.self.userId;
            UncaughtExceptionManager.CurrentSessionInfo.UserId = logic.Data.self.userId;
            UncaughtExceptionManager.SaveSessionInfo();

            GameStateManager.StoreServices(_getWorldTask.ServicesTask);

            var timezoneOffset = DateTime.Now - DateTime.UtcNow;
            // Rounds the local UTC offset to whole hours and converts it to milliseconds. For
            // example, +5:30 gives 5.5 hours; Mathf.RoundToInt makes that 6, so the shift is
            // 21600000. Rounding also absorbs the tiny gap between the two clock reads.
            var timezoneShift = Mathf.RoundToInt((float)(timezoneOffset.TotalMilliseconds / (60 * 60 * 1000))) * 60 * 60 * 1000;
            
            
            logic.Commands.SessionStart(timezoneShift);
            logic.Commands.UpdateContracts();
            
            // Migration is requested once if any hero points to a map item that is a HeroPlace
            // with no owner; the loop stops at the first such hero.
            if (logic.Clan != null)
            {
               var mustMigrate = false;
               if (logic.Clan.heroes != null && logic.Clan.map != null)
               {
                  foreach (var hero in logic.Clan.heroes.Values)
                  {
                     if(hero.mapItemId != null && logic.Clan.map.items.ContainsKey(hero.mapItemId.Value))
                     {
                        var item = logic.Clan.map.items[hero.mapItemId.Value] as lanvetor.rambo.gameData.HeroPlace;
                        if(item != null && item.ownerId == null)
                        {
                           mustMigrate = true;
                           break;
                        }
                     }
                  }

                  if(mustMigrate) 
                  {
                     logic.ServerCommands.MigrateClanHeroPlaces();
                  }
               }
            }
            
            if (_dataCenterTask != null)
            {
                _dataCenterTask.DataCenter.AfterSharedLogicInited();
            }

            GameStateManager.EnableUsingServices();


            // Payment validation runs only when a payments task was supplied.
            if (_initPaymentsTask != null)
            {
                _initPaymentsTask.PaymentManager.ValidateUnused();
            }

            if (Complete != null)
            {
                Complete (this);
            }
        }

        public void Stop()
        {
            
        }
    }
    
    #endregion
}
