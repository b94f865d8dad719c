namespace Elravan.Locale
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Utils;

    /// <summary>
    /// The client's strings in the current language, over those of the default language: a key the
    /// current language lacks shows the default language's string, a key neither has is returned as it is.
    /// </summary>
    public static class Locale
    {
        private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        private static List<LocaleInfo> _supported = new List<LocaleInfo>();

        public static LocaleInfo Current { get; private set; }

        public static IEnumerable<LocaleInfo> Supported
        {
            get { return _supported; }
        }

        /// <summary>
        /// Applied to every string of a right-to-left language; null leaves the strings as stored.
        /// </summary>
        public static IRtlTextFixer RtlFixer { get; set; }

        /// <summary>
        /// True once a current language is set.
        /// </summary>
        public static bool IsInited
        {
            get { return Current != null; }
        }

        public static void SetSupported(IEnumerable<LocaleInfo> supported)
        {
            _supported = new List<LocaleInfo>(supported);
        }

        /// <summary>
        /// Picks the supported language with the given shortcut; when there is none, the one named
        /// by defaultShortcut, then the first supported one. The default language's strings
        /// (Locales/&lt;defaultShortcut&gt;) go in first: the current language's, added later, take over.
        /// </summary>
        public static void SetCurrent(string shortcut, string defaultShortcut)
        {
            Current = Find(shortcut) ?? Find(defaultShortcut) ?? _supported.FirstOrDefault();
            var defaults = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Locales/" + defaultShortcut);
            if (defaults != null)
            {
                AddStrings(JsonLocaleParser.ParseStrings(defaults.text, new JsonSerializer()));
            }
        }

        /// <summary>
        /// Adds strings to the current set; a key that is already there takes the new string.
        /// </summary>
        public static void AddStrings(Dictionary<string, string> strings)
        {
            foreach (var pair in strings)
            {
                _strings[pair.Key] = pair.Value;
            }
        }

        public static bool ContainsKey(string key)
        {
            return key != null && _strings.ContainsKey(key);
        }

        /// <summary>
        /// The string for key with args put in place of {0}, {1}...; the key itself when there is
        /// no such string.
        /// </summary>
        public static string TryGet(string key, params object[] args)
        {
            string value;
            if (key == null || !_strings.TryGetValue(key, out value))
            {
                return key;
            }

            if (args != null && args.Length > 0)
            {
                value = string.Format(value, args);
            }

            if (RtlFixer != null && Current != null && Current.RTL)
            {
                value = RtlFixer.Fix(value);
            }

            return value;
        }

        /// <summary>
        /// The string of key in the plural form that count takes in the current language, looked
        /// up as key_one, key_few, key_many or key_other; defaultValue when none of them exists.
        /// </summary>
        public static string GetPluralForm(string key, string defaultValue, int count)
        {
            var form = key + "_" + PluralForm(count);
            if (ContainsKey(form))
            {
                return TryGet(form, count);
            }

            var other = key + "_other";
            if (ContainsKey(other))
            {
                return TryGet(other, count);
            }

            return ContainsKey(key) ? TryGet(key, count) : defaultValue;
        }

        /// <summary>
        /// Drops the strings and the current language; the languages are loaded again on the next
        /// start.
        /// </summary>
        public static void Uninit()
        {
            _strings.Clear();
            _supported = new List<LocaleInfo>();
            Current = null;
        }

        private static LocaleInfo Find(string shortcut)
        {
            return shortcut == null ? null : _supported.FirstOrDefault(l => l.Shortcut == shortcut);
        }

        /// <summary>
        /// Slavic languages have one, few and many forms (1, 2-4, 5-20 and so on); the others used
        /// by the game have one and other.
        /// </summary>
        private static string PluralForm(int count)
        {
            var shortcut = Current != null ? Current.Shortcut : null;
            if (shortcut == "ru" || shortcut == "uk")
            {
                int mod10 = count % 10;
                int mod100 = count % 100;
                if (mod10 == 1 && mod100 != 11)
                {
                    return "one";
                }

                if (mod10 >= 2 && mod10 <= 4 && (mod100 < 12 || mod100 > 14))
                {
                    return "few";
                }

                return "many";
            }

            return count == 1 ? "one" : "other";
        }
    }
}
