/*
 * Immutable, assembly-internal holder for two hint strings and a sprite, all set once in the
 * constructor.
 */
using UnityEngine;
using Rambo.Gui.Controllers.Elements;
using Elravan.Locale;


namespace Rambo.Gui.Data
{
    sealed class WarHelpEntry
    {
		public string Hint1 { get; private set; }
        public string Hint2 { get; private set; }
        public Sprite Sprite { get; private set; }

		public WarHelpEntry(string hint1, string hint2, Sprite sprite)
		{
			Hint1 = hint1; Hint2 = hint2; Sprite = sprite;
		}
    }
}
