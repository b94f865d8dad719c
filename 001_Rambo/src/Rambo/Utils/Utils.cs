using System.Text;

namespace Rambo.Utils
{
    /// <summary>
    /// Text helpers for what the player types.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The text without its surrogate characters (emoji and other symbols outside the basic plane),
        /// which the game's fonts cannot show.
        /// </summary>
        public static string StripSurrogateSymbols(string text)
        {
            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if (!char.IsSurrogate(c))
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
