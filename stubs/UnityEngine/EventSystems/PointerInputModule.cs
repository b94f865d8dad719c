// Stand-in for Unity's UnityEngine.EventSystems.PointerInputModule: pointer data per id and the mouse's button states.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
		public const int kMouseRightId = -2;
		public const int kMouseMiddleId = -3;

		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
		private readonly MouseState _mouseState = new MouseState();

		public class MouseButtonEventData
		{
			public PointerEventData.FramePressState buttonState;
			public PointerEventData buttonData;

			public bool PressedThisFrame()
			{
				return buttonState == PointerEventData.FramePressState.Pressed || buttonState == PointerEventData.FramePressState.PressedAndReleased;
			}

			public bool ReleasedThisFrame()
			{
				return buttonState == PointerEventData.FramePressState.Released || buttonState == PointerEventData.FramePressState.PressedAndReleased;
			}
		}

		protected class ButtonState
		{
			public PointerEventData.InputButton button { get; set; }
			public MouseButtonEventData eventData { get; set; } = new MouseButtonEventData();
		}

		protected class MouseState
		{
			private readonly List<ButtonState> _states = new List<ButtonState>();

			public ButtonState GetButtonState(PointerEventData.InputButton button)
			{
				ButtonState state = _states.Find(s => s.button == button);
				if (state == null)
				{
					state = new ButtonState { button = button };
					_states.Add(state);
				}
				return state;
			}

			public void SetButtonState(PointerEventData.InputButton button, PointerEventData.FramePressState stateForMouseButton, PointerEventData data)
			{
				ButtonState state = GetButtonState(button);
				state.eventData.buttonState = stateForMouseButton;
				state.eventData.buttonData = data;
			}
		}

		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (!m_PointerData.TryGetValue(id, out data) && create)
			{
				data = new PointerEventData(eventSystem) { pointerId = id };
				m_PointerData.Add(id, data);
				return true;
			}
			return false;
		}

		protected void CopyFromTo(PointerEventData from, PointerEventData to)
		{
			to.position = from.position;
			to.delta = from.delta;
			to.scrollDelta = from.scrollDelta;
			to.pointerCurrentRaycast = from.pointerCurrentRaycast;
			to.pointerEnter = from.pointerEnter;
		}

		protected PointerEventData.FramePressState StateForMouseButton(int buttonId)
		{
			bool pressed = Input.GetMouseButtonDown(buttonId);
			bool released = Input.GetMouseButtonUp(buttonId);
			if (pressed && released)
			{
				return PointerEventData.FramePressState.PressedAndReleased;
			}
			if (pressed)
			{
				return PointerEventData.FramePressState.Pressed;
			}
			return released ? PointerEventData.FramePressState.Released : PointerEventData.FramePressState.NotChanged;
		}

		protected virtual MouseState GetMousePointerEventData()
		{
			return GetMousePointerEventData(0);
		}

		/// <summary>The mouse's three buttons: each has its pointer data (position, delta, raycast) and this frame's press state.</summary>
		protected virtual MouseState GetMousePointerEventData(int id)
		{
			PointerEventData leftData;
			bool created = GetPointerData(kMouseLeftId, out leftData, true);
			leftData.Reset();
			// Cursor lock is not checked, unlike Unity, which gives a locked cursor the position
			// (-1, -1) and a zero delta.
			Vector2 pos = Input.mousePosition;
			if (created)
			{
				leftData.position = pos;
			}
			leftData.delta = pos - leftData.position;
			leftData.position = pos;
			leftData.scrollDelta = Input.mouseScrollDelta;
			leftData.button = PointerEventData.InputButton.Left;
			eventSystem.RaycastAll(leftData, m_RaycastResultCache);
			leftData.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
			m_RaycastResultCache.Clear();

			PointerEventData rightData;
			GetPointerData(kMouseRightId, out rightData, true);
			CopyFromTo(leftData, rightData);
			rightData.button = PointerEventData.InputButton.Right;

			PointerEventData middleData;
			GetPointerData(kMouseMiddleId, out middleData, true);
			CopyFromTo(leftData, middleData);
			middleData.button = PointerEventData.InputButton.Middle;

			_mouseState.SetButtonState(PointerEventData.InputButton.Left, StateForMouseButton(0), leftData);
			_mouseState.SetButtonState(PointerEventData.InputButton.Right, StateForMouseButton(1), rightData);
			_mouseState.SetButtonState(PointerEventData.InputButton.Middle, StateForMouseButton(2), middleData);
			return _mouseState;
		}

		/// <summary>Starts a drag once the pointer has moved past the threshold, then sends the drag.</summary>
		protected virtual void ProcessDrag(PointerEventData pointerEvent)
		{
			// Unity also returns here while the cursor is locked. Since this stub's
			// PointerEventData starts with useDragThreshold false, any move starts the drag; with
			// the threshold on and pixelDragThreshold 5, the pointer must be at least 25 squared
			// pixels from pressPosition.
			if (!pointerEvent.IsPointerMoving() || pointerEvent.pointerDrag == null)
			{
				return;
			}
			if (!pointerEvent.dragging && (!pointerEvent.useDragThreshold || (pointerEvent.pressPosition - pointerEvent.position).sqrMagnitude >= eventSystem.pixelDragThreshold * eventSystem.pixelDragThreshold))
			{
				ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
				pointerEvent.dragging = true;
			}
			if (pointerEvent.dragging)
			{
				if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
				{
					ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
					pointerEvent.eligibleForClick = false;
					pointerEvent.pointerPress = null;
					pointerEvent.rawPointerPress = null;
				}
				ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
			}
		}

		protected virtual void ProcessMove(PointerEventData pointerEvent)
		{
			// Unity passes null as the target while the cursor is locked; this stub always uses
			// the raycast's object.
			HandlePointerExitAndEnter(pointerEvent, pointerEvent.pointerCurrentRaycast.gameObject);
		}

		protected void DeselectIfSelectionChanged(GameObject currentOverGo, BaseEventData pointerEvent)
		{
			GameObject selectHandler = ExecuteEvents.GetEventHandler<ISelectHandler>(currentOverGo);
			if (eventSystem.currentSelectedGameObject != null && selectHandler != eventSystem.currentSelectedGameObject)
			{
				eventSystem.SetSelectedGameObject(null, pointerEvent);
			}
		}
	}
}
