using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// A hero's fusion stars: one star a fusion, filled up to the count filled so far. Stars can be
	/// held back empty and filled later with the fill animation.
	/// </summary>
	public class AnimatedHeroStars : MonoBehaviour
	{
		[SerializeField] private Image _starPrefab;
		[SerializeField] private Sprite _filledSprite;
		[SerializeField] private Sprite _emptySprite;
		[SerializeField] private HorizontalLayoutGroup _layout;

		private readonly List<Image> _stars = new List<Image>();
		private int _filled;

		public void Init(int count, TextAnchor alignment = TextAnchor.MiddleLeft)
		{
			Clear();
			_layout.childAlignment = alignment;
			for (int i = 0; i < count; i++)
			{
				_stars.Add(_starPrefab.gameObject.InstantiateInParent<Image>(_layout.transform, false));
			}
			SetStarsFill(count);
		}

		/// <summary>
		/// The first filled stars show filled, the others empty.
		/// </summary>
		public void SetStarsFill(int filled)
		{
			_filled = Mathf.Clamp(filled, 0, _stars.Count);
			for (int i = 0; i < _stars.Count; i++)
			{
				_stars[i].sprite = i < _filled ? _filledSprite : _emptySprite;
			}
		}

		/// <summary>
		/// Fills count more stars; the last animated of them play their fill animation.
		/// </summary>
		public void AnimateStarFill(int count, int animated)
		{
			int from = _filled;
			SetStarsFill(_filled + count);
			for (int i = Mathf.Max(from, _filled - animated); i < _filled; i++)
			{
				var animation = _stars[i].GetComponent<GentleAnimation>();
				if (animation != null)
				{
					animation.PlayClipByIndex(0, null);
				}
			}
		}

		public void Clear()
		{
			foreach (var star in _stars)
			{
				Destroy(star.gameObject);
			}
			_stars.Clear();
			_filled = 0;
		}
	}
}
