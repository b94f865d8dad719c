namespace Elravan.Common
{
    using System;
    using System.IO;
    using System.Linq;
    using Elravan.Social;
    using UnityEngine;

    /// <summary>
    /// Keeps what a crash report needs: the current session's info (saved in PlayerPrefs, so the
    /// next start knows the last session's), and a crash log written when an exception is not
    /// caught. The next start reports that log through TryLogCrashReport.
    /// </summary>
    public static class UncaughtExceptionManager
    {
        private const string SessionKey = "uem_session_";

        private const string PausedKey = "uem_paused_before_exit";

        private const string CrashLogFile = "crash.log";

        private static bool _inited;

        private static ISocialManager _socialManager;

        static UncaughtExceptionManager()
        {
            Init();
        }

        public class SessionInfo
        {
            public string ClientVersion;

            public string ClientType;

            public string ClientSocial;

            public string ServerVersion;

            public string ErrorId;

            public string UserId;

            public string SessionId;
        }

        public static SessionInfo CurrentSessionInfo { get; private set; }

        /// <summary>
        /// The info the previous run saved; its fields are null when nothing was saved.
        /// </summary>
        public static SessionInfo LastSessionInfo { get; private set; }

        /// <summary>
        /// True when the app went to the background or restarted itself on purpose, so an end of
        /// the session that follows is not a crash. Kept in PlayerPrefs.
        /// </summary>
        public static bool PausedBeforeExit
        {
            get { return PlayerPrefs.GetInt(PausedKey, 0) != 0; }
            set
            {
                PlayerPrefs.SetInt(PausedKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// PausedBeforeExit as the previous session left it.
        /// </summary>
        public static bool PausedBeforeExitCached { get; set; }

        public static void SaveSessionInfo()
        {
            var info = CurrentSessionInfo;
            PlayerPrefs.SetString(SessionKey + "ClientVersion", info.ClientVersion ?? string.Empty);
            PlayerPrefs.SetString(SessionKey + "ClientType", info.ClientType ?? string.Empty);
            PlayerPrefs.SetString(SessionKey + "ClientSocial", info.ClientSocial ?? string.Empty);
            PlayerPrefs.SetString(SessionKey + "ServerVersion", info.ServerVersion ?? string.Empty);
            PlayerPrefs.SetString(SessionKey + "UserId", info.UserId ?? string.Empty);
            PlayerPrefs.SetString(SessionKey + "SessionId", info.SessionId ?? string.Empty);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Reports, once, the crash log that an uncaught exception left in an earlier session.
        /// </summary>
        public static void TryLogCrashReport()
        {
            var path = CrashLogPath();
            if (!File.Exists(path))
            {
                return;
            }

            var crashLog = File.ReadAllText(path);
            File.Delete(path);
            global::Rambo.Statistic.StatisticSystem.ReportCrash(crashLog);
        }

        /// <summary>
        /// Keeps ClientSocial naming the platforms the player is signed in to, such as
        /// "Facebook,GoogleServices", and saves the session info whenever that changes.
        /// </summary>
        public static void InitSocial(ISocialManager socialManager)
        {
            UninitSocial();
            _socialManager = socialManager;
            socialManager.LoggedIn += OnSocialChanged;
            socialManager.LoggedOut += OnSocialChanged;
            OnSocialChanged(SocialPlatform.Undefined);
        }

        /// <summary>
        /// Throws on purpose, to test crash reports.
        /// </summary>
        public static void ForceCrash()
        {
            throw new InvalidOperationException("Forced crash");
        }

        /// <summary>
        /// Stops watching for uncaught exceptions and starts a new session info; the next use
        /// watches again.
        /// </summary>
        public static void Uninit()
        {
            UninitSocial();
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            _inited = false;
            Init();
        }

        private static void Init()
        {
            if (_inited)
            {
                return;
            }

            _inited = true;
            LastSessionInfo = LoadSessionInfo();
            CurrentSessionInfo = new SessionInfo();
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private static void OnSocialChanged(SocialPlatform platform)
        {
            CurrentSessionInfo.ClientSocial = string.Join(",",
                _socialManager.Platforms.Where(_socialManager.IsLoggedIn).Select(p => p.ToString()).ToArray());
            SaveSessionInfo();
        }

        private static void UninitSocial()
        {
            if (_socialManager != null)
            {
                _socialManager.LoggedIn -= OnSocialChanged;
                _socialManager.LoggedOut -= OnSocialChanged;
                _socialManager = null;
            }
        }

        private static SessionInfo LoadSessionInfo()
        {
            return new SessionInfo
            {
                ClientVersion = Load("ClientVersion"),
                ClientType = Load("ClientType"),
                ClientSocial = Load("ClientSocial"),
                ServerVersion = Load("ServerVersion"),
                UserId = Load("UserId"),
                SessionId = Load("SessionId")
            };
        }

        private static string Load(string field)
        {
            var value = PlayerPrefs.GetString(SessionKey + field, string.Empty);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            File.WriteAllText(CrashLogPath(), args.ExceptionObject.ToString());
        }

        private static string CrashLogPath()
        {
            return Path.Combine(Application.persistentDataPath, CrashLogFile);
        }
    }
}
