/*
 * Keeps every setting as a raw deserialized value in one dictionary, and the typed properties
 * convert it again on each read through the private GetString, GetInt, GetDouble, GetBool and
 * GetEnum helpers. Nothing is cached, so a value appended after start-up is seen by the next read.
 * A missing key or a JSON null falls back to the property's default. Create must run before
 * Instance is used; until then Instance is null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;
using Elravan.Network.WebRequestBridge;
using Elravan.Rambo.Resources;
using Elravan.Server;

namespace Rambo.Configuration
{
    /// <summary>
    /// The client settings: one flat set of JSON keys, each later layer overriding the earlier one
    /// (main config, platform config, the server status params and routes, config.json in
    /// persistent data). Also gives HTTP requests their URLs.
    /// </summary>
    public class Config : IHttpRequestHelper
    {
        /// <summary>
        /// When the client crashes on purpose (the "forceCrash" key), for testing crash reports.
        /// </summary>
        public enum CrashType
        {
            None,
            BeforeInit
        }

        /// <summary>
        /// The "build" key: what the build was made for.
        /// </summary>
        public class BuildSettings
        {
            public PlatformType PlatformType { get; set; }
            public string DefaultLocale { get; set; }
        }

        /// <summary>
        /// Uses the default comparer, so keys are case-sensitive: "serverUrl" and "ServerUrl" are
        /// separate entries.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// Only Create sets this, and each call replaces it with an empty config, so values
        /// appended to the old instance are no longer reachable through it.
        /// </summary>
        public static Config Instance { get; private set; }

        /// <summary>
        /// Starts a new, empty config and makes it the instance.
        /// </summary>
        public static Config Create()
        {
            Instance = new Config();
            return Instance;
        }

        public void AppendConfig(string json)
        {
            // JSON whose root is not an object, such as an array or a number, becomes null through
            // the as-cast and so changes nothing.
            AppendConfig(JsonReader.Deserialize(json) as Dictionary<string, object>);
        }

        /// <summary>
        /// Keys present in the given values replace the current ones; a null set changes nothing.
        /// </summary>
        public void AppendConfig(Dictionary<string, object> values)
        {
            if (values == null)
            {
                return;
            }

            // The override is per top-level key only. A nested object such as "build" is replaced
            // whole, not merged, so a later layer must repeat every field it needs.
            foreach (var pair in values)
            {
                _values[pair.Key] = pair.Value;
            }
        }

        public string Version { get { return GetString("version"); } }
        public string Platform { get { return Build.PlatformType.ToString().ToLowerInvariant(); } }
        /// <summary>
        /// Lang, ServerVersion and DefsVersion are set from outside and never read from the JSON
        /// values.
        /// </summary>
        public string Lang { get; set; }
        public int MaxRetries { get { return GetInt("maxRetries", 3); } }

        public string ServerVersion { get; set; }
        public string DefsVersion { get; set; }

        public BuildSettings Build
        {
            // Converts the raw "build" value on each read. Without the key, a BuildSettings with
            // default property values is returned, and Platform then lowercases the default
            // PlatformType's name.
            get { return _values.ContainsKey("build") ? JsonReader.CoerceType<BuildSettings>(_values["build"]) : new BuildSettings(); }
        }

        public string ServerUrl { get { return GetString("serverUrl"); } }
        public string CdnUrl { get { return GetString("cdnUrl"); } }
        public string DefsUrl { get { return GetString("defsUrl"); } }
        public string LocaleUrl { get { return GetString("localeUrl"); } }
        public string ProxyUrl { get { return GetString("proxyUrl"); } }
        public string MellanoUrl { get { return GetString("mellanoUrl"); } }
        /// <summary>
        /// Without "crashReportUrl", a serverUrl of S gives S + "/crashReport". If serverUrl is
        /// missing too, the null concatenates as empty, giving "/crashReport".
        /// </summary>
        public string CrashReportUrl { get { return GetString("crashReportUrl") ?? ServerUrl + "/crashReport"; } }
        public string ApplicationId { get { return GetString("applicationId"); } }
        public string ChatHost { get { return GetString("chatHost"); } }
        public int ChatPort { get { return GetInt("chatPort", 0); } }

        public ResourceLoaderType ResourceLoaderType { get { return GetEnum("resourceLoaderType", ResourceLoaderType.Local); } }
        public NetworkLoaderType NetworkLoaderType { get { return GetEnum("networkLoaderType", default(NetworkLoaderType)); } }
        public int ManifestVersion { get { return GetInt("manifestVersion", 0); } }
        public string LocaleVersion { get { return GetString("localeVersion"); } }
        public int BundleThreadsCount { get { return GetInt("bundleThreadsCount", 1); } }
        /// <summary>
        /// Read as a double and narrowed to float, with a default of 0.
        /// </summary>
        public float BundleAttemptsTime { get { return (float)GetDouble("bundleAttemptsTime", 0); } }

        public int RequestTimeout { get { return GetInt("requestTimeout", 0); } }
        public int BundleRequestTimeout { get { return GetInt("bundleRequestTimeout", 0); } }
        public double PingTimeout { get { return GetDouble("pingTimeout", 60); } }
        public double OnlineTimeout { get { return GetDouble("onlineTimeout", 300); } }

        public int LogMaxFileSize { get { return GetInt("logMaxFileSize", 0); } }
        public int LogMaxFiles { get { return GetInt("logMaxFiles", 0); } }
        public int LinkUsersIdCount { get { return GetInt("linkUsersIdCount", 50); } }

        public bool UseLocalState { get { return GetBool("useLocalState"); } }
        public bool ShowDebugInfo { get { return GetBool("showDebugInfo"); } }
        public bool MellanoDisabled { get { return GetBool("mellanoDisabled"); } }
        public bool DeltaDnaDisabled { get { return GetBool("deltaDnaDisabled"); } }
        public string DeltaDnaKey { get { return GetString("deltaDnaKey"); } }
        public string DeltaDnaApiUrl { get { return GetString("deltaDnaApiUrl"); } }
        public string DeltaDnaEngageUrl { get { return GetString("deltaDnaEngageUrl"); } }

        public CrashType ForceCrash { get { return GetEnum("forceCrash", CrashType.None); } }

        public int? ForceQuality
        {
            // Null both when the key is absent and when it holds an explicit null. Otherwise the
            // value is converted, so "forceQuality": 2 gives 2.
            get { return _values.ContainsKey("forceQuality") && _values["forceQuality"] != null ? GetInt("forceQuality", 0) : (int?)null; }
        }

        /// <summary>
        /// A "&lt;name&gt;Url" key (from the configs or the status routes) gives the URL of a request
        /// type; without one the request goes to the server at serverUrl/&lt;name&gt;. The locale URL
        /// takes the current language in place of {0}.
        /// </summary>
        public string GetUrl(UrlType urlType)
        {
            string name;
            switch (urlType)
            {
                // Cdn skips the fallback below and returns cdnUrl directly, which is null when
                // that key is unset.
                case UrlType.Cdn:
                    return CdnUrl;
                // Pairs of enum values share one key, so a single "defsUrl", "localeUrl" or
                // "statusUrl" setting serves both.
                case UrlType.Definitions:
                case UrlType.JsonDefs:
                    name = "defs";
                    break;
                case UrlType.Locale:
                case UrlType.Locales:
                    name = "locale";
                    break;
                case UrlType.Status:
                case UrlType.AppState:
                    name = "status";
                    break;
                default:
                    // Any other member's name is used with its first letter lowercased: a member
                    // Xyz is looked up as the "xyzUrl" key and otherwise falls back to serverUrl +
                    // "/xyz".
                    name = urlType.ToString();
                    name = char.ToLowerInvariant(name[0]) + name.Substring(1);
                    break;
            }

            var url = GetString(name + "Url") ?? ServerUrl + "/" + name;
            // Only the locale URL goes through string.Format. A configured localeUrl may hold {0}
            // for the language, but any other brace pair makes Format throw. The fallback
            // serverUrl + "/locale" has no {0}, so Lang is dropped there.
            return name == "locale" ? string.Format(url, Lang) : url;
        }

        /// <summary>
        /// The delay doubles with each retry: 1, 2, 4… seconds.
        /// </summary>
        public float GetRetryDelay(int retry)
        {
            // Retry 0 gives 1 and retry 3 gives 8. There is no upper bound here.
            return (float)Math.Pow(2, retry);
        }

        private string GetString(string key)
        {
            object value;
            // InvariantCulture keeps conversions independent of the device locale, so a stored
            // number 1.5 becomes "1.5" everywhere.
            return _values.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        private int GetInt(string key, int defaultValue)
        {
            object value;
            // Convert.ToInt32 rounds a double to the nearest even integer (2.5 gives 2). A
            // non-numeric string throws FormatException instead of returning the default.
            return _values.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        private double GetDouble(string key, double defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        private bool GetBool(string key)
        {
            object value;
            // Missing or null gives false. Strings must be "true" or "false" in any case; any
            // other string throws.
            return _values.TryGetValue(key, out value) && value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        private T GetEnum<T>(string key, T defaultValue) where T : struct
        {
            T result;
            var value = GetString(key);
            // The parse ignores case, so "beforeinit" gives CrashType.BeforeInit. An unknown name
            // returns the default instead of throwing. A numeric string such as "1" parses to that
            // underlying value, even when no member is defined for it.
            return value != null && Enum.TryParse(value, true, out result) ? result : defaultValue;
        }
    }
}
