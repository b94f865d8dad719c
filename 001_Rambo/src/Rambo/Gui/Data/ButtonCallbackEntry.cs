/*
 * Pairs a button caption with a click callback, plus a background colour that starts white and can
 * be changed later.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Gui.Data
{
    public class ButtonCallbackEntry
    {
        public ButtonCallbackEntry(string text, UnityAction action)
        {
            Text = text;
            BackColor = new Color(1, 1, 1);
            Action = action;
        }

        public string Text { get; private set; }

        public Color BackColor { get; set; }

        public UnityAction Action { get; private set; }
    }
}
