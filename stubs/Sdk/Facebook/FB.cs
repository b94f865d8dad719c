// Stands in for the Facebook SDK for Unity (Facebook.Unity.FB): a sign-in service with no Facebook behind it.
// Nobody is logged in until a LogInWith... call through it; the Graph API answers from the logged-in user alone.
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace Facebook.Unity
{
    public static class FB
    {
        private static readonly List<string> _grantedPermissions = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogOut(Action onLogout)
        {
            AccessToken.CurrentAccessToken = null;
            _grantedPermissions.Clear();
            if (onLogout != null)
            {
                onLogout();
            }
        }

        /// <summary>
        /// Answers "me" (id, name, permissions) and "me/permissions" for the logged-in user; other reads give an
        /// empty "data" list and posts succeed. Without a login every call fails.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IResult> callback, IDictionary<string, string> formData = null)
        {
            var token = AccessToken.CurrentAccessToken;
            FacebookResult result;
            if (token == null)
            {
                result = new FacebookResult(null, "not logged in");
            }
            else
            {
                var path = query.TrimStart('/').Split('?')[0];
                var permissions = new Dictionary<string, object>
                {
                    { "data", _grantedPermissions.Select(p => new Dictionary<string, object> { { "permission", p }, { "status", "granted" } }).ToArray() }
                };
                object body;
                if (method == HttpMethod.POST)
                {
                    body = new Dictionary<string, object> { { "success", true } };
                }
                else if (path == "me")
                {
                    body = new Dictionary<string, object> { { "id", token.UserId }, { "name", token.UserId }, { "permissions", permissions } };
                }
                else if (path == "me/permissions")
                {
                    body = permissions;
                }
                else
                {
                    body = new Dictionary<string, object> { { "data", new object[0] } };
                }
                result = new FacebookResult(JsonWriter.Serialize(body), null);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>The logged-in user's friends, as a test gives them; none by default.</summary>
        public static readonly List<string> Friends = new List<string>();

        /// <summary>
        /// The user picks every friend and the request is sent to them (a new request id, the ids comma-joined as in
        /// the editor); with no friend to pick the request ends as cancelled.
        /// </summary>
        public static void AppRequest(string message, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            if (callback != null)
            {
                callback(new FacebookResult(Friends.Count == 0 ? "{\"cancelled\":true}"
                    : JsonWriter.Serialize(new Dictionary<string, object> { { "request", Guid.NewGuid().ToString("N") }, { "to", string.Join(",", Friends) } }), null));
            }
        }

        /// <summary>
        /// The app was not opened from a link: an empty result.
        /// </summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            callback(new FacebookResult(null, null));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
        }

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (AccessToken.CurrentAccessToken == null)
            {
                AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
            }
            foreach (var permission in permissions.Where(p => !_grantedPermissions.Contains(p)))
            {
                _grantedPermissions.Add(permission);
            }
            var token = AccessToken.CurrentAccessToken;
            var raw = JsonWriter.Serialize(new Dictionary<string, object>
            {
                { "user_id", token.UserId },
                { "access_token", token.TokenString },
                { "granted_permissions", _grantedPermissions.ToArray() }
            });
            if (callback != null)
            {
                callback(new FacebookResult(raw, null));
            }
        }

        public static class Mobile
        {
            /// <summary>
            /// No deferred link waits for this install: an empty result.
            /// </summary>
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                if (callback != null)
                {
                    callback(new FacebookResult(null, null));
                }
            }
        }
    }
}
