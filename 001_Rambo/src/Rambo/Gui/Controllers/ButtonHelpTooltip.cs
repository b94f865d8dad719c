using System;
using Rambo.Gui.Canvases;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// Put on a button: a tap opens a HelpTooltip on the top canvas beside the button (a tap while
	/// it is open closes it). The tooltip shows the Text key, or a copy of the content prefab when
	/// one is set; OnTooltipCreated lets the owner fill it.
	/// </summary>
	public class ButtonHelpTooltip : MonoBehaviour, IPointerClickHandler
	{
		public enum Place
		{
			Top,
			Bottom,
			Left,
			Right,
			CenterAbove,
			CenterBelow,
			CenterLeft,
			CenterRight
		}

		[SerializeField]
		private HelpTooltip _tooltipPrefab;
		[SerializeField]
		private GameObject _contentPrefab;
		[SerializeField]
		private string _text;
		[SerializeField]
		private float _textWidth = 300f;
		[SerializeField]
		private TextAnchor _textAnchor = TextAnchor.MiddleCenter;
		[SerializeField]
		private Place _place = Place.Top;

		private HelpTooltip _tooltip;

		public event Action<HelpTooltip> OnTooltipCreated;
		public event Action<HelpTooltip> OnTooltipHide;

		/// <summary>
		/// The locale key of the text shown.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public bool IsShown { get { return _tooltip != null; } }

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!enabled)
			{
				return;
			}

			if (_tooltip != null)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}

		public void Show()
		{
			Hide();

			var container = TopCanvas.Instance;
			_tooltip = _tooltipPrefab.gameObject.InstantiateInParent<HelpTooltip>(container.transform, false);
			var rect = (RectTransform)_tooltip.transform;
			rect.pivot = GetPivot(_place);
			rect.position = transform.position;

			if (_contentPrefab != null)
			{
				_tooltip.InitWithPrefab(_contentPrefab, _place, container);
			}
			else
			{
				_tooltip.InitWithText(_text, _textWidth, _textAnchor, _place, container);
			}

			var tooltip = _tooltip;
			tooltip.OnOutsideClick += () =>
			{
				if (_tooltip == tooltip)
				{
					_tooltip = null;
					if (OnTooltipHide != null)
					{
						OnTooltipHide(tooltip);
					}
				}
			};

			if (OnTooltipCreated != null)
			{
				OnTooltipCreated(tooltip);
			}
		}

		/// <summary>
		/// Closes the open tooltip, if any.
		/// </summary>
		public void Hide()
		{
			if (_tooltip == null)
			{
				return;
			}

			var tooltip = _tooltip;
			_tooltip = null;
			if (OnTooltipHide != null)
			{
				OnTooltipHide(tooltip);
			}
			tooltip.Close();
		}

		public void Close()
		{
			Hide();
		}

		private void OnDisable()
		{
			Hide();
		}

		private static Vector2 GetPivot(Place place)
		{
			switch (place)
			{
				case Place.Top:
				case Place.CenterAbove:
					return new Vector2(0.5f, 0f);
				case Place.Bottom:
				case Place.CenterBelow:
					return new Vector2(0.5f, 1f);
				case Place.Left:
				case Place.CenterLeft:
					return new Vector2(1f, 0.5f);
				default:
					return new Vector2(0f, 0.5f);
			}
		}
	}
}
