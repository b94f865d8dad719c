namespace Elravan.Locale
{
    /// <summary>
    /// Lets a key be looked up as "key".TryGet() or "key".TryGetLocale().
    /// </summary>
    public static class LocaleExtensions
    {
        public static string TryGet(this string key, params object[] args)
        {
            return Locale.TryGet(key, args);
        }

        public static string TryGetLocale(this string key, params object[] args)
        {
            return Locale.TryGet(key, args);
        }
    }
}
