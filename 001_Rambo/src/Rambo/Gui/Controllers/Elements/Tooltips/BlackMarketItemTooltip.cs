/*
 * Fills a tooltip's title and label from locale keys, with the title upper-cased.
 */
using Elravan.Locale;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	public class BlackMarketItemTooltip : MonoBehaviour
	{
		[SerializeField]
		Text _title;
		[SerializeField]
		Text _label;

		public void Init(string title, string label)
		{
			_title.text = Locale.TryGet(title).ToUpper();
			_label.text = Locale.TryGet(label);
		}
	}
}
