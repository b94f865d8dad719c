/*
 * Immutable row of item details for the GUI: a label, icon id, value text and hint, plus an
 * optional increase badge that stays null when omitted.
 */
using UnityEngine;

namespace Rambo.Gui.Data
{
	public class ItemDetailsEntry
	{
		public string Label { get; private set; } 
		public string IconId { get; private set; }
		public string Value { get; private set; }
		public string Hint { get; private set; }
		public InfoDetailsIncreaseData Increase { get; private set; }

		public ItemDetailsEntry( string label, string iconId, string value, string hint, InfoDetailsIncreaseData increase = null )
		{
			Label = label; 
			IconId = iconId; 
			Value = value;
			Hint = hint;
			Increase = increase;
		}
	}
}
