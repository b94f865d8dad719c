// Stand-in for Unity's UnityEngine.UI.Selectable: an interactable UI element that tints its target graphic by state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None,
			ColorTint,
			SpriteSwap,
			Animation
		}

		private bool _interactable = true;
		private bool _pointerDown;
		private bool _pointerInside;

		public Transition transition { get; set; } = Transition.ColorTint;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic { get; set; }

		public bool interactable
		{
			get { return _interactable; }
			set
			{
				_interactable = value;
				UpdateTint();
			}
		}

		public Image image
		{
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}

		public virtual bool IsInteractable()
		{
			return _interactable;
		}

		public virtual void Select()
		{
			if (EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}

		protected override void Awake()
		{
			if (targetGraphic == null)
			{
				// A blank prefab's button is drawn by its Image, as Unity's default button is.
				targetGraphic = GetComponent<Graphic>() ?? (gameObject._blank ? GetComponent<Image>() : null);
			}
		}

		protected override void OnEnable()
		{
			UpdateTint();
		}

		private void UpdateTint()
		{
			if (transition != Transition.ColorTint || targetGraphic == null)
			{
				return;
			}
			Color tint = !IsInteractable() ? colors.disabledColor : _pointerDown ? colors.pressedColor : _pointerInside ? colors.highlightedColor : colors.normalColor;
			targetGraphic.CrossFadeColor(tint * colors.colorMultiplier, 0f, true, true);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			if (IsInteractable() && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			}
			_pointerDown = true;
			UpdateTint();
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			_pointerDown = false;
			UpdateTint();
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			_pointerInside = true;
			UpdateTint();
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			_pointerInside = false;
			UpdateTint();
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
		}
	}
}
