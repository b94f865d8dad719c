/*
 * Forwards game telemetry to GameAnalytics and, for payments and errors, to other destinations. A
 * payment becomes a Google Play business event, or a design event when IsAdmin is set, and is then
 * passed to TrackingSystem. Economy, progression and error calls map the game's own enums and log
 * types onto GameAnalytics types. Error and crash reports also read the current or previous
 * session log from Logger and stamp a truncated error id on the matching UncaughtExceptionManager
 * session record. They then zip the logs and post them, base64-encoded, to the configured crash
 * report URL.
 */
using GameAnalyticsSDK;
using Elravan.Common;
using Elravan.Log;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Rambo.Configuration;
using Rambo.Models;
using System;
using UnityEngine;

namespace Rambo.Statistic
{
    public class StatisticSystem : MonoBehaviour
    {
        /// <summary>
        /// Used in place of any null session field, so every query parameter in SendErrorEvent is
        /// still sent.
        /// </summary>
        const string _undefinedStr = "undefined";

        public enum EconomyEventItemType
        {
            Purchase,
            Building,
            GeneratorCollect,
            MineCollect,
            BuildingUpgrade,
            SkillUpgrade,
            UnitUpgrade,
            SpeedUp
        }

        public enum ProgressEventStatus
        {
            Start,
            Complete,
            Fail
        }

        /// <summary>
        /// When true, PaymentEvent records a design event instead of a Google Play business event;
        /// TrackingSystem.Payment is called either way.
        /// </summary>
        public static bool IsAdmin { get; set; }
        /// <summary>
        /// Passed unchanged to TrackingSystem.Payment as the user id; it stays null if never set.
        /// </summary>
        public static string UserId { get; set; }

        public static void PaymentEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            if (!IsAdmin)
            {
                GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
            }
            else
            {
                // The design event id joins currency and item type, for example
                // "AdminPayment:USD:gems", with amount as its value; receipt and signature are not
                // sent to GameAnalytics.
                GameAnalytics.NewDesignEvent("AdminPayment:" + currency + ":" + itemType, amount);
            }

            // Runs for both admin and regular payments.
            TrackingSystem.Instance.Payment(currency, amount, itemType, itemId, cartType, receipt, UserId);
        }

        public static void GameEconomyEvent(bool spend, PlayerResources currency, float amount, EconomyEventItemType type, string itemId)
        {
            // spend true maps to Sink (resources leaving the player), false maps to Source.
            GA_Resource.GAResourceFlowType flowType = spend ? GA_Resource.GAResourceFlowType.Sink : GA_Resource.GAResourceFlowType.Source;
            GameAnalytics.NewResourceEvent(flowType, currency.ToString(), amount, type.ToString(), itemId);
        }

        public static void ProgressEvent(ProgressEventStatus type, string prg1, string prg2, string prg3, int value)
        {
            // Fail is the starting value, so a status matching none of the branches below is
            // reported as Fail.
            GA_Progression.GAProgressionStatus status = GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
            if (type == ProgressEventStatus.Start)
                status = GA_Progression.GAProgressionStatus.GAProgressionStatusStart;
            else if (type == ProgressEventStatus.Complete)
                status = GA_Progression.GAProgressionStatus.GAProgressionStatusComplete;
            else if (type == ProgressEventStatus.Fail)
                status = GA_Progression.GAProgressionStatus.GAProgressionStatusFail;
            GameAnalytics.NewProgressionEvent(status, prg1, prg2, prg3, value);
        }

        public static void CusomEvent(string id, float value)
        {
            GameAnalytics.NewDesignEvent(id, value);
        }

        public static void ErrorEvent(LogType type, string name, string log)
        {
            // Assert maps to Info, Log to Debug, Warning to Warning, Error to Error and Exception
            // to Critical; any other type keeps Info.
            GA_Error.GAErrorSeverity severity = GA_Error.GAErrorSeverity.GAErrorSeverityInfo;
            if (type == LogType.Assert)
                severity = GA_Error.GAErrorSeverity.GAErrorSeverityInfo;
            else if (type == LogType.Log)
                severity = GA_Error.GAErrorSeverity.GAErrorSeverityDebug;
            else if (type == LogType.Warning)
                severity = GA_Error.GAErrorSeverity.GAErrorSeverityWarning;
            else if (type == LogType.Error)
                severity = GA_Error.GAErrorSeverity.GAErrorSeverityError;
            else if (type == LogType.Exception)
                severity = GA_Error.GAErrorSeverity.GAErrorSeverityCritical;
            // Name and log are joined with a newline into a single message.
            GameAnalytics.NewErrorEvent(severity, name + "\n" + log);

            string clientLog = string.Empty;

            // Logger failures are swallowed so the report is still sent, with clientLog left as an
            // empty string.
            try
            {
                if (Logger.Instance != null)
                {
                    clientLog = Logger.Instance.GetCurSessionLog();
                }
            }
            catch (Exception)
            {
            }

            // The error id is the first 100 characters of the name and is written to the current
            // session record before sending.
            UncaughtExceptionManager.CurrentSessionInfo.ErrorId = TrimString(name);
            SendErrorEvent(UncaughtExceptionManager.CurrentSessionInfo, clientLog);
        }

        public static void ReportCrash(string crashLog)
        {
            GameAnalytics.NewErrorEvent(GA_Error.GAErrorSeverity.GAErrorSeverityCritical, crashLog);

            // Unlike ErrorEvent, which always zips log1.txt even when empty, a null here drops
            // log1 entirely, leaving the crash log alone as log2.txt.
            string clientLog = null;

            try
            {
                if (Logger.Instance != null)
                {
                    clientLog = Logger.Instance.GetPrevSessionLog();
                }
            }
            catch (Exception)
            {
            }

            // Written to LastSessionInfo because the crash belongs to the previous run.
            UncaughtExceptionManager.LastSessionInfo.ErrorId = TrimString(crashLog);
            SendErrorEvent(UncaughtExceptionManager.LastSessionInfo, clientLog, crashLog);
        }

        /// <summary>
        /// Builds the report URL from the session fields, zips the logs, and sends a request whose
        /// body is the zip as base64 text in UTF-8.
        /// </summary>
        static void SendErrorEvent(UncaughtExceptionManager.SessionInfo sessionInfo, string log, string additionalLog = null)
        {
            var urlBuilder = new CrashLogUrlBuilder(Config.Instance.CrashReportUrl);
            urlBuilder.AppendParam("client_version", sessionInfo.ClientVersion ?? _undefinedStr);
            urlBuilder.AppendParam("client_type", sessionInfo.ClientType ?? _undefinedStr);
            urlBuilder.AppendParam("client_social", sessionInfo.ClientSocial ?? _undefinedStr);
            urlBuilder.AppendParam("server_version", sessionInfo.ServerVersion ?? _undefinedStr);
            urlBuilder.AppendParam("error_source", "client");
            urlBuilder.AppendParam("error_id", sessionInfo.ErrorId ?? _undefinedStr);
            urlBuilder.AppendParam("user_id", sessionInfo.UserId ?? _undefinedStr);
            urlBuilder.AppendParam("session_id", sessionInfo.SessionId ?? _undefinedStr);
            // Tells the receiver that the body is a zip archive.
            urlBuilder.AppendParam("ext", "zip");

            // log becomes log1.txt and additionalLog becomes log2.txt; if zipping fails the array
            // is empty and so is the body.
            byte[] compressedData = CompressLogs(log, additionalLog);
            string postBody = Convert.ToBase64String(compressedData);

            WebRequestBase reportRequest = WebRequestFactory.Instance.CreateWebRequest(urlBuilder.ToString(), System.Text.Encoding.UTF8.GetBytes(postBody));

            // The request is handed to RawLoader, and its result is not inspected here.
            var reportCrashLoader = new RawLoader("error event", false);
            reportCrashLoader.Load(reportRequest);
        }

        private static string TrimString(string source)
        {
            // Keeps at most 100 characters: a 250-character name gives its first 100, and a
            // 40-character name is kept whole.
            return source.Substring(0, Mathf.Min(100, source.Length));
        }

        static byte[] CompressLogs(params string[] logs)
        {
            try
            {
                // Entry names and text are encoded as UTF-8.
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(System.Text.Encoding.UTF8))
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        for (int i = 0; i < logs.Length; i++)
                        {
                            if (logs[i] == null)
                                continue;
                            // Entries are named by argument position, so a skipped null leaves a
                            // gap: (null, "x") yields only log2.txt.
                            zip.AddEntry($"log{i + 1}.txt", logs[i]);
                        }
                        zip.Save(ms);
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception yields an empty array instead of propagating.
                return new byte[0];
            }
        }

        /// <summary>
        /// The first parameter gets "?" and later ones get "&amp;". Values are URL-encoded, and
        /// the base URL must not already carry a query string.
        /// </summary>
        class CrashLogUrlBuilder
        {
            private readonly System.Text.StringBuilder _sb;
            private bool _paramsAdded;

            public CrashLogUrlBuilder(string url)
            {
                _sb = new System.Text.StringBuilder(url);
            }

            public void AppendParam(string name, string value)
            {
                if (!_paramsAdded)
                {
                    _sb.Append("?");
                    _paramsAdded = true;
                }
                else
                {
                    _sb.Append("&");
                }
                // Only the value is escaped and the name is appended raw; a value of "1.2 beta"
                // becomes "1.2%20beta".
                _sb.Append(name).Append("=").Append(Uri.EscapeDataString(value));
            }

            public override string ToString()
            {
                return _sb.ToString();
            }
        }

    }
}
