using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Chat
{
    /// <summary>
    /// Keeps right-to-left input (Hebrew, Arabic) readable in an InputField, whose text is laid out left to right:
    /// when the typed text changes, its text component shows it with each run of right-to-left letters reversed,
    /// while the field keeps the text as typed. Reset forgets the last text, as when the field is cleared.
    /// </summary>
    [RequireComponent(typeof(InputField))]
    public class RtlInputFixer : MonoBehaviour
    {
        private InputField _input;
        private string _lastText = string.Empty;

        private void Awake()
        {
            _input = GetComponent<InputField>();
        }

        private void LateUpdate()
        {
            if (_input.text == _lastText)
            {
                return;
            }

            _lastText = _input.text;
            if (_input.textComponent != null)
            {
                _input.textComponent.text = Fix(_lastText);
            }
        }

        public void Reset()
        {
            _lastText = string.Empty;
        }

        /// <summary>
        /// The text in display order: every run of right-to-left letters (with the spaces between them) reversed.
        /// </summary>
        public static string Fix(string text)
        {
            var result = new StringBuilder(text.Length);
            var run = new StringBuilder();
            foreach (var c in text)
            {
                if (IsRtl(c) || (run.Length > 0 && c == ' '))
                {
                    run.Insert(0, c);
                    continue;
                }
                AppendRun(result, run);
                result.Append(c);
            }
            AppendRun(result, run);
            return result.ToString();
        }

        private static void AppendRun(StringBuilder result, StringBuilder run)
        {
            // Spaces after the last right-to-left letter stay where they were typed.
            var trailing = 0;
            while (trailing < run.Length && run[trailing] == ' ')
            {
                trailing++;
            }
            result.Append(run.ToString(trailing, run.Length - trailing)).Append(' ', trailing);
            run.Length = 0;
        }

        private static bool IsRtl(char c)
        {
            return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFF');
        }
    }
}
