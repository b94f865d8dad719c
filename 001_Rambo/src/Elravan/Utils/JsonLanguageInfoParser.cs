namespace Elravan.Utils
{
    using System.Collections.Generic;
    using Elravan.Locale;

    /// <summary>
    /// Reads Locales/languages: a JSON array of {shortcut, name, native, rtl}.
    /// </summary>
    public static class JsonLanguageInfoParser
    {
        public static List<LocaleInfo> Parse(string text)
        {
            return new JsonSerializer().Deserialize<List<LocaleInfo>>(text);
        }
    }
}
