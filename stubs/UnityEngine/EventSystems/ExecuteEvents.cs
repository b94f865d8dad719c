// Stand-in for Unity's UnityEngine.EventSystems.ExecuteEvents: sends an event to the handlers on an object.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (handler, data) => handler.OnPointerEnter(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (handler, data) => handler.OnPointerExit(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (handler, data) => handler.OnPointerDown(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (handler, data) => handler.OnPointerUp(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (handler, data) => handler.OnPointerClick(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IInitializePotentialDragHandler> initializePotentialDragHandler = (handler, data) => handler.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (handler, data) => handler.OnBeginDrag(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IDragHandler> dragHandler = (handler, data) => handler.OnDrag(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IEndDragHandler> endDragHandler = (handler, data) => handler.OnEndDrag(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IDropHandler> dropHandler = (handler, data) => handler.OnDrop(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<IScrollHandler> scrollHandler = (handler, data) => handler.OnScroll(ValidateEventData<PointerEventData>(data));
		public static readonly EventFunction<ISelectHandler> selectHandler = (handler, data) => handler.OnSelect(ValidateEventData<BaseEventData>(data));
		public static readonly EventFunction<IDeselectHandler> deselectHandler = (handler, data) => handler.OnDeselect(ValidateEventData<BaseEventData>(data));

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			// A wrong type gives null here, unlike Unity, which throws an ArgumentException naming
			// both types.
			return data as T;
		}

		/// <summary>Calls the function on each active, enabled component of the target that handles T.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null)
			{
				return false;
			}
			List<T> handlers = GetHandlers<T>(target);
			foreach (T handler in handlers)
			{
				try
				{
					functor(handler, eventData);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Sends the event to the first object from the root upwards that handles it; returns that object.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
			{
				if (Execute(t.gameObject, eventData, callbackFunction))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return GetHandlers<T>(go).Count > 0;
		}

		/// <summary>The first object from the root upwards that handles T.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
			{
				if (CanHandleEvent<T>(t.gameObject))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private static List<T> GetHandlers<T>(GameObject go)
		{
			var handlers = new List<T>();
			if (go == null || !go.activeInHierarchy)
			{
				return handlers;
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is T handler && (!(c is Behaviour b) || b.enabled))
				{
					handlers.Add(handler);
				}
			}
			return handlers;
		}
	}
}
