using System.Globalization;
using System.Text;

namespace Rambo.Utils
{
    /// <summary>
    /// Cleans text typed into the game's input fields (player names, chat) of what the labels
    /// cannot show: control and format characters, emoji and other surrogate pairs, private-use
    /// and unassigned code points.
    /// </summary>
    public static class CharsValidator
    {
        public static string RemoveNonCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                switch (char.GetUnicodeCategory(c))
                {
                    case UnicodeCategory.Control:
                    case UnicodeCategory.Format:
                    case UnicodeCategory.Surrogate:
                    case UnicodeCategory.PrivateUse:
                    case UnicodeCategory.OtherNotAssigned:
                        break;
                    default:
                        result.Append(c);
                        break;
                }
            }

            return result.ToString();
        }
    }
}
