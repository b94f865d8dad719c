/*
 * One grid entry showing a unit icon and a count. The string overload loads the sprite by name and
 * passes it to the sprite overload when the asset arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using Elravan.Resources;

namespace Rambo.Gui.Controllers
{
	public class StrengthenSquadsDialogUnitItem : MonoBehaviour
	{
		[SerializeField]
		private Text _textCount = null;
		[SerializeField]
		private Image _icon = null;

		public void Init(string iconName, int count)
		{
			var resource = ResourceStorage.Instance.Get<Sprite>(iconName);
			resource.GetAsset(sprite =>
			{
				Init(sprite, count);
			});
		}

		public void Init(Sprite icon, int count)
		{
			_icon.sprite = icon;
			_textCount.text = count.ToString();
		}
	}
}
