namespace Elravan.Utils
{
    using System.Linq;
    using System.Text.RegularExpressions;
    using Elravan.Locale;

    /// <summary>
    /// Puts Arabic text in drawing order: on each line the runs of text are laid out right to
    /// left and the letters of each Arabic run are reversed, while numbers and Latin text keep
    /// their own order.
    /// </summary>
    public class RegExpArabicFixer : IRtlTextFixer
    {
        private const string ArabicLetters = @"\u0600-\u06FF\u0750-\u077F\uFB50-\uFDFF\uFE70-\uFEFF";

        /// <summary>
        /// A run is Arabic letters, or spaces, or other text from its first to its last non-space
        /// character (so "New York" stays one run).
        /// </summary>
        private static readonly Regex Runs = new Regex("[" + ArabicLetters + @"]+|\s+|[^\s" + ArabicLetters + "](?:[^" + ArabicLetters + @"]*[^\s" + ArabicLetters + "])?");

        private static readonly Regex Arabic = new Regex("^[" + ArabicLetters + "]");

        public string Fix(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var lines = text.Split('\n').Select(FixLine);
            return string.Join("\n", lines.ToArray());
        }

        private static string FixLine(string line)
        {
            var runs = Runs.Matches(line).Cast<Match>().Select(m => m.Value).Reverse().Select(run =>
                Arabic.IsMatch(run) ? new string(run.Reverse().ToArray()) : run);
            return string.Concat(runs.ToArray());
        }
    }
}
