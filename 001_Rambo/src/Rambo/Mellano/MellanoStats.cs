/*
 * Gathers analytics identity and sends analytics events over HTTP through shared static state: the
 * event factory and the shared logic. Setup must run first. It records the session start, derives
 * the first-session flag from PlayerPrefs, subscribes to social logins, builds the factory and
 * restores any cached distinct id. InitWithUserId or InitWithData then either raises InitDone at
 * once (analytics disabled, or the id is already known) or asks the server for a distinct id. The
 * response is stored in the factory, the logic and PlayerPrefs before InitDone or InitError fires.
 * SendEvent always forwards the event to DeltaDnaStats first, and then posts it to MellanoUrl
 * unless it is disabled or suppressed during a tutorial.
 */
using System;
using System.Collections.Generic;
using Elravan.Auth;
using Elravan.Network;
using Elravan.Native.DeviceInfo;
using Elravan.Social;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Utils.GCM;
using JsonFx.Json;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Mellano
{
  public static class MellanoStats
  {
    /// <summary>
    /// Raised when identity resolution finishes, including the early-exit paths in both Init
    /// methods; InitError is raised only from the distinct-id request path.
    /// </summary>
    public static event Action InitDone;
    public static event Action InitError;

    /// <summary>
    /// PlayerPrefs key that keeps the server-issued distinct id across launches, so a later Setup
    /// can skip the request.
    /// </summary>
    private const string _distinctIdKey = "plmycsDistinct";
    /// <summary>
    /// IsFirstSession is true exactly when this key is absent from PlayerPrefs.
    /// </summary>
    private const string _isNotFirstSessionKey = "secondTimeLoading";

    public static bool IsFirstSession
    {
      get; set;
    }

    public static DateTime SessionStarTime
    {
      get;
      set;
    }

    private static MellanoEventFactory _factory;
    private static ISharedLogic _logic;

    /// <summary>
    /// Must precede every other call: InitWithUserId, InitWithData and SetSessionData dereference
    /// _factory without a null check.
    /// </summary>
    public static void Setup(IDeviceInfoProvider deviceInfo)
    {
      SessionStarTime = DateTime.UtcNow;
      IsFirstSession = !PlayerPrefs.HasKey(_isNotFirstSessionKey);
      SocialManager.Instance.LoggedIn += UpdateSocialProfile;
      _factory = new MellanoEventFactory(deviceInfo, SessionStarTime);
      if (PlayerPrefs.HasKey(_distinctIdKey)) {
        _factory.DistinctId = PlayerPrefs.GetString(_distinctIdKey);
      }
    }

    /// <summary>
    /// Checks run in order: disabled finishes at once; a cached distinct id sends a profile update
    /// and finishes; otherwise the distinct id is requested from the server.
    /// </summary>
    public static void InitWithUserId(string userId)
    {
      _factory.UserId = userId;
      if (Config.Instance.MellanoDisabled) {
        InvokeDone();
        return;
      }
      if (!string.IsNullOrEmpty(_factory.DistinctId)) {
        if (_factory.UserId != null) UpdateProfile(_factory.UserId, null, null, null);
        InvokeDone();
        return;
      }
      SendGetDistinctRequest(userId);
    }

    /// <summary>
    /// The user id comes from the logic data. If it equals the factory's id, the cached distinct id
    /// is only pushed into the logic. Otherwise a new distinct id is requested even when one is
    /// cached. Example: Setup restored id "A" and InitWithUserId("u1") ran; a logic user "u2" sets
    /// UserId to "u2" and sends the request.
    /// </summary>
    public static void InitWithData(ISharedLogic logic, DataCenter dataCenter, string[] abGroup)
    {
      _factory.SetData(logic, dataCenter, abGroup);
      _logic = logic;
      if (Config.Instance.MellanoDisabled) {
        InvokeDone();
        return;
      }
      // With no logic or no user id yet there is nothing to tie the distinct id to, so init
      // completes without a request.
      if (_logic == null || _logic.Data == null || _logic.Data.self.userId == null) {
        InvokeDone();
        return;
      }
      if (_factory.UserId == _logic.Data.self.userId) {
        if (!string.IsNullOrEmpty(_factory.DistinctId)) _logic.Commands.SetMellanoId(_factory.DistinctId);
        InvokeDone();
        return;
      }
      _factory.UserId = _logic.Data.self.userId;
      SendGetDistinctRequest(_factory.UserId);
    }

    public static string GetAbCode()
    {
      // "default" is returned before Setup and after Uninit.
      return _factory != null ? _factory.AbCode : "default";
    }

    public static string GetAbGroups()
    {
      return _factory != null ? _factory.AbGroups : "default";
    }

    /// <summary>
    /// Clears the init subscribers so stale handlers are not called by a later init; _logic is left
    /// as it is.
    /// </summary>
    public static void Uninit()
    {
      SocialManager.Instance.LoggedIn -= UpdateSocialProfile;
      InitDone = null;
      InitError = null;
      _factory = null;
    }

    public static T CreateEvent<T>(bool skipLogicdata = false) where T : TrackEventRequest, new()
    {
      // Null before Setup or after Uninit.
      if (_factory == null) return null;
      return _factory.CreateEvent<T>(skipLogicdata);
    }

    public static void SetSessionData(IBaseSessionDataProvider eventData)
    {
      _factory.SetSessionData(eventData);
    }
    


    public static void SendEvent(TrackEventRequest evt, Dictionary<string, string> extraParamsDNA = null)
    {
      // The DeltaDNA copy goes out even when analytics is disabled or the event lacks a distinct
      // id.
      DeltaDnaStats.SendMellanoEvent(evt, extraParamsDNA);

      if (Config.Instance.MellanoDisabled) return;
      // An empty DistinctId means the event was not built by the factory, or the distinct id is
      // not resolved yet.
      if (evt == null || string.IsNullOrEmpty(evt.DistinctId)) {
        Debug.LogWarning("Mellano event should be created by Mellano class");
        return;
      }
      var isTutorial = _logic != null &&  
        _logic.Data != null && 
        !string.IsNullOrEmpty(_logic.Data.self.tutorialStage);

      // Tutorial ids are 30001–30004, 30005 and 30500; for example, 30003 is a tutorial event and
      // 30000 is not.
      var tutorialEvent = (evt.EventId < 30005 && evt.EventId > 30000) || evt.EventId == 30500 || evt.EventId == 30005;

      if (isTutorial)
      {        
        // During a tutorial a non-tutorial event is dropped only when the current stage sets
        // disableMellano to true; a missing stage key in the tutorial defs would throw.
        if (tutorialEvent || _logic.Defs.tutorial[_logic.Data.self.tutorialStage].disableMellano != true)
        {
          SendRequest(evt);
        }
      } 
      else 
      {
        SendRequest(evt);
      }
    }

    /// <summary>
    /// fromReplay selects the replay initialisation over the current game state.
    /// </summary>
    public static void SendLocationChangeEvent(bool fromReplay = false)
    {
      var evt = CreateEvent<LocationChangeEvent>();
      if (fromReplay) {
        evt.InitFromReplay();
      }
      else {
        evt.Init(GameStateManager.GameState);
      }
      SendEvent(evt);
    }

    /// <summary>
    /// Later non-empty ids override the Social label, so gp beats gc, gc beats fb, and "guest"
    /// applies when none is given. Example: fbId and gpId both set gives Social "gp" with both ids
    /// filled.
    /// </summary>
    private static void UpdateProfile(string userId, string fbId, string gcId, string gpId, string pushToken = null)
    {
      var data = _factory.CreateUpdateRequest();
      data.AppUserId = userId;
      data.Social = "guest";
      if (!string.IsNullOrEmpty(fbId)) {
        data.Social = "fb";
        data.FbScopedId = fbId;
      }
      if (!string.IsNullOrEmpty(gcId)) {
        data.Social = "gc";
        data.GcId = gcId;
      }
      if (!string.IsNullOrEmpty(gpId)) {
        data.Social = "gp";
        data.GpId = gpId;
      }
      data.PushToken = pushToken;
     
      SendRequest(data);
    }

    private static void SendRequest(BaseMellanoRequest data, System.Action<RequestLoader> onComplete = null, System.Action<RequestLoader> onError = null)
    {
      // When the URL is empty nothing is sent and no callback fires, so a pending distinct-id
      // request then raises neither InitDone nor InitError.
      if(
        string.IsNullOrEmpty(Config.Instance.MellanoUrl) || 
        Config.Instance.MellanoDisabled) return;
      // A new loader is created per request, so callbacks are attached to that request only.
      var loader = new RawLoader("mellano", false);
      var body = data.Serialize();

      var request = Elravan.Network.WebRequestBridge.WebRequestFactory.Instance.CreateWebRequest(Config.Instance.MellanoUrl, body);
      if (onComplete != null) loader.Complete += onComplete;
      if (onError != null) loader.Error += onError;
      loader.Load(request);
    }

    #region DISTINCT
    /// <summary>
    /// Adds the ids of every social platform currently logged in, so the server can match an
    /// existing distinct id.
    /// </summary>
    private static void SendGetDistinctRequest(string userId)
    {
      var request = new GetDistinctRequest();
      request.AppUserId = userId;

      if(SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook)) request.FbScopedId = SocialManager.Instance.GetId(SocialPlatform.Facebook);
      if(SocialManager.Instance.IsLoggedIn(SocialPlatform.GooglePlay)) request.GpId = SocialManager.Instance.GetId(SocialPlatform.GooglePlay);
      if(SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter)) request.GcId = SocialManager.Instance.GetId(SocialPlatform.GameCenter);

      SendRequest(request, OnGetDistinctComplete, OnGetDistinctError);
    }

    /// <summary>
    /// Detaches both handlers, then reads distinct_id from the raw JSON. The value is stored in the
    /// factory, the logic and PlayerPrefs so the next Setup restores it.
    /// </summary>
    private static void OnGetDistinctComplete(RequestLoader loader)
    {
      loader.Complete -= OnGetDistinctComplete;
      loader.Error -= OnGetDistinctError;
      var result = JsonReader.Deserialize<Dictionary<string, object>>(loader.RawData);
      if (result.ContainsKey("distinct_id")) {
        var distinct = result["distinct_id"] as string;
        Debug.Log("Distinct Id : " + distinct);
        _factory.DistinctId = distinct;
        if (_logic != null) _logic.Commands.SetMellanoId(distinct);
        PlayerPrefs.SetString(_distinctIdKey, distinct);
        InvokeDone();
      } else {
        InvokeError();
      }
    }

    private static void OnGetDistinctError(RequestLoader loader)
    {
      loader.Complete -= OnGetDistinctComplete;
      loader.Error -= OnGetDistinctError;
      InvokeError();
    }
    #endregion

    #region social

    /// <summary>
    /// Runs on each social login and sends only that platform's id, leaving the user id null. For
    /// Google Play without a registration id, it sends the profile without a push token, then sends
    /// it again with the token once registration returns a non-empty id.
    /// </summary>
    private static void UpdateSocialProfile(SocialPlatform platform)
    {
      if(!SocialManager.Instance.IsLoggedIn(platform)) return;
      var id = SocialManager.Instance.GetId(platform);

      switch (platform)
      {
      case SocialPlatform.Facebook:
        UpdateProfile(null, id, null, null);
        break;
      case SocialPlatform.GameCenter:
        UpdateProfile(null, null, id, null);
        break;
      case SocialPlatform.GooglePlay:
        var regId = AndroidRemoteNotificationService.Instance.GetRegistrationId();
        if (string.IsNullOrEmpty(regId)) {
          UpdateProfile(null, null, null, id);
          AndroidRemoteNotificationService.Instance.RegistrationFinished += (object sender, GcmRegistrationResultArgs args) => {
            if (!string.IsNullOrEmpty(args.RegId)) {
              UpdateProfile(null, null, null, id, args.RegId);
            }
          };
          AndroidRemoteNotificationService.Instance.RegisterForRemoteNotifications();
        } else {
          UpdateProfile(null, null, null, id, regId);
        }
        break;
      }
    }

    #endregion

    private static void InvokeDone()
    {
      // The delegate is copied first so an unsubscribe between the null check and the call cannot
      // leave a null invocation.
      var ev = InitDone;
      if (ev != null) ev();
    }

    private static void InvokeError()
    {
      var ev = InitError;
      if (ev != null) ev();
    }
  }
  
}
