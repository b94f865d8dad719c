/*
 * Fills one row of item details: a label, an optional icon, a value, an optional hover hint and an
 * optional signed increase. The entry overload resolves the icon through a sprite map, then calls
 * the full Init. The full Init first rearranges the row for right-to-left locales.
 */
using Elravan.Locale;
using Rambo.Gui.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class InfoDetailsElement : MonoBehaviour
	{
		//---------------------------------------
		#region Fields
		//---------------------------------------

		[SerializeField]
		private Text _label;
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private Text _value;
		[SerializeField]
		private Text _increase;
		[SerializeField]
		private UnityEngine.UI.LayoutGroup _rtlLayout;

		#endregion

		//---------------------------------------
		#region Public methods
		//---------------------------------------

		public void Init(ItemDetailsEntry entry, SpritesMap spritesMap)
		{
			Init(entry.Label, spritesMap.GetSprite(entry.IconId), entry.Value, entry.Hint, entry.Increase);
		}

		//-----------------------------------------
		public void Init(string label, Sprite icon, string value, string hint,
			InfoDetailsIncreaseData increase)
		{
			RtlReverse();
			_label.text = label;
			_value.text = value;
			_icon.gameObject.SetActive(icon != null);
			if (_icon != null)
			{
				_icon.sprite = icon;
			}

			// The row must carry a ButtonHelpTooltip; a null or empty hint disables it.
			var tooltip = GetComponent<ButtonHelpTooltip>();
			if (!string.IsNullOrEmpty(hint))
			{
				tooltip.Text = hint;
				tooltip.enabled = true;
			}
			else
			{
				tooltip.enabled = false;
			}

			_increase.gameObject.SetActive(increase != null);
			if (increase != null)
			{
				string increaseValue = increase.Value;
				// Prefixes a plus sign unless the value already starts with a minus, so 12 becomes
				// +12 and -3 stays -3.
				if (increaseValue[0] != '-')
				{
					increaseValue = "+" + increaseValue;
				}
				_increase.text = increaseValue;
				_increase.color = increase.Color;

				string increaseHint = increase.Hint;
				// A hint enables both the tooltip and the SpecialButton on the increase text; a
				// null hint leaves them unchanged.
				if (increaseHint != null)
				{
					ButtonHelpTooltip increaseTooltip = _increase.GetComponent<ButtonHelpTooltip>();
					increaseTooltip.enabled = true;
					increaseTooltip.Text = increaseHint;
					Tutorial.SpecialButton sb = _increase.GetComponent<Tutorial.SpecialButton>();
					sb.enabled = true;
				}
			}
		}

		/// <summary>
		/// Does nothing in left-to-right locales. Otherwise it moves the increase, value and icon
		/// under the second layout, right-aligns the label, and lets the label and increase stretch
		/// while the value keeps its width.
		/// </summary>
		private void RtlReverse()
		{
			if (!Locale.Current.RTL)
			{
				return;
			}

			GetComponent<UnityEngine.UI.HorizontalLayoutGroup>().padding.right = 25;
			_increase.transform.SetParent(_rtlLayout.transform);
			_value.transform.SetParent(_rtlLayout.transform);
			_icon.transform.SetParent(_rtlLayout.transform);
			_rtlLayout.gameObject.SetActive(true);
			_label.GetComponent<LayoutElement>().flexibleWidth = 1;
			_label.alignment = TextAnchor.MiddleRight;
			_increase.GetComponent<LayoutElement>().flexibleWidth = 1;
			_increase.alignment = TextAnchor.MiddleLeft;
			_value.GetComponent<LayoutElement>().flexibleWidth = 0;
		}

		public void SetValueColor(Color color)
		{
			_value.color = color;
		}

		//-----------------------------------------
		public void HideTooltip()
		{
			// Hides only the increase text's tooltip; the row's own tooltip is not affected.
			if (_increase == null)
			{
				return;
			}

			var tooltip = _increase.GetComponent<ButtonHelpTooltip>();
			if (tooltip != null)
			{
				tooltip.Hide();
			}
		}

		#endregion
	}
}
