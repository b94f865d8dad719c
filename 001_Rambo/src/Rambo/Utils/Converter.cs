using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using lanvetor.rambo.vector;
using UnityEngine;

namespace Rambo.Utils
{
    /// <summary>
    /// Conversions between the shared logic's values and what the client shows or places: map
    /// coordinates to scene positions (the map's y is the scene's z), packed colours, and
    /// millisecond durations to text with the unit labels of the current locale.
    /// </summary>
    public static class Converter
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly string[] UnitKeys = { "time_days_short", "time_hours_short", "time_minutes_short", "time_seconds_short" };
        private static readonly long[] UnitMs = { 86400000L, 3600000L, 60000L, 1000L };

        /// <summary>
        /// Unit labels read from the locale on first use; UnloadLocales drops them so a language
        /// change is picked up.
        /// </summary>
        private static string[] _unitLabels;

        public static Vector2 Vector3ToVector2(this Vector3 position)
        {
            return new Vector2(position.x, position.z);
        }

        public static Vector3 Vector2ToVector3(this Vector2 coords)
        {
            return new Vector3(coords.x, 0, coords.y);
        }

        public static Vector2 VectorToVector2(this Vector coords)
        {
            return new Vector2(coords.x, coords.y);
        }

        /// <summary>
        /// 0xRRGGBB to an opaque colour.
        /// </summary>
        public static Color HexToColor(this int hex)
        {
            return new Color(((hex >> 16) & 0xFF) / 255f, ((hex >> 8) & 0xFF) / 255f, (hex & 0xFF) / 255f, 1f);
        }

        public static string ColorToHex(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", (int)Math.Round(color.r * 255), (int)Math.Round(color.g * 255), (int)Math.Round(color.b * 255));
        }

        public static string HtmlToRaw(string html)
        {
            return html == null ? null : Regex.Replace(html, "<[^>]*>", string.Empty);
        }

        public static long GetUnixTimeFromDateTime(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalMilliseconds;
        }

        public static DateTime GetDateTimeFromUnixTime(long ms)
        {
            return Epoch.AddMilliseconds(ms).ToLocalTime();
        }

        /// <summary>
        /// Monday 00:00 UTC of the current week.
        /// </summary>
        public static DateTime GetStartOfWeekDateTime()
        {
            DateTime today = DateTime.UtcNow.Date;
            int daysSinceMonday = ((int)today.DayOfWeek + 6) % 7;
            return DateTime.SpecifyKind(today.AddDays(-daysSinceMonday), DateTimeKind.Utc);
        }

        public static string MsToFormatedString(this int ms, bool withLabels = true, bool precise = true)
        {
            return MsToFormatedString((long)ms, withLabels, precise);
        }

        /// <summary>
        /// Times the shared logic holds as double milliseconds.
        /// </summary>
        public static string MsToFormatedString(this double ms, bool withLabels = true, bool precise = true)
        {
            return MsToFormatedString((long)ms, withLabels, precise);
        }

        /// <summary>
        /// Labelled: the non-zero units from days down, all of them when precise, else the two
        /// largest ("1d 3h"). Unlabelled: a clock, hours:minutes:seconds, or hours:minutes when not
        /// precise and an hour or more is left. Partial seconds count as a whole second and a
        /// negative time as none.
        /// </summary>
        public static string MsToFormatedString(this long ms, bool withLabels = true, bool precise = true)
        {
            long seconds = (Math.Max(ms, 0) + 999) / 1000;
            if (!withLabels)
            {
                long hours = seconds / 3600;
                long minutes = seconds / 60 % 60;
                if (!precise && hours > 0)
                {
                    return string.Format("{0:00}:{1:00}", hours, minutes);
                }
                return hours > 0
                    ? string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds % 60)
                    : string.Format("{0:00}:{1:00}", minutes, seconds % 60);
            }

            string[] labels = GetUnitLabels();
            long rest = seconds * 1000;
            var parts = new List<string>();
            for (int i = 0; i < UnitMs.Length && (precise || parts.Count < 2); i++)
            {
                long value = rest / UnitMs[i];
                rest %= UnitMs[i];
                if (value > 0)
                {
                    parts.Add(value + labels[i]);
                }
                else if (parts.Count > 0 && !precise)
                {
                    break;
                }
            }
            return parts.Count == 0 ? "0" + labels[UnitMs.Length - 1] : string.Join(" ", parts.ToArray());
        }

        /// <summary>
        /// Only the largest whole unit, as for "how long ago" ("5m", "2h").
        /// </summary>
        public static string MsToFormatedStringShort(double ms)
        {
            return MsToFormatedStringShort((long)ms);
        }

        public static string MsToFormatedStringShort(long ms)
        {
            string[] labels = GetUnitLabels();
            ms = Math.Max(ms, 0);
            for (int i = 0; i < UnitMs.Length - 1; i++)
            {
                if (ms >= UnitMs[i])
                {
                    return ms / UnitMs[i] + labels[i];
                }
            }
            return ms / 1000 + labels[UnitMs.Length - 1];
        }

        /// <summary>
        /// Locale key of a unit's movement speed class.
        /// </summary>
        public static string SpeedToString(int moveSpeed)
        {
            return moveSpeed < 100 ? "speed_slow" : moveSpeed < 200 ? "speed_medium" : "speed_fast";
        }

        /// <summary>
        /// Locale key of an attack range class; ranges are in map cells.
        /// </summary>
        public static string AttackRangeToString(int attackRange)
        {
            return attackRange <= 2 ? "range_melee" : attackRange <= 6 ? "range_short" : "range_long";
        }

        public static void UnloadLocales()
        {
            _unitLabels = null;
        }

        private static string[] GetUnitLabels()
        {
            if (_unitLabels == null)
            {
                _unitLabels = Array.ConvertAll(UnitKeys, key => Elravan.Locale.Locale.TryGet(key));
            }
            return _unitLabels;
        }
    }
}
