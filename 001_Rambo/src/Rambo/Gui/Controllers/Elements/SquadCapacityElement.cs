/*
 * Shows a squad's slots as a grid of sprites through SmartLayout: the first value slots are filled
 * and the rest are empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class SquadCapacityElement: SmartLayout
	{
		[SerializeField]
		Sprite _emptySprite;
		[SerializeField]
		Sprite _filledSprite;
		
		int _value;

		public void Init(int capacity, int value)
		{
			// A value above capacity grows the grid so every filled slot is shown; e.g. capacity 4
			// and value 6 give six filled slots.
			if (value > capacity)
			{
				capacity = value;
			}
			_value = value;
			Init(capacity);
		}

		protected override Vector2 GetSize()
		{
			return _emptySprite.rect.size;
		}

		protected override GameObject CreateElement(int index)
		{
			var newObj = new GameObject("Space");
			newObj.transform.SetParent(_rectTransform);
			newObj.transform.localRotation = Quaternion.identity;
			var newSpace = newObj.AddComponent<Image>();
			newSpace.sprite = index < _value ? _filledSprite : _emptySprite;
			newSpace.SetNativeSize();
			return newObj;
		}
	}
}
