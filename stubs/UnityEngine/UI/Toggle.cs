// Stand-in for Unity's UnityEngine.UI.Toggle: a click flips isOn, which its group and listeners hear of.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool _isOn;
		private ToggleGroup _group;

		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;

		public ToggleGroup group
		{
			get { return _group; }
			set
			{
				if (_group != null)
				{
					_group.UnregisterToggle(this);
				}
				_group = value;
				if (_group != null && IsActive())
				{
					_group.RegisterToggle(this);
					if (_isOn)
					{
						_group.NotifyToggleOn(this);
					}
				}
			}
		}

		public bool isOn
		{
			get { return _isOn; }
			set { Set(value, true); }
		}

		private void Set(bool value, bool sendCallback)
		{
			if (_isOn == value)
			{
				return;
			}
			_isOn = value;
			if (_group != null && IsActive())
			{
				if (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff))
				{
					_isOn = true;
					_group.NotifyToggleOn(this);
				}
			}
			if (graphic != null)
			{
				// The check graphic is shown or hidden at once; Unity fades it over 0.1 seconds
				// unless the toggle transition is None.
				graphic.CrossFadeAlpha(_isOn ? 1f : 0f, 0f, true);
			}
			if (sendCallback)
			{
				onValueChanged.Invoke(_isOn);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (_group != null)
			{
				_group.RegisterToggle(this);
			}
		}

		protected override void OnDisable()
		{
			if (_group != null)
			{
				_group.UnregisterToggle(this);
			}
			base.OnDisable();
		}

		private void InternalToggle()
		{
			if (IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left)
			{
				InternalToggle();
			}
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			InternalToggle();
		}
	}
}
