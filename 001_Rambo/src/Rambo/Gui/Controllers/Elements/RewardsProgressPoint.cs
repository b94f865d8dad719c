/*
 * Swaps a progress point's image between an opened and a closed sprite; closing also resets the
 * image's scale, gives it a left-middle pivot and zero position, and resizes it to the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class RewardsProgressPoint : MonoBehaviour
	{
		[SerializeField]
		Image _image;
		[SerializeField]
		Sprite _opened;
		[SerializeField]
		Sprite _closed;

		public void SetOpen(bool open)
		{
			if (!open)
			{
				_image.transform.localScale = Vector3.one;
				_image.rectTransform.pivot = new Vector2(0f, 0.5f);
				_image.rectTransform.anchoredPosition = Vector2.zero;
				_image.sprite = _closed;
				_image.SetNativeSize();
			}
			else
			{
				_image.sprite = _opened;
			}
		}
	}
}
