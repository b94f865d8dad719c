/*
 * Fills one reward row with the resource sprite, the amount grouped by SplitNumber, and a bonus
 * label that is switched on only for a positive bonus; for example, a bonus of 15 shows as "+15".
 */
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
	public class PreviewRewardItem : MonoBehaviour
	{
		[SerializeField]
		private Image _resourceImage;

		[SerializeField]
		private Text _value;

		[SerializeField]
		private Text _bonus;

		public void Init(Sprite sprite, int value, int bonus)
		{
			_resourceImage.sprite = sprite;
			_value.text = Formatter.SplitNumber(value);
			if (bonus > 0)
			{
				_bonus.gameObject.SetActive(true);
				_bonus.text = "+" + bonus;
			}
		}
	}
}
