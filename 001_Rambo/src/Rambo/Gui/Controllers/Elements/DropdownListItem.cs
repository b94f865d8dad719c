/*
 * A list row that raises Click on pointer down and exposes its label through an optional Text.
 * Select is an empty virtual hook that subclasses can override to draw a highlight. Awake adds an
 * EventTrigger if none exists and replaces its entries with a single PointerDown entry. OnDestroy
 * clears Click and the trigger entries.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	public class DropdownListItem : MonoBehaviour
	{
		[SerializeField]
		protected Text _text;

		private EventTrigger _eventTrigger;

		public event Action Click;


		private void Awake()
		{
			_eventTrigger = gameObject.GetComponent<EventTrigger>();
			if(_eventTrigger == null){
				_eventTrigger = gameObject.AddComponent <EventTrigger>();
			}
			EventTrigger.TriggerEvent click = new EventTrigger.TriggerEvent();
			click.AddListener(OnClicked);
			_eventTrigger.delegates = new List<EventTrigger.Entry>
			{
				new EventTrigger.Entry
				{
					eventID = EventTriggerType.PointerDown,
					callback = click
				}
			};
		}

		private void OnClicked(BaseEventData pointerData)
		{
			if (Click != null)
				Click();
		}

		private void OnDestroy()
		{
			Click = null;
			if(_eventTrigger != null){
				_eventTrigger.delegates = null;
			}
		}

		public virtual void Select(bool selected){
			
		}

		public string Text
		{
			get {
				// With no Text assigned, the getter returns null and the setter does nothing.
				if (_text != null)
					return _text.text;
				return null;
			}
			set {
				if (_text != null)
					_text.text = value;
			}
		}
	}
}
