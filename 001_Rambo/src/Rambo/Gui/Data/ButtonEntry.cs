/*
 * Pairs a button label with an icon string; the constructor is the only place either is set.
 */
namespace Rambo.Gui.Data
{
    public class ButtonEntry
    {
        public ButtonEntry(string label, string icon)
        {
            Label = label;
            Icon = icon;
        }

        public string Label { get; private set; }

        public string Icon { get; private set; }
    }
}
