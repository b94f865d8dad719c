using System;
using System.Globalization;

namespace Rambo.Utils
{
    /// <summary>
    /// Number formats of the game's labels: thousands split by spaces, short forms for large
    /// amounts, and fractions with no trailing zeros. Numbers are written the same way in every
    /// locale.
    /// </summary>
    public static class Formatter
    {
        /// <summary>
        /// 1234567 gives "1 234 567".
        /// </summary>
        public static string SplitNumber(long value)
        {
            NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            format.NumberGroupSeparator = " ";
            return value.ToString("#,0", format);
        }

        /// <summary>
        /// The whole part of value, split like SplitNumber(long): 1234.9 gives "1 234".
        /// </summary>
        public static string SplitNumber(float value)
        {
            return SplitNumber((long)value);
        }

        /// <summary>
        /// Whole numbers from 10 up (split like SplitNumber); below that one decimal at most, so
        /// 2.35 gives "2.4" and 3.0 gives "3".
        /// </summary>
        public static string SmartRound(this float value)
        {
            if (Math.Abs(value) >= 10)
            {
                return SplitNumber((long)Math.Round(value));
            }
            return Math.Round(value, 1).ToString("0.#", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Up to two decimals: 1.5 gives "1.5", 0.333 gives "0.33".
        /// </summary>
        public static string FloatToString(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Amounts from ten thousand on are shortened: 12345 gives "12.3K", 2500000 gives "2.5M".
        /// </summary>
        public static string ClipThousands(long value)
        {
            if (Math.Abs(value) >= 1000000)
            {
                return (value / 1000000d).ToString("0.#", CultureInfo.InvariantCulture) + "M";
            }
            if (Math.Abs(value) >= 10000)
            {
                return (value / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
            }
            return SplitNumber(value);
        }
    }
}
