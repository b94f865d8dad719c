/*
 * Makes a GameObject respond to pointer events and keeps one selection that all instances share.
 * On Awake it registers a map of handlers on an ExtendedEventTrigger. Clicks on the object, and
 * outside clicks while it is selected, toggle the static Selected value, which also switches the
 * selected object's layer. Subclasses change which events are registered by overriding
 * GetEventTriggerEntries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.EventSystems;
using Rambo.Common;
using Rambo.Input;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Rambo.Views.Behaviours
{
	public class EventProvider : MonoBehaviour, IClickOutsideHandler
	{
		private const float _pressToSelectDuration = 1;

		protected ExtendedEventTrigger _eventTrigger = null;

		/// <summary>
		/// Static, so it is shared by every EventProvider and subclass; selecting one instance
		/// replaces the previous selection.
		/// </summary>
		private static EventProvider _curSelected;

		/// <summary>
		/// Holds the time of a pointer down on an unselected object, or -1 when no press is
		/// pending; every other handler here resets it to -1.
		/// </summary>
		protected float _pressTime = -1;

		public static EventProvider Selected
		{
			get { return _curSelected; }
			// Layers change only while CameraManager has an active camera, but the backing field
			// is updated either way. A non-null value gets the "Active" layer, and null puts the
			// previous selection back on "Interactive".
			set
			{
				if (CameraManager.Instance.ActiveCamera != null)
				{
					if (value != null)
					{
						value.gameObject.layer = LayerMask.NameToLayer("Active");
					}
					else if (_curSelected != null)
					{
						_curSelected.gameObject.layer = LayerMask.NameToLayer("Interactive");
					}
				}

				_curSelected = value;
			}
		}

		/// <summary>
		/// Subclasses that override Awake must call base.Awake, or no handlers get registered.
		/// </summary>
		protected virtual void Awake()
		{
			Initialize();
		}

		private void Initialize()
		{
			// Reuses a trigger already on the GameObject and adds one only when none is present.
			_eventTrigger = GetComponent<ExtendedEventTrigger>();
			if (_eventTrigger == null)
			{
				_eventTrigger = gameObject.AddComponent<ExtendedEventTrigger>();
			}
			if (_eventTrigger.delegates == null)
			{
				_eventTrigger.delegates = new List<EventTrigger.Entry>();
			}

			var eventTriggerEntries = GetEventTriggerEntries();
			// Merges by event ID: if the trigger already holds an entry for that ID, such as one
			// set up in the Inspector, the handler is added to that entry instead of creating a
			// second one.
			foreach (var entryPair in eventTriggerEntries)
			{
				var entry = _eventTrigger.delegates.FirstOrDefault(e => e.eventID == entryPair.Key);
				if (entry == null)
				{
					_eventTrigger.delegates.Add(this.MakeEventEntry(entryPair.Key, entryPair.Value));
				}
				else
				{
					entry.callback.AddListener(entryPair.Value);
				}
			}
		}

		/// <summary>
		/// Called once from Initialize; Dictionary.Add throws on a duplicate key, so each event
		/// type can appear only once.
		/// </summary>
		protected virtual Dictionary<EventTriggerType, UnityAction<BaseEventData>> GetEventTriggerEntries()
		{
			var result = new Dictionary<EventTriggerType, UnityAction<BaseEventData>>();
			result.Add(EventTriggerType.PointerClick, this.OnPointerClick);
			result.Add(EventTriggerType.PointerDown, this.OnPointerDown);
			result.Add(EventTriggerType.PointerUp, this.OnPointerUp);
			result.Add(EventTriggerType.Drag, this.OnDrag);
			result.Add(EventTriggerType.Deselect, this.OnDeselected);
			return result;
		}

		public virtual void Update()
		{
			if (_pressTime > 0)
			{
			}
		}

		public bool IsThisSelected
		{
			get { return Selected != null && Selected == this; }
		}

		/// <summary>
		/// A click elsewhere while this object is selected deselects it, unless the pointer was
		/// dragging.
		/// </summary>
		public virtual void OnClickOutside(PointerEventData eventData)
		{
			_pressTime = -1;
			if (IsThisSelected && !eventData.dragging)
			{
				SwitchState();
			}
		}

		public virtual void OnPointerClick(BaseEventData eventData)
		{
			_pressTime = -1;
			// The cast throws InvalidCastException for a non-pointer event. A release at the end
			// of a drag is ignored, so panning does not toggle selection.
			if (!((PointerEventData) eventData).dragging)
			{
				SwitchState();
			}
		}

		public virtual void OnDeselected(BaseEventData eventData)
		{
			_pressTime = -1;
		}

		public virtual void OnPointerDown(BaseEventData eventData)
		{
			if (!IsThisSelected)
			{
				_pressTime = Time.time;
			}
		}

		public virtual void OnPointerUp(BaseEventData eventData)
		{
			_pressTime = -1;
		}

		public virtual void OnDrag(BaseEventData eventData)
		{
			_pressTime = -1;
		}

		public virtual void SwitchState(bool clear = false)
		{
			_pressTime = -1;
			// Toggles the selection: if this object is selected, Selected becomes null, otherwise
			// this object becomes Selected.
			Selected = IsThisSelected ? null : this;
		}

		/// <summary>
		/// Builds an entry whose new TriggerEvent holds only the given callback.
		/// </summary>
		private EventTrigger.Entry MakeEventEntry(EventTriggerType triggerType, UnityAction<BaseEventData> callback)
		{
			var trigEvent = new EventTrigger.TriggerEvent();
			trigEvent.AddListener(callback);
			EventTrigger.Entry result = new EventTrigger.Entry {eventID = triggerType, callback = trigEvent};
			return result;
		}
	}
}
