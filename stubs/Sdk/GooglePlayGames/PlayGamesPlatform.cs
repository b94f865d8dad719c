// Stands in for Google Play Games for Unity (GooglePlayGames.PlayGamesPlatform, 0.9 API): a sign-in service with
// no Google behind it. Nobody is signed in until an Authenticate call with the sign-in UI allowed.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        private string _userId;

        private PlayGamesPlatform()
        {
            localUser = new PlayGamesLocalUser();
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform()); }
        }

        public PlayGamesLocalUser localUser { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>
        /// A silent attempt succeeds only for a user already signed in; otherwise the user signs in here.
        /// </summary>
        public void Authenticate(Action<bool> callback, bool silent)
        {
            if (_userId == null && !silent)
            {
                _userId = Guid.NewGuid().ToString("N");
            }
            callback(_userId != null);
        }

        public bool IsAuthenticated()
        {
            return _userId != null;
        }

        public string GetUserId()
        {
            return _userId;
        }

        public string GetUserDisplayName()
        {
            return _userId;
        }

        /// <summary>
        /// The user shares no e-mail address: null.
        /// </summary>
        public string GetUserEmail()
        {
            return null;
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
        {
            if (_userId == null)
            {
                callback(CommonStatusCodes.SignInRequired, null);
                return;
            }
            callback(CommonStatusCodes.Success, Guid.NewGuid().ToString("N"));
        }

        public void SignOut()
        {
            _userId = null;
        }

        public void LoadFriends(PlayGamesLocalUser user, Action<bool> callback)
        {
            callback(_userId != null);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(_userId != null);
            }
        }

        public void ShowAchievementsUI()
        {
        }
    }
}
