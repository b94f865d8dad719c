/*
 * Reads and writes named values in Unity's PlayerPrefs. Every setter goes through SetInt or
 * SetString, which save at once instead of waiting for the application to quit. Booleans are kept
 * as 0 or 1, the long as decimal text, and the hero data as JSON through JsonFx.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Rambo.Models;
using UnityEngine;

namespace Rambo.Utils
{
    /// <summary>
    /// The client's own settings kept on the device (PlayerPrefs), under fixed keys. Objects are
    /// kept as JSON strings; an absent value reads as the default.
    /// </summary>
    public static class Preferences
    {
        private const string IsFirstSessionKey = "is_first_session";
        private const string LastRateUsShowTimeKey = "last_rate_us_show_time";
        private const string RateUsShowTimesKey = "rate_us_show_times";
        private const string LocalHeroesDataKey = "local_heroes_data";
        private const string MarketDataKey = "market_data";
        // The same key InitLocalesTask reads the chosen language from.
        private const string LocaleKey = "locale";

        public static bool IsFirstSession
        {
            // The default of 1 makes an unset key read as true, so a fresh install counts as a
            // first session until false is written.
            get { return PlayerPrefs.GetInt(IsFirstSessionKey, 1) != 0; }
            set { SetInt(IsFirstSessionKey, value ? 1 : 0); }
        }

        /// <summary>
        /// Milliseconds; PlayerPrefs has no long, so it is kept as a string.
        /// </summary>
        public static long LastRateUsShowTime
        {
            get
            {
                long value;
                // An unset key reads as "0", and text that does not parse also gives 0.
                return long.TryParse(PlayerPrefs.GetString(LastRateUsShowTimeKey, "0"), out value) ? value : 0;
            }
            set { SetString(LastRateUsShowTimeKey, value.ToString()); }
        }

        public static int RateUsShowTimes
        {
            get { return PlayerPrefs.GetInt(RateUsShowTimesKey, 0); }
            set { SetInt(RateUsShowTimesKey, value); }
        }

        public static string Locale
        {
            // Unset reads as null, so callers can tell that no language was ever chosen.
            get { return PlayerPrefs.GetString(LocaleKey, null); }
            set { SetString(LocaleKey, value); }
        }

        public static string MarketData
        {
            get { return PlayerPrefs.GetString(MarketDataKey, null); }
            set { SetString(MarketDataKey, value); }
        }

        public static Dictionary<int, HeroModel.HeroLocalData> LocalHeroesData
        {
            get
            {
                string json = PlayerPrefs.GetString(LocalHeroesDataKey, null);
                // No stored data returns null rather than an empty dictionary, so callers must
                // handle null.
                if (string.IsNullOrEmpty(json))
                {
                    return null;
                }
                return JsonReader.Deserialize<Dictionary<int, HeroModel.HeroLocalData>>(json);
            }
            // Each read deserializes a new dictionary, so changing a read copy saves nothing until
            // it is assigned back, which rewrites the whole value.
            set { SetString(LocalHeroesDataKey, JsonWriter.Serialize(value)); }
        }

        private static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            // Saved at once, so the value is on storage even if the app is killed right after.
            PlayerPrefs.Save();
        }

        private static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }
    }
}
