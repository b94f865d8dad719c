// Stand-in for Unity's UnityEngine.UI.Button: a left click on an active, interactable button invokes onClick.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private ButtonClickedEvent _onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return _onClick; }
			set { _onClick = value; }
		}

		private void Press()
		{
			if (IsActive() && IsInteractable())
			{
				_onClick.Invoke();
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				Press();
			}
		}

		/// <summary>
		/// A submit only invokes onClick here; Unity also flashes the pressed state.
		/// </summary>
		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}
}
