// Stand-in for Unity's UnityEngine.UI.InputField: text set by code (there is no keyboard), with the change and end-edit events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler
	{
		public enum LineType
		{
			SingleLine,
			MultiLineSubmit,
			MultiLineNewline
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		private string _text = "";
		private bool _focused;

		public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		[SerializeField]
		private Text m_TextComponent;

		public Text textComponent
		{
			get { return m_TextComponent; }
			set { m_TextComponent = value; }
		}
		public Graphic placeholder { get; set; }
		public int characterLimit { get; set; }
		public LineType lineType { get; set; }

		public string text
		{
			get { return _text; }
			set
			{
				string newText = value ?? "";
				if (characterLimit > 0 && newText.Length > characterLimit)
				{
					newText = newText.Substring(0, characterLimit);
				}
				if (_text == newText)
				{
					return;
				}
				_text = newText;
				if (textComponent != null)
				{
					// The placeholder is never shown or hidden here; Unity shows it only while the
					// text is empty.
					textComponent.text = _text;
				}
				onValueChange.Invoke(_text);
			}
		}

		public void ActivateInputField()
		{
			// This only marks the field focused; no keyboard or caret opens, as they would in
			// Unity.
			_focused = true;
		}

		public void DeactivateInputField()
		{
			if (_focused)
			{
				_focused = false;
				onEndEdit.Invoke(_text);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsInteractable())
			{
				ActivateInputField();
			}
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}
	}
}
