/*
 * Routes social features (login, friends, invites, permissions, access tokens and achievements)
 * from one ISocialManager entry point to per-platform providers kept in a dictionary keyed by
 * SocialPlatform. SocialManagerBase looks up the provider for a platform, calls it with a
 * callback, and turns that callback into its own events such as LoggedIn or FriendsLoaded. The
 * Facebook provider wraps the Facebook Unity SDK and the Google provider wraps Play Games. Both
 * keep pending callbacks in fields that a later SDK response invokes. After a provider loads
 * friends, the base sends their social ids in batches to the game server to map them to game ids.
 * Init is expected before the other calls, and Uninit drops all event handlers and pending
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Network;
using Elravan.Server;
using Rambo;
using Rambo.Gui;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Elravan.Social
{
    public partial class SocialManager
    {
        /// <summary>
        /// Cached manager returned by Instance. It is created on first access and shared for the
        /// rest of the process.
        /// </summary>
        private static ISocialManager _instance;

        private SocialManager()
        {
        }

        /// <summary>
        /// Chooses the platform from the running player. Both desktop editors and Android map to
        /// GoogleServices, and iOS maps to GameCenter. Any other platform logs a warning and yields
        /// Undefined; for example, a standalone Windows build returns Undefined.
        /// </summary>
        public static SocialPlatform CurSocialPlatform()
        {
            if ((Application.platform == RuntimePlatform.WindowsEditor) || (Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.Android))
            {
                return SocialPlatform.GoogleServices;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return SocialPlatform.GameCenter;
            }
            Debug.LogWarning("Usupported social platform : " + Application.platform + ". Set iOS or Google!");
            return SocialPlatform.Undefined;
        }

        /// <summary>
        /// Lazily builds the manager on first read. The provider set is fixed to
        /// AndroidSocialManager here, so Facebook and GoogleServices have providers and a
        /// GameCenter lookup finds none.
        /// </summary>
        public static ISocialManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AndroidSocialManager();
                }

                if (_instance == null)
                {
                    throw new Exception("No social manager specified for build type");
                }

                return _instance;
            }
        }

        #region UnitySocialManager

        /// <summary>
        /// Manager variant whose provider table holds Facebook alone. The table is static, so every
        /// instance shares the same FacebookProvider.
        /// </summary>
        private class UnitySocialManager : SocialManagerBase
        {
            private static readonly Dictionary<SocialPlatform, ISocialProvider> _providers =
                new Dictionary<SocialPlatform, ISocialProvider>
                {
                    {SocialPlatform.Facebook, new FacebookProvider()}
                };
            
            protected override Dictionary<SocialPlatform, ISocialProvider> Providers
            {
                get { return _providers; }
            }

            /// <summary>
            /// Returns the Facebook entry of the shared table directly, without the platform lookup
            /// of the base class.
            /// </summary>
            public ISocialProvider TestFacebookProvaider()
            {
                return _providers[SocialPlatform.Facebook];
            }
        }

        #endregion

        #region AndroidSocialManager

        /// <summary>
        /// Manager with Facebook and Google Play Games providers. The static table is built when
        /// the class is first used, and building it also creates the Google provider's GameObject.
        /// </summary>
        private class AndroidSocialManager : SocialManagerBase
        {
            /// <summary>
            /// Single Google provider component. It is kept so that a later call to the factory
            /// reuses the existing component instead of adding another GameObject.
            /// </summary>
            private static GoogleServicesProvider _googleServicesProvider;

            private static readonly Dictionary<SocialPlatform, ISocialProvider> _providers =
                new Dictionary<SocialPlatform, ISocialProvider>
                {
                    {SocialPlatform.Facebook, new FacebookProvider()},
                    {SocialPlatform.GoogleServices, CreateGoogleServicesProvider()}
                };

            protected override Dictionary<SocialPlatform, ISocialProvider> Providers
            {
                get { return _providers; }
            }

            /// <summary>
            /// Creates the Google provider on the first call. A new GameObject is marked
            /// DontDestroyOnLoad so the MonoBehaviour and its pending callbacks survive scene
            /// changes, then the component is added. Later calls return the cached component.
            /// </summary>
            private static ISocialProvider CreateGoogleServicesProvider()
            {
                if (_googleServicesProvider == null)
                {
                    var gb = new GameObject("GoogleServicesProvider");
                    GameObject.DontDestroyOnLoad(gb);
                    _googleServicesProvider = gb.AddComponent<GoogleServicesProvider>();
                }

                return _googleServicesProvider;
            }
        }

        #endregion

        #region FacebookProvider

        private partial class FacebookProvider : ISocialProvider
        {
            /// <summary>
            /// Pending callbacks for the current initialization, login, friends load and invite.
            /// Each is stored before the asynchronous SDK call and invoked from its completion
            /// handler. The init and login callbacks are cleared after one use.
            /// </summary>
            private Action _onInitialized;
            private Action _onLogin;
            private Action _onFriendsLoaded;
            private Action<object> _onInvited;

            /// <summary>
            /// Static, so it is shared by every FacebookProvider. It is true between the start of
            /// Init and OnInitialized, and during that time Init and Login return early.
            /// </summary>
            static private bool _isInitializing;
            /// <summary>
            /// Maps a permission name to its granted flag. It is shared by all instances and merged
            /// from each permissions response; a permission missing from the map counts as not
            /// granted.
            /// </summary>
            private static readonly Dictionary<string, bool> _permissions = new Dictionary<string, bool>();

            /// <summary>
            /// Deferred app link handler. GetDeepLinking creates it once and reuses it for later
            /// fetches.
            /// </summary>
            private static Facebook.Unity.FacebookDelegate<Facebook.Unity.IAppLinkResult> AppLinkCallback;

            public bool IsLoggedIn
            {
                get { return Facebook.Unity.FB.IsLoggedIn; }
            }

            public string UserId
            {
                // Comes from the SDK's current access token rather than from the user data
                // request.
                get { return Facebook.Unity.AccessToken.CurrentAccessToken.UserId; }
            }

            /// <summary>
            /// Filled from the me request in UserDataReceived. It keeps its last value until
            /// another successful user data response arrives.
            /// </summary>
            public string UserName { get; private set; }
            public string UserPicture { get; private set; }

            public string UserEmail
            {
                get { return null; }
            }

            public IEnumerable<SocialUserData> FriendsData { get; private set; }

            /// <summary>
            /// Resets the achievement cache and stores the callback before the re-entry check. A
            /// second Init during initialization therefore replaces the earlier callback, and only
            /// the newest one runs. If the SDK is already initialized, OnInitialized runs
            /// synchronously inside this call; otherwise it runs when FB.Init completes.
            /// </summary>
            public void Init(Action onInitialized)
            {
                _userAchievements = new List<string>();
                _onInitialized = onInitialized;

                if (_isInitializing)
                {
                    Debug.Log("FacebookProvider.Init called more than once while initializing");
                    return;
                }

                _isInitializing = true;

                // test if FB is already initialized
                if (Facebook.Unity.FB.IsInitialized)
                {
                    OnInitialized();
                }
                else
                {
                    Facebook.Unity.FB.Init(OnInitialized);
                }
            }

            /// <summary>
            /// Completes initialization in this order: clears the busy flag, reports app
            /// activation, runs and drops the init callback, resumes a login requested during
            /// initialization, then fetches deferred deep link data. A failure in activation is
            /// only logged, so it cannot stop the rest.
            /// </summary>
            private void OnInitialized()
            {
                Debug.Log("Facebook initialized");

                _isInitializing = false;

                try
                {
                    Facebook.Unity.FB.ActivateApp();
                }
                catch (Exception)
                {
                    Debug.LogWarning("Error while calling FB.ActivateApp");
                }

                if (_onInitialized != null)
                {
                    _onInitialized();
                }

                _onInitialized = null;

                // A Login made while initializing stored _onLogin and returned. It is finished
                // here by fetching user data, which ends in InvokeLoginCallback. If the user has
                // no session, the stored callback stays pending.
                if (_onLogin != null)
                {
                    if (Facebook.Unity.FB.IsLoggedIn)
                    {
                        GetUserData();
                    }
                }
                GetDeepLinking();
            }

            /// <summary>
            /// Stores the callback first so every later path can reach it through
            /// InvokeLoginCallback. With UI allowed, an existing session goes straight to user
            /// data; otherwise the SDK login dialog asks for user_friends. Without UI no dialog is
            /// shown. An initialized SDK is checked for a session, and an uninitialized one is
            /// initialized with OnSilentLogin as the completion.
            /// </summary>
            public void Login(Action onLogin, bool allowUiLogin)
            {
                _onLogin = onLogin;

                // Leaves _onLogin set so OnInitialized can complete this login when initialization
                // ends.
                if (_isInitializing)
                {
                    Debug.LogWarning("Login called while Facebook plugin is not yet initialized");
                    return;
                }

                if (allowUiLogin)
                {
                    if (Facebook.Unity.FB.IsLoggedIn)
                    {
                        Debug.Log("Already logged in Facebook");
                        GetUserData();
                    }
                    else
                    {
                        Debug.Log("Logging in Facebook with UI");

                        List<string> userPermissions = new List<string>();
                        userPermissions.Add("user_friends");

                        Facebook.Unity.FB.LogInWithReadPermissions(userPermissions, OnFacebookLogin);
                    }

                    return;
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    Debug.Log("Silent login. Facebook initialized");

                    if (Facebook.Unity.FB.IsLoggedIn)
                    {
                        GetUserData();
                    }
                    else
                    {
                        // No session and no UI allowed, so the login callback is not called on
                        // this path.
                        Debug.Log("Not logged in Facebook");
                    }
                }
                else
                {
                    // Initializes the SDK directly rather than through Init. As a result,
                    // _isInitializing stays false and OnSilentLogin, not OnInitialized, handles
                    // completion.
                    Facebook.Unity.FB.Init(OnSilentLogin);
                }
            }

            /// <summary>
            /// Asks the SDK for deferred app link data and forwards the link to the tracking
            /// system. Url is preferred, and TargetUrl is used only when Url is empty. A null
            /// result, or one with both empty, forwards nothing.
            /// </summary>
            private void GetDeepLinking()
            {
                if(AppLinkCallback == null)
                {
                    AppLinkCallback = delegate (Facebook.Unity.IAppLinkResult result)
                    {
                        if (result != null)
                        {
                            Debug.Log("Facebook Deep Link text:" + result.RawResult);
                            if (!string.IsNullOrEmpty(result.Url))
                            {
                                global::Rambo.Statistic.TrackingSystem.Instance.SetDeepLink(result.Url);
                            }
                            else if (!string.IsNullOrEmpty(result.TargetUrl))
                            {
                                global::Rambo.Statistic.TrackingSystem.Instance.SetDeepLink(result.TargetUrl);
                            }
                        }
                    };
                }
                

                Facebook.Unity.FB.Mobile.FetchDeferredAppLinkData(AppLinkCallback);
            }

            /// <summary>
            /// Once the SDK finishes logging out, clears the achievement cache and runs the
            /// caller's callback. onLogout must be non-null because it is invoked directly.
            /// </summary>
            public void Logout(Action onLogout)
            {
                Debug.Log("FB logout");
                Facebook.Unity.FB.LogOut(() =>
                {
                    _userAchievements = null;
                    onLogout.Invoke();
                });
            }

            /// <summary>
            /// Hands back the current token string synchronously through the callback.
            /// </summary>
            public void GetAccessToken(Action<object> onComplete)
            {
                onComplete(Facebook.Unity.AccessToken.CurrentAccessToken.TokenString);
            }

            /// <summary>
            /// Requests one publish permission, then re-reads me/permissions and merges the answer
            /// into the shared map before reporting whether id is granted. The result of the
            /// permission dialog itself is not inspected; the permissions query decides. If that
            /// response cannot be parsed, jsonResult stays null, the map is left unchanged, and the
            /// earlier cached value for id is reported. Before login it returns without calling
            /// onComplete.
            /// </summary>
            public void RequestPermission(string id, Action<bool> onComplete)
            {
                if (!IsLoggedIn)
                {
                    Debug.LogWarning("Requesting permissions is not allowed until login");
                    return;
                }

                List<string> userPermissions = new List<string>();
                userPermissions.Add(id);
                Facebook.Unity.FB.LogInWithPublishPermissions(userPermissions, r =>
                {
                    Facebook.Unity.FB.API("me/permissions", Facebook.Unity.HttpMethod.GET, result =>
                    {
                        Dictionary<string, object> jsonResult = null;
                        try
                        {
                            jsonResult = JsonReader.Deserialize<Dictionary<string, object>>(result.RawResult);
                        }
                        catch (Exception) { }

                        UpdatePermissions(jsonResult);

                        if(onComplete != null)
                            onComplete(_permissions.ContainsKey(id) && _permissions[id]);
                    });
                });
            }

            /// <summary>
            /// Answers from the cache alone, with no network call. A name never seen in a
            /// permissions response gives false.
            /// </summary>
            public bool CheckPermission(string id)
            {
                return _permissions.ContainsKey(id) && _permissions[id];
            }

            /// <summary>
            /// Stores the callback and starts the paged friends query, which calls it after the
            /// last page.
            /// </summary>
            public void LoadFriends(Action onLoaded)
            {
                _onFriendsLoaded = onLoaded;

                GetUserFriends();
            }

            /// <summary>
            /// Stores the callback before the login check. Without a session nothing is sent and
            /// the callback is not invoked. The invite text is localized with the application name
            /// as its argument and is also sent as the request data.
            /// </summary>
            public void InviteFriends(Action<object> onInvited)
            {
                _onInvited = onInvited;

                if (!IsLoggedIn)
                {
                    return;
                }

                var appName = Elravan.Locale.Locale.TryGet("application_name");
                var message = Elravan.Locale.Locale.TryGet("fb_invite_message", appName);

                Facebook.Unity.FB.AppRequest
                (
                    message: message,
                    data: message,
                    title: Elravan.Locale.Locale.TryGet("fb_invite_title"),
                    callback: OnInviteComplete
                );
            }

            public void ReportAchievement(string id, uint level, float progress)
            {
            }

            public void ShowAchievementsUi()
            {
            }

            /// <summary>
            /// Logs an SDK error but still passes the raw result to the callback, so the caller
            /// decides how to treat failures.
            /// </summary>
            private void OnInviteComplete(Facebook.Unity.IAppRequestResult result)
            {
                if (!String.IsNullOrEmpty(result.Error))
                {
                    UnityEngine.Debug.Log("Failed to invite friends: " + result.Error);
                }

                if (_onInvited != null)
                {
                    _onInvited(result.RawResult);
                }
            }

            /// <summary>
            /// Completion of the SDK initialization started by a silent Login. With a session, user
            /// data is fetched and the login callback follows from UserDataReceived. Without one
            /// the callback runs at once, so the caller sees a finished attempt with no session.
            /// </summary>
            private void OnSilentLogin()
            {
                if (Facebook.Unity.FB.IsInitialized && Facebook.Unity.FB.IsLoggedIn)
                {
                    GetUserData();
                }
                else
                {
                    InvokeLoginCallback();
                }
            }

            /// <summary>
            /// On failure, any partial session is logged out before the callback runs, so
            /// IsLoggedIn is false when the caller reacts.
            /// </summary>
            private void OnFacebookLogin(Facebook.Unity.ILoginResult result)
            {
                if (IsLoginSuccessful(result))
                {
                    GetUserData();
                }
                else
                {
                    Facebook.Unity.FB.LogOut(null);
                    InvokeLoginCallback();
                }
            }

            /// <summary>
            /// Treats the login as successful only when the SDK reports no error and the result
            /// dictionary has a non-empty user_id. For example, a cancelled dialog with no error
            /// and no user_id returns false.
            /// </summary>
            private bool IsLoginSuccessful(Facebook.Unity.ILoginResult result)
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    return false;
                }

                var resultDictionary = (Dictionary<string, object>)result.ResultDictionary;
                object userIdValue;
                bool success = resultDictionary.TryGetValue("user_id", out userIdValue) && !string.IsNullOrEmpty((string)userIdValue);
                Debug.Log("facebook login success:" + success);
                return success;
            }

            /// <summary>
            /// Task that reloads the user's Facebook achievement ids, at most 200 per request, and
            /// replaces the shared _userAchievements list with them before raising Complete.
            /// Priority is never assigned, so it stays 0.
            /// </summary>
            private class GetUserAchivementsTask : IFacebookTask
            {
                public System.Action<IFacebookTask> Complete { get; set; }
                public System.Action<IFacebookTask> Error { get; set; }
                public int Priority { get; private set; }

                public void Start()
                {
                    Facebook.Unity.FB.API("/me/achievements", Facebook.Unity.HttpMethod.GET, OnFbRequestComplete,
                        new Dictionary<string, string> { { "fields", "data{achievement{id}}" }, { "limit", "200" } });
                }

                public void Stop()
                {
                }

                private void OnFbRequestComplete(Facebook.Unity.IResult result)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        UnityEngine.Debug.LogWarning("Error getting achievements");
                        if (Error != null)
                        {
                            Error(this);
                        }
                    }
                    else
                    {
                        // The list is replaced before parsing, so a response with no usable data
                        // array leaves an empty cache rather than old ids.
                        _userAchievements = new List<string>();

                        Dictionary<string, object> deserialized = JsonReader.Deserialize<Dictionary<string, object>>(result.RawResult);

                        // Arrays from JsonReader are read here as dictionary arrays. Each item is
                        // expected to hold data.achievement.id.
                        Dictionary<string, object>[] achivments = deserialized["data"] as Dictionary<string, object>[];
                        if (achivments != null)
                            foreach (var achivment in achivments)
                            {
                                var data = achivment["data"] as Dictionary<string, object>;
                                var obj = data["achievement"] as Dictionary<string, object>;
                                var id = obj["id"] as string;

                                _userAchievements.Add(id);
                            }

                        if (Complete != null)
                        {
                            Complete(this);
                        }
                    }
                }
            }

            /// <summary>
            /// Task that posts one achievement for the user. An id already in the shared cache is
            /// reported as Error without any request, so it is not posted twice. After a successful
            /// post, the id is added to the cache.
            /// </summary>
            private class PostUserAchivementTask : IFacebookTask
            {
                public System.Action<IFacebookTask> Complete { get; set; }
                public System.Action<IFacebookTask> Error { get; set; }
                private readonly string _id;
                public int Priority { get; private set; }

                public PostUserAchivementTask(string id)
                {
                    _id = id;
                }

                public void Start()
                {
                    if (_userAchievements.Contains(_id))
                    {
                        if (Error != null)
                        {
                            Error(this);
                        }
                        return;
                    }

                    // The locale is sent lowercased, and en_us is used when the current locale has
                    // no Facebook locale. For example, a value of EN_GB is sent as en_gb.
                    string loc = Elravan.Locale.Locale.Current.FbLocale;
                    if (!String.IsNullOrEmpty(loc))
                    {
                        loc = loc.ToLower();
                    }
                    else
                    {
                        loc = "en_us";
                    }
                    Facebook.Unity.FB.API(
                        "/me/achievements",
                        Facebook.Unity.HttpMethod.POST,
                        OnFbRequestComplete,
                        new Dictionary<string, string>
                        {
                            {"locale", loc},
                            {"achievement", _id}
                        }
                    );
                }

                public void Stop()
                {
                }

                private void OnFbRequestComplete(Facebook.Unity.IResult result)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        UnityEngine.Debug.LogWarning("Error posting achievement " + result.RawResult);
                        if (Error != null)
                        {
                            Error(this);
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.Log(string.Format("Successfully posted FB achivement {0}", _id));
                        if (!_userAchievements.Contains(_id))
                        {
                            _userAchievements.Add(_id);
                        }

                        if (Complete != null)
                        {
                            Complete(this);
                        }
                    }
                }
            }

            /// <summary>
            /// Achievement ids known to be posted for the current user, shared by both achievement
            /// tasks. Init replaces it with an empty list, and logout sets it to null.
            /// </summary>
            private static List<string> _userAchievements = new List<string>();

            /// <summary>
            /// One request for permissions, a 64 by 64 picture and the name. UserDataReceived turns
            /// the response into profile fields and finishes the login.
            /// </summary>
            private void GetUserData()
            {
                Facebook.Unity.FB.API("me?fields=permissions,picture.width(64).height(64),name", Facebook.Unity.HttpMethod.GET, UserDataReceived);
            }

            /// <summary>
            /// Starts a fresh list on every load, so friends from an earlier load are dropped and
            /// each page appends to the new list.
            /// </summary>
            private void GetUserFriends()
            {
                FriendsData = new List<SocialUserData>();

                Facebook.Unity.FB.API("me/friends?fields=name,id,picture.width(64).height(64)", Facebook.Unity.HttpMethod.GET, FriendsDataRecived);
            }

            private void FriendsDataRecived(Facebook.Unity.IResult result)
            {
                ParseFriendsResponse(result.RawResult);
            }

            /// <summary>
            /// Walks the paging chain. Each page is parsed and appended, and while a next URL is
            /// present it is fetched with a RawLoader whose completion re-enters this method. The
            /// friends callback runs when a page has no next link or fails to parse, so a parse
            /// error ends paging with the friends gathered so far.
            /// </summary>
            private void ParseFriendsResponse(string response)
            {
                var next = ParseFriends(response);
                if (next == null)
                {
                    if (_onFriendsLoaded != null)
                    {
                        _onFriendsLoaded();
                    }

                    return;
                }

                var request = Elravan.Network.WebRequestBridge.WebRequestFactory.Instance.CreateWebRequest(next);
                var loader = new RawLoader("facebook paging", false);
                loader.Complete += OnPagingRequestComplete;
                loader.Load(request);
            }

            private void OnPagingRequestComplete(RequestLoader requestLoader)
            {
                ParseFriendsResponse(requestLoader.RawData);
            }

            /// <summary>
            /// Parses one friends page with MiniJSON, whose arrays come back as List&lt;object&gt;,
            /// then appends the profiles to FriendsData and returns the paging.next URL or null. An
            /// exception while reading the page returns null and discards that page's friends,
            /// because they are added to FriendsData only after the whole page is read.
            /// </summary>
            private string ParseFriends(string response)
            {
                string next = null;
                try
                {
                    var gameFriends = new List<SocialUserData>();
                    var dict = Json.Deserialize(response) as Dictionary<string, object>;
                    object data;
                    if (dict.TryGetValue("data", out data))
                    {
                        var friends = data as List<object>;
                        foreach (var friend in friends)
                        {
                            gameFriends.Add(GetProfile(friend as Dictionary<string, object>));
                        }
                    }

                    if (dict.TryGetValue("paging", out data))
                    {
                        var paging = data as Dictionary<string, object>;
                        object nextData;
                        if (paging.TryGetValue("next", out nextData))
                        {
                            next = (string)nextData;
                        }
                    }

                    var list = FriendsData as List<SocialUserData>;
                    if (list != null)
                        list.AddRange(gameFriends);
                }
                catch (Exception)
                {
                    next = null;
                    Debug.LogError("Error parsing FB friends request response");
                }

                return next;
            }

            /// <summary>
            /// An unparsable body, a null body, an SDK error and a normal response each end in one
            /// InvokeLoginCallback call, so the login attempt is finished either way. On a normal
            /// response the permissions field is merged into the shared map and the name and
            /// picture are stored.
            /// </summary>
            private void UserDataReceived(Facebook.Unity.IResult result)
            {
                Debug.Log("UserDataReceived:" + result.RawResult);

                Dictionary<string, object> dictionary;

                try
                {
                    dictionary = JsonReader.Deserialize<Dictionary<string, object>>(result.RawResult);
                }
                catch (Exception)
                {
                    InvokeLoginCallback();
                    return;
                }

                if (string.IsNullOrEmpty(result.Error))
                {
                    if (dictionary == null)
                    {
                        InvokeLoginCallback();
                        return;
                    }

                    if (dictionary.ContainsKey("permissions"))
                    {
                        var permissions = dictionary["permissions"] as Dictionary<string, object>;

                        if (permissions != null)
                        {
                            UpdatePermissions(permissions);
                        }
                    }

                    var userData = GetProfile(dictionary);

                    if (userData != null)
                    {
                        UserName = userData.Name;
                        UserPicture = userData.PictureUrl;
                    }
                    else
                    {
                        UnityEngine.Debug.Log("Couldn't fetch FB user data");
                    }

                    InvokeLoginCallback();
                }
                else
                {
                    InvokeLoginCallback();
                }
            }

            /// <summary>
            /// Overwrites the entries present in the new response and keeps the others, so a
            /// permission absent from this response keeps its earlier state.
            /// </summary>
            private void UpdatePermissions(Dictionary<string, object> dict)
            {
                var newPermissions = ParsePermissions(dict);
                foreach (var kvp in newPermissions)
                {
                    _permissions[kvp.Key] = kvp.Value;
                }
            }

            /// <summary>
            /// Reads the data array of a permissions response into a map from name to granted flag.
            /// Entries without permission and status strings are skipped, and only the status
            /// granted gives true; for example, {permission: user_friends, status: declined} yields
            /// user_friends = false. A null dictionary, or a missing or non-array data field, gives
            /// an empty result.
            /// </summary>
            private static Dictionary<string, bool> ParsePermissions(Dictionary<string, object> dict)
            {
                var result = new Dictionary<string, bool>();
                if (dict == null || !dict.ContainsKey("data"))
                {
                    return result;
                }

                var data = dict["data"] as Dictionary<string, object>[];
                if (data == null)
                {
                    return result;
                }

                foreach (var entry in data)
                {
                    if (entry == null || !entry.ContainsKey("permission") || !entry.ContainsKey("status"))
                    {
                        continue;
                    }

                    var key = entry["permission"] as string;
                    var value = entry["status"] as string;
                    if (key == null || value == null)
                    {
                        continue;
                    }

                    result.Add(key, value == "granted");
                }

                return result;
            }

            /// <summary>
            /// Builds a profile from an object with id, name and picture.data, leaving a missing id
            /// or name as null. A picture whose is_silhouette flag is true, which the Graph API
            /// sets for the default profile image, gives a null picture URL.
            /// </summary>
            private SocialUserData GetProfile(Dictionary<string, object> responseObject)
            {
                if (responseObject == null)
                {
                    return null;
                }

                object dataValue;

                // parse the values
                string userId = responseObject.TryGetValue("id", out dataValue) ? (string)dataValue : null;
                string userName = responseObject.TryGetValue("name", out dataValue) ? (string)dataValue : null;
                string pictureUrl = null;

                if (responseObject.TryGetValue("picture", out dataValue))
                {
                    // dataValue is reused: it first holds picture, then picture.data, then
                    // is_silhouette.
                    if ((dataValue as Dictionary<string, object>).TryGetValue("data", out dataValue))
                    {
                        object pictureUrlValue;
                        if ((dataValue as Dictionary<string, object>).TryGetValue("url", out pictureUrlValue))
                        {
                            pictureUrl = (string)pictureUrlValue;
                        }

                        if ((dataValue as Dictionary<string, object>).TryGetValue("is_silhouette", out dataValue))
                        {
                            if ((bool)dataValue)
                            {
                                pictureUrl = null;
                            }
                        }
                    }
                }

                return new SocialUserData(SocialPlatform.Facebook, userId, userName, pictureUrl);
            }

            /// <summary>
            /// Ends a login attempt. When a session exists it reports the Facebook connection to
            /// tracking, then it runs and clears the stored callback, so one attempt notifies at
            /// most once.
            /// </summary>
            private void InvokeLoginCallback()
            {
                if (Facebook.Unity.FB.IsInitialized && Facebook.Unity.FB.IsLoggedIn)
                {
                    global::Rambo.Statistic.TrackingSystem.Instance.FBConnected(UserId);
                }
                if (_onLogin != null)
                {
                    _onLogin();
                }

                _onLogin = null;
            }

            /// <summary>
            /// Forgets cached permissions and drops pending callbacks, so responses that arrive
            /// later notify nobody. The SDK's login state is not changed.
            /// </summary>
            public void Uninit ()
            {
                _permissions.Clear();

                _onInitialized = null;
                _onLogin = null;
                _onFriendsLoaded = null;
                _onInvited = null;
            }
        }

        #endregion

        #region GoogleServicesProvider

        /// <summary>
        /// Play Games provider, a MonoBehaviour on a persistent GameObject. Login, friends and
        /// achievements go through PlayGamesPlatform.Instance. Permission requests and invites do
        /// nothing here, and CheckPermission returns false.
        /// </summary>
        class GoogleServicesProvider : MonoBehaviour, ISocialProvider
        {
            /// <summary>
            /// PlayerPrefs key for a flag that blocks silent login: 1 means blocked, and 0 or
            /// missing means allowed.
            /// </summary>
            private const string _gpgsAutoLoginCancelledKey = "gpgsAutoLoginCancelled";

            private Action _onLogin;
            private Action _onFriendsLoaded;

            /// <summary>
            /// Maps a game achievement id to its Play Games ids, loaded in Init. Index i of the
            /// array is the id used for level i.
            /// </summary>
            private Dictionary<string, string[]> _achievementIdMap;

            public bool IsLoggedIn
            {
                get { return PlayGamesPlatform.Instance.IsAuthenticated(); }
            }

            public string UserId
            {
                get { return PlayGamesPlatform.Instance.GetUserId(); }
            }

            public string UserName
            {
                get { return PlayGamesPlatform.Instance.GetUserDisplayName(); }
            }

            public string UserPicture { get; private set; }

            public string UserEmail
            {
                get { return GetEmail(); }
            }

            public void RequestPermission(string id, Action<bool> onComplete)
            {
            }

            public bool CheckPermission(string id)
            {
                return false;
            }

            public IEnumerable<SocialUserData> FriendsData { get; private set; }

            /// <summary>
            /// In debug builds, enables plugin debug logs. It then loads the achievement id map
            /// from the Achievements/ggs text resource, unloads the asset once it is parsed, and
            /// activates Play Games as the social platform. The callback runs synchronously, before
            /// Init returns.
            /// </summary>
            public void Init(Action onInitialized)
            {
                if (Debug.isDebugBuild)
                {
                    PlayGamesPlatform.DebugLogEnabled = true;
                }

                var achievementsJson = UnityEngine.Resources.Load<TextAsset>(string.Format("Achievements/{0}", "ggs"));
                _achievementIdMap = JsonReader.Deserialize<Dictionary<string, string[]>>(achievementsJson.text);
                UnityEngine.Resources.UnloadAsset(achievementsJson);

                PlayGamesPlatform.Activate();

                if (onInitialized != null)
                {
                    onInitialized();
                }
            }

            private string GetEmail()
            {
                return PlayGamesPlatform.Instance.GetUserEmail();
            }

            /// <summary>
            /// Requires a callback. Of the two values the server auth code request reports, only
            /// the second is forwarded.
            /// </summary>
            public void GetAccessToken(Action<object> onComplete)
            {
                if (onComplete == null)
                {
                    throw new ArgumentNullException("onComplete");
                }

                PlayGamesPlatform.Instance.GetServerAuthCode((commonCode, token) => onComplete(token));
            }

            /// <summary>
            /// A silent attempt is skipped entirely when an earlier silent attempt failed or the
            /// user logged out; in that case _onLogin is not replaced and no callback runs. On
            /// success the block is lifted and the callback runs. A failed silent attempt sets the
            /// block, and a failed attempt with UI allowed changes nothing and does not call the
            /// callback.
            /// </summary>
            public void Login(Action onLogin, bool allowUiLogin)
            {
                if (!allowUiLogin && GetAutoLoginCancelled())
                {
                    return;
                }

                _onLogin = onLogin;

                PlayGamesPlatform.Instance.Authenticate(success =>
                {
                    if (success)
                    {
                        Debug.Log("Google auth success, id = " + UserId);
                        SetAutoLoginCancelled(false);
                        OnLogin();
                    }
                    else if (!allowUiLogin)
                    {
                        SetAutoLoginCancelled(true);
                    }
                }, false);
            }

            private void OnLogin()
            {
                if (_onLogin != null)
                {
                    _onLogin();
                }
            }

            /// <summary>
            /// For example, after Logout stores 1 here, Login(cb, false) returns at once until a
            /// Login with allowUiLogin true succeeds and stores 0.
            /// </summary>
            private bool GetAutoLoginCancelled()
            {
                return PlayerPrefs.GetInt(_gpgsAutoLoginCancelledKey, 0) != 0;
            }

            /// <summary>
            /// Saves at once so the flag is written to storage even if the app closes soon after.
            /// </summary>
            private void SetAutoLoginCancelled(bool value)
            {
                PlayerPrefs.SetInt(_gpgsAutoLoginCancelledKey, (value ? 1 : 0));
                PlayerPrefs.Save();
            }

            /// <summary>
            /// Blocks silent login after signing out, so a later silent Login does not sign the
            /// user back in. The callback runs synchronously.
            /// </summary>
            public void Logout(Action onLogout)
            {
                PlayGamesPlatform.Instance.SignOut();
                SetAutoLoginCancelled(true);
                if (onLogout != null)
                {
                    onLogout();
                }
            }

            /// <summary>
            /// Without a session it logs a warning and neither loads friends nor calls onLoaded.
            /// </summary>
            public void LoadFriends(Action onLoaded)
            {
                if (!IsLoggedIn)
                {
                    Debug.LogWarning("Not logged in");
                    return;
                }

                _onFriendsLoaded = onLoaded;

                PlayGamesPlatform.Instance.LoadFriends(null, OnFriendsLoaded);
            }

            /// <summary>
            /// Rebuilds FriendsData from the local user's friend profiles, with no picture URL.
            /// When the friend list is unavailable, the earlier FriendsData is kept. The callback
            /// runs whether or not loading succeeded.
            /// </summary>
            private void OnFriendsLoaded(bool success)
            {
                if (PlayGamesPlatform.Instance.localUser != null && PlayGamesPlatform.Instance.localUser.friends != null)
                {
                    var gameFriends = new List<SocialUserData>();
                    foreach (IUserProfile profile in PlayGamesPlatform.Instance.localUser.friends)
                    {
                        var id = profile.id;
                        var userName = profile.userName;

                        gameFriends.Add(new SocialUserData(SocialPlatform.GameCenter, id, userName, null));
                    }
                    FriendsData = gameFriends;
                }

                if (_onFriendsLoaded != null)
                {
                    _onFriendsLoaded();
                }
            }

            public void InviteFriends(Action<object> onInvited)
            {
            }

            /// <summary>
            /// Translates a game achievement id and level into a Play Games id through the map,
            /// then reports progress. Unknown ids and levels past the end of the array are logged
            /// and dropped; for example, an id mapped to two Play Games ids accepts levels 0 and 1
            /// and rejects level 2. Nothing is reported without a session.
            /// </summary>
            public void ReportAchievement(string id, uint level, float progress)
            {
                if (!IsLoggedIn)
                {
                    return;
                }

                if (!_achievementIdMap.ContainsKey(id) || level >= _achievementIdMap[id].Length)
                {
                    Debug.LogError(string.Format("GGS doesn't contain achievement id for {0}[{1}]", id, level));
                    return;
                }

                string achivIntId = _achievementIdMap[id][level];
                PlayGamesPlatform.Instance.ReportProgress(achivIntId, progress, null);
            }

            public void ShowAchievementsUi()
            {
                PlayGamesPlatform.Instance.ShowAchievementsUI();
            }

            /// <summary>
            /// Drops pending callbacks. The auto-login flag and the Play Games session are left as
            /// they are.
            /// </summary>
            public void Uninit()
            {
                _onLogin = null;
                _onFriendsLoaded = null;
            }
        }

        #endregion

        #region SocialManagerBase

        /// <summary>
        /// Implements ISocialManager on top of a provider table supplied by the subclass. Most
        /// calls look up the provider for a platform, and when the table has no entry they do
        /// nothing or return null or false. Provider callbacks are turned into the events declared
        /// here.
        /// </summary>
        private abstract class SocialManagerBase : ISocialManager
        {
            public event Action Initialized;
            public event Action<SocialPlatform> LoggedIn;
            public event Action<SocialPlatform> LoggedOut;
            public event Action<SocialPlatform> FriendsLoaded;
            public event Action<SocialPlatform, object> FriendsInvited;

            /// <summary>
            /// Builds a new list from the table keys on each read, so changes to the returned list
            /// do not affect the providers.
            /// </summary>
            public List<SocialPlatform> Platforms
            {
                get { return Providers.Keys.ToList(); }
            }

            protected abstract Dictionary<SocialPlatform, ISocialProvider> Providers { get; }

            /// <summary>
            /// Per platform, a map from friend social id to game id. It is filled after friends
            /// load and server linking, and a platform's map is replaced as a whole on every
            /// friends load.
            /// </summary>
            private readonly Dictionary<SocialPlatform, Dictionary<string, string>> _friendsIdMap =
                new Dictionary<SocialPlatform, Dictionary<string, string>>();
            public Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap
            {
                get { return _friendsIdMap; }
            }

            /// <summary>
            /// Marks every provider uninitialized before starting any. Otherwise a provider that
            /// completes synchronously inside its Init call could find all entries true while
            /// others are still missing from the map. Initialized is raised when the last provider
            /// reports; with the Android table, for example, it fires after both the Facebook and
            /// Google callbacks have run.
            /// </summary>
            public virtual void Init()
            {
                var initStatus = new Dictionary<ISocialProvider, bool>();

                foreach (var kvp in Providers)
                {
                    initStatus.Add(kvp.Value, false);
                }

                foreach (var kvp in Providers)
                {
                    //Fix c# bug with closure
                    var kvpOriginal = kvp;
                    kvp.Value.Init(() =>
                    {
                        initStatus[kvpOriginal.Value] = true;
                        if (initStatus.All(kvp2 => kvp2.Value))
                        {
                            if (Initialized != null)
                            {
                                Initialized();
                            }
                        }
                    });
                }
            }

            /// <summary>
            /// Lets each provider drop its pending callbacks, then removes all subscribers so a
            /// later Init starts with no listeners.
            /// </summary>
            public void Uninit()
            {
                foreach (ISocialProvider prv in Providers.Values)
                { 
                    prv.Uninit();
                }

                Initialized = null;
                LoggedIn = null;
                LoggedOut = null;
                FriendsLoaded = null;
                FriendsInvited = null;
            }

            #region Logins

            /// <summary>
            /// The provider's callback is wrapped so completion goes through OnLogin with the
            /// platform. The Facebook provider also calls back after a failed attempt, so LoggedIn
            /// marks a finished attempt, and handlers check IsLoggedIn for the outcome.
            /// </summary>
            public virtual void Login(SocialPlatform platform, bool allowUiLogin)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.Login(() => OnLogin(platform), allowUiLogin);
                }
            }

            public virtual void Logout(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.Logout(() => OnLogout(platform));
                }
            }

            public virtual void LoadFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.LoadFriends(() => OnFriendsLoaded(platform));
                }
            }

            /// <summary>
            /// Forwards the provider's raw invite result, together with the platform, through
            /// FriendsInvited.
            /// </summary>
            public virtual void InviteFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.InviteFriends(o =>
                    {
                        if (FriendsInvited != null)
                        {
                            FriendsInvited(platform, o);
                        }
                    });
                }
            }

            /// <summary>
            /// False both for a missing provider and for a provider without a session.
            /// </summary>
            public virtual bool IsLoggedIn(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null && provider.IsLoggedIn;
            }

            public virtual string GetId(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider == null ? null : provider.UserId;
            }

            public virtual string GetUserName(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider == null ? null : provider.UserName;
            }

            public string GetUserEmail(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider == null ? null : provider.UserEmail;
            }

            public virtual string GetUserPicture(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider == null ? null : provider.UserPicture;
            }

            /// <summary>
            /// For a platform with no provider, the callback still runs with false, so callers get
            /// an answer on that path.
            /// </summary>
            public void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.RequestPermission(permissionId, onComplete);
                }
                else if (onComplete != null)
                {
                    onComplete(false);
                }
            }

            public bool CheckPermission(SocialPlatform platform, string permissionId)
            {
                var provider = TryGetProvider(platform);
                return provider != null && provider.CheckPermission(permissionId);
            }

            /// <summary>
            /// Expects a platform present in the table. The provider decides how the token arrives:
            /// synchronously for Facebook, after a server auth code request for Play Games.
            /// </summary>
            public void GetAccessToken(SocialPlatform platform, Action<object> onComplete)
            {
                var provider = TryGetProvider(platform);
                provider.GetAccessToken(onComplete);
            }

            /// <summary>
            /// Returns the provider's live collection. For Facebook this is the list being filled
            /// page by page during a load.
            /// </summary>
            public virtual IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider == null ? null : provider.FriendsData;
            }

            /// <summary>
            /// The lookup used by the public methods. A platform outside this manager's table
            /// yields null.
            /// </summary>
            private ISocialProvider TryGetProvider(SocialPlatform platform)
            {
                return Providers.ContainsKey(platform) ? Providers[platform] : null;
            }

            /// <summary>
            /// Runs after a provider finishes a login attempt. A provider with a session starts
            /// loading friends before LoggedIn is raised, so LoggedIn handlers run while the
            /// friends request is still pending.
            /// </summary>
            private void OnLogin(SocialPlatform platform)
            {
                if (TryGetProvider(platform).IsLoggedIn)
                {
                    LoadFriends(platform);
                }

                if (LoggedIn != null)
                {
                    LoggedIn(platform);
                }
            }

            private void OnLogout(SocialPlatform platform)
            {
                if (LoggedOut != null)
                {
                    LoggedOut(platform);
                }
            }

            #endregion

            #region Friends

            /// <summary>
            /// Friend ids are sent to the game server under this platform's link code, which turns
            /// social ids into game ids for FriendsIdMap. A provider whose FriendsData is null is
            /// treated as having no friends.
            /// </summary>
            private void OnFriendsLoaded(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);

                // All friend ids go under one link code key, which is the shape
                // LinkUsersQueue.Setup expects.
                var linkCode = LinkCodes.Get(platform);
                var users = new Dictionary<string, List<string>>{{linkCode, new List<string>()}};
                if (provider.FriendsData != null)
                foreach (var friend in provider.FriendsData)
                {
                    users[linkCode].Add(friend.Id);
                }

                // The map is reset to empty before linking, so the platform shows no linked
                // friends until the queue completes.
                _friendsIdMap[platform] = new Dictionary<string, string>();
                // Runs one task at a time, in sequence and without priorities. Each task covers
                // one batch of ids.
                var queue = new LinkUsersQueue(1, false, TaskQueueMode.Sequence);

                queue.Setup(users);

                // Takes the merged map for this link code, if any batch answered, and then raises
                // FriendsLoaded. The event therefore follows server linking, not the provider
                // load.
                queue.Complete += request =>
                {
                    if (queue.IdMap.ContainsKey(linkCode))
                    {
                        _friendsIdMap[platform] = queue.IdMap[linkCode];
                    }

                    if (FriendsLoaded != null)
                    {
                        FriendsLoaded(platform);
                    }
                };

                // A failed batch shows the reload dialog, using the server's error code when the
                // link request exists. This handler does not raise FriendsLoaded.
                queue.Error += request =>
                {
                    if (request.LinkRequest != null)
                    {
                        GameStateManager.ReloadAppDialog(new global::Rambo.Utils.ComplexErrorCode(global::Rambo.Utils.GameErrorCode.LinkError, request.LinkRequest.ErrorCode));
                    }
                    else
                    {
                        GameStateManager.ReloadAppDialog(new global::Rambo.Utils.ComplexErrorCode(global::Rambo.Utils.GameErrorCode.LinkError));
                    }
                };

                queue.Start();
            }

            #endregion

            #region Achievements

            /// <summary>
            /// Sends the same report to GameCenter, GoogleServices and Facebook. Platforms missing
            /// from the table are skipped.
            /// </summary>
            public void ReportAchievement(string id, uint level, float progress)
            {
                ReportAchievement(SocialPlatform.GameCenter, id, level, progress);
                ReportAchievement(SocialPlatform.GoogleServices, id, level, progress);
                ReportAchievement(SocialPlatform.Facebook, id, level, progress);
            }

            public void ReportAchievement(SocialPlatform platform, string id, uint level, float progress)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.ReportAchievement(id, level, progress);
                }
            }

            public void ShowAchievementsUi(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.ShowAchievementsUi();
                }
            }

            public void ResetAchievements(SocialPlatform platform)
            {
            }

            public void ResetAchievements()
            {
            }

            #endregion

            public void SendRequest(SocialPlatform platform, params object[] data)
            {
            }

            #region LinkUsersRequest

            /// <summary>
            /// Sends one batch of social ids, grouped by link code, to the server in a single
            /// LinkUsersRequest. It stores the returned map from social id to game id for each link
            /// code.
            /// </summary>
            class LinkUsersTask : ITask<LinkUsersTask>
            {
                private readonly Dictionary<string, List<string>> _users;
                private readonly Dictionary<string, Dictionary<string, string>> _idMap = new Dictionary<string, Dictionary<string, string>>();

                private LinkUsersRequest _linkRequest;

                public LinkUsersTask(Dictionary<string, List<string>> users)
                {
                    _users = users;
                }

                public System.Action<LinkUsersTask> Complete { get; set; }
                public System.Action<LinkUsersTask> Error { get; set; }
                public int Priority { get; private set; }

                public Dictionary<string, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                public LinkUsersRequest LinkRequest
                {
                    get
                    {
                        return _linkRequest;
                    }
                }
                
                /// <summary>
                /// A new request is created on each Start. LinkRequest exposes it so an error
                /// handler can read its error code.
                /// </summary>
                public void Start()
                {
                    Debug.Log("start link task");

                    _linkRequest = new LinkUsersRequest(_users);
                    _linkRequest.Complete += OnRequestComplete;
                    _linkRequest.Error += OnRequestError;
                    _linkRequest.Start();
                }

                public void Stop()
                {
                    if (_linkRequest != null)
                    {
                        _linkRequest.Stop();
                    }
                }

                /// <summary>
                /// For each link code in the response, replaces the stored map with the server's
                /// map for that code.
                /// </summary>
                private void OnRequestComplete(HttpRequest request)
                {
                    Debug.Log("link task OnRequestComplete");

                    var linkResult = request as LinkUsersRequest;

                    foreach (var linkCode in linkResult.PlayerInfos.Keys)
                    {
                        var code = linkCode;
                        var playerIds = linkResult.PlayerInfos[code];

                        _idMap[code] = playerIds;
                    }

                    if (Complete != null)
                    {
                        Complete(this);
                    }
                }

                private void OnRequestError(HttpRequest request)
                {

                    if (Error != null)
                    {
                        Error(this);
                    }
                }
            }

            /// <summary>
            /// Task queue that splits friend ids into server-sized batches and merges each finished
            /// batch into one map per link code.
            /// </summary>
            private class LinkUsersQueue : TaskQueue<LinkUsersTask>
            {
                private readonly Dictionary<string, Dictionary<string, string>> _idMap = new Dictionary<string, Dictionary<string, string>>();
                public Dictionary<string, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                public LinkUsersQueue(int maxThreads, bool usePriority, TaskQueueMode mode)
                    : base(maxThreads, usePriority, mode)
                {
                }

                /// <summary>
                /// Creates one task per batch of at most LinkUsersIdCount ids for each link code. A
                /// link code with no ids adds no tasks.
                /// </summary>
                public void Setup(Dictionary<string, List<string>> users)
                {
                    foreach (var linkCode in users.Keys)
                    {
                        var code = linkCode;
                        var idLst = users[code];
                        var idCount = idLst.Count;

                        if (idCount == 0)
                        {
                            continue;
                        }

                        // Always counts one extra batch. When the count divides exactly, the last
                        // batch is empty and the break below stops it. For example, with a batch
                        // size of 50, 120 ids give 3 batches of 50, 50 and 20. With 100 ids,
                        // taskCount is 3, and the third start of 100 has count 0.
                        var taskCount = (idCount / global::Rambo.Configuration.Config.Instance.LinkUsersIdCount) + 1;
                        for (int i = 0; i < taskCount; i++)
                        {
                            var start = i * global::Rambo.Configuration.Config.Instance.LinkUsersIdCount;
                            var count = idCount - start;

                            if (count > global::Rambo.Configuration.Config.Instance.LinkUsersIdCount)
                            {
                                count = global::Rambo.Configuration.Config.Instance.LinkUsersIdCount;
                            }

                            if (count == 0)
                            {
                                break;
                            }

                            var subIds = idLst.GetRange(start, count);

                            var linkTask = new LinkUsersTask(new Dictionary<string, List<string>>{{code, subIds}});

                            // Only Complete is hooked here, to merge each batch's results into
                            // IdMap.
                            linkTask.Complete += OnTaskCompleteMethod;

                            Add(linkTask);
                        }
                    }
                }

                /// <summary>
                /// Merges a finished batch into the queue map. A social id seen in several batches
                /// keeps the last game id written.
                /// </summary>
                private void OnTaskCompleteMethod(LinkUsersTask linkTask)
                {
                    foreach (var linkCode in linkTask.IdMap.Keys)
                    {
                        if (!_idMap.ContainsKey(linkCode))
                        {
                            _idMap[linkCode] = new Dictionary<string, string>();
                        }

                        foreach (var socialIdToGameId in linkTask.IdMap[linkCode])
                        {
                            _idMap[linkCode][socialIdToGameId.Key] = socialIdToGameId.Value;
                        }
                    }
                }
            }

            #endregion
        }

        #endregion

        #region ISocialProvider

        /// <summary>
        /// Contract that each platform provider fulfils for SocialManagerBase. The callbacks may
        /// run later from an SDK response or synchronously inside the call, as Google's Init and
        /// Logout do.
        /// </summary>
        private interface ISocialProvider
        {
            void Init(Action onInitialized);
            void Login(Action onLogin, bool allowUiLogin);
            void Logout(Action onLogout);
            void LoadFriends(Action onLoaded);
            void InviteFriends(Action<object> onInvited);

            bool IsLoggedIn { get; }
            string UserId { get; }
            string UserName { get; }
            string UserPicture { get; }
            string UserEmail { get; }
            void GetAccessToken(Action<object> onComplete);

            void RequestPermission(string id, Action<bool> onComplete);
            bool CheckPermission(string id);

            IEnumerable<SocialUserData> FriendsData { get; }

            void ReportAchievement(string id, uint level, float progress);
            void ShowAchievementsUi();

            void Uninit();
        }

        #endregion
    }
}
