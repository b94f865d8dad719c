namespace Elravan.Locale
{
    /// <summary>
    /// One language the client offers, as listed in Locales/languages.
    /// </summary>
    public class LocaleInfo
    {
        /// <summary>
        /// Short code, such as "en"; it names the strings file Locales/&lt;Shortcut&gt;.
        /// </summary>
        public string Shortcut { get; set; }

        /// <summary>
        /// English name, such as "Russian"; it also names the language's icon.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The language's name in itself, such as "Русский".
        /// </summary>
        public string Native { get; set; }

        /// <summary>
        /// True for right-to-left languages, whose strings pass through Locale.RtlFixer.
        /// </summary>
        public bool RTL { get; set; }

        /// <summary>
        /// Facebook's name for the locale, such as "ru_RU", sent with Facebook requests.
        /// </summary>
        public string FbLocale { get; set; }
    }
}
