/*
 * Adds three things to Unity's standalone mouse handling. First, an optional name filter drops
 * presses on non-UI objects whose names lack a given substring. Second, a click-outside event goes
 * to the last recorded object when a release lands on a different object. Third, a touch-end event
 * is sent once no mouse button is held. Process runs these checks each frame around the base
 * module. The base module in turn calls the overridden GetMousePointerEventData and its raycast
 * choice. The filter and recorded object are set from outside through SetClickableObject and
 * SetClickedObject.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.EventSystems;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Elravan.EventSystems
{
	[AddComponentMenu("Event/Rambo Standalone Input Module")]
	public class RamboStandaloneInputModule : StandaloneInputModule, IExtendedInputModule {
		/// <summary>
		/// Target of the next click-outside event; replaced by the object that triggered it.
		/// </summary>
		private GameObject _lastClickedObject;
		/// <summary>
		/// Touch-end handler captured while a button is held, cleared after the event is sent.
		/// </summary>
		private GameObject _touchObject;
		/// <summary>
		/// Name substring a pressed non-UI object must contain; null means no filter.
		/// </summary>
		private string _acceptableName;
		/// <summary>
		/// Returned from every GetMousePointerEventData call, so the three button states are
		/// overwritten in place each frame.
		/// </summary>
		private readonly MouseState _mouseState = new MouseState ();

		public override void Process () {
			var framePressState = StateForMouseButton (0);

			// With no left-button change this frame, no extra checks run and touch-end tracking is
			// skipped as well.
			if (framePressState == PointerEventData.FramePressState.NotChanged) {
				base.Process ();
				return;
			}

			// при клике вне выбранного элемента отсылаем сообщение  IClickOutsideHandler
			var currentPointerData = GetCurrentPointerEventData ();
			if (framePressState == PointerEventData.FramePressState.Released)
			{
				ProcessClickOutsideSelectedEvent(currentPointerData);
			}

			// если назначен фильтр (_acceptableName != null) для Press события пропускаем любое нажатие, которое не удовлетворяет фильтру
			GameObject clickedObject = null;
			if (framePressState == PointerEventData.FramePressState.PressedAndReleased || framePressState == PointerEventData.FramePressState.Pressed)
			{
				var raycastResult = currentPointerData.pointerCurrentRaycast;
				clickedObject = raycastResult.gameObject;

				// Example with filter "Door": a press on "Door_2" passes, and so does a press on
				// anything with a CanvasRenderer. A press on a "Tree" object without one is
				// dropped before base.Process, so no pointer events fire, and a press on empty
				// space is dropped too.
				if (_acceptableName != null)
				{
					if (clickedObject != null && !clickedObject.name.Contains(_acceptableName))
					{
						if (clickedObject.GetComponent<CanvasRenderer>() == null)
						{
							return;
						}
					}
					else if (clickedObject == null)
					{
						return;
					}
				}
			}
						
			base.Process ();
						
			// While any of buttons 0–2 is held, the first frame captures the ITouchEndHandler
			// above the object under that pointer.
			var mouseId = PressedMouseId();
			if (mouseId != 0) {
				if (_touchObject == null) {
					_touchObject = ExecuteEvents.GetEventHandler<ITouchEndHandler>(m_PointerData[mouseId].pointerCurrentRaycast.gameObject);
				}
			} else if (_touchObject != null) {
				// Sent on the first frame with no button held, then cleared so the next press can
				// capture a new handler.
				ExecuteEvents.Execute(_touchObject, null, ExtendedEvents.TouchEndEventHandler);
				_touchObject = null;
			}
		}

		/// <summary>
		/// Fills the left-button data from the mouse position and a fresh raycast, then copies it
		/// into the right and middle slots, so all three share position, delta and hit.
		/// </summary>
		protected override MouseState GetMousePointerEventData (int id) {
			// Populate the left button...
			PointerEventData leftData;
			var created = GetPointerData (kMouseLeftId, out leftData, true);

			leftData.Reset ();

			// A new entry starts at the current mouse position, so its first delta is zero rather
			// than the distance from the origin.
			if (created) {
				leftData.position = Input.mousePosition;
			}
													
			var pos = (Vector2)Input.mousePosition;
			leftData.delta = pos - leftData.position;
			leftData.position = pos;
			leftData.scrollDelta = Input.mouseScrollDelta;

			leftData.button = PointerEventData.InputButton.Left;
			eventSystem.RaycastAll (leftData, m_RaycastResultCache);
			var raycast = FindFirstRaycast (m_RaycastResultCache);
			leftData.pointerCurrentRaycast = raycast;
			// Clearing the shared cache keeps old hits out of the next RaycastAll.
			m_RaycastResultCache.Clear ();
			
			// copy the apropriate data into right and middle slots
			PointerEventData rightData;
			GetPointerData (kMouseRightId, out rightData, true);
			CopyFromTo (leftData, rightData);
			rightData.button = PointerEventData.InputButton.Right;
			
			PointerEventData middleData;
			GetPointerData (kMouseMiddleId, out middleData, true);
			CopyFromTo (leftData, middleData);
			middleData.button = PointerEventData.InputButton.Middle;
			
			_mouseState.SetButtonState (PointerEventData.InputButton.Left, StateForMouseButton (0), leftData);
			_mouseState.SetButtonState (PointerEventData.InputButton.Right, StateForMouseButton (1), rightData);
			_mouseState.SetButtonState (PointerEventData.InputButton.Middle, StateForMouseButton (2), middleData);
						
			return _mouseState;
		}

		/// <summary>
		/// If a non-null hit is on the Active layer and the first candidate is not on the UI layer,
		/// that hit wins at once. Otherwise the first non-null hit is kept, and a default
		/// RaycastResult with no gameObject is returned when none exists.
		/// </summary>
		protected static RaycastResult FindFirstRaycast (List<RaycastResult> candidates)
		{
			RaycastResult? result = null;
			for (var i = 0; i < candidates.Count; ++i) {
				// проверяем на валидность гейм объект на случай, если он убился на  нажатии (уже после выполнения базового метода Process())
				if (candidates[i].gameObject == null) continue;

				if (candidates[i].gameObject.layer == LayerMask.NameToLayer("Active") && candidates[0].gameObject.layer != LayerMask.NameToLayer("UI"))
				{
					return candidates[i];
				}

				if (result == null) {
					result = candidates[i];
				}
			}

			return result ?? new RaycastResult();
		}

		/// <summary>
		/// Checks buttons 0, 1, 2 in order, counting a press this frame or a held button; 0 tells
		/// Process that none is down.
		/// </summary>
		private int PressedMouseId ()
		{
			if (IsMousePressed(0))
			{
				return kMouseLeftId;
			}
			if (IsMousePressed(1))
			{
				return kMouseMiddleId;

			}
			if (IsMousePressed(2))
			{
				return kMouseRightId;
			}

			return 0;
		}

		private bool IsMousePressed(int id)
		{
			return Input.GetMouseButtonDown(id) || Input.GetMouseButton(id);
		}

		public void SetClickedObject(GameObject clickedObject)
		{
			_lastClickedObject = clickedObject;
		}

		public void SetClickableObject(string o)
		{
			// Empty input is stored as null, which turns the filter off fully instead of leaving
			// one that still drops presses on empty space.
			if (string.IsNullOrEmpty(o)) {
				_acceptableName = null;
			} else {
				_acceptableName = o;
			}
		}

		/// <summary>
		/// Does nothing while dragging. A release on a non-UI object must differ from the recorded
		/// one and pass the name filter. The recorded object then gets the click-outside event and
		/// the hit object becomes the new recorded one.
		/// </summary>
		private void ProcessClickOutsideSelectedEvent(PointerEventData currentPointerData)
		{
			if (currentPointerData == null || currentPointerData.dragging) return;
			
			var raycastResult = currentPointerData.pointerCurrentRaycast;
			var clickedObject =  raycastResult.gameObject;
			if (clickedObject != null && ReleasedThisFrame() && clickedObject != _lastClickedObject && clickedObject.GetComponent<CanvasRenderer>() == null &&
			    (_acceptableName == null || (_acceptableName != null && clickedObject.name.Contains(_acceptableName))))
			{
				ExecuteEvents.Execute(_lastClickedObject, currentPointerData, ExtendedEvents.ClickOutsideEventHandler);
				_lastClickedObject = clickedObject;
			}
		}

		private bool ReleasedThisFrame()
		{
			return StateForMouseButton(0) == PointerEventData.FramePressState.Released ||
					StateForMouseButton(0) == PointerEventData.FramePressState.PressedAndReleased;
		}

		/// <summary>
		/// Reuses the left-button entry without raycasting, so pointerCurrentRaycast is whatever
		/// GetMousePointerEventData last stored.
		/// </summary>
		protected virtual PointerEventData GetCurrentPointerEventData()
		{
			PointerEventData data;
			GetPointerData(kMouseLeftId, out data, true);
			
			data.Reset();

			var pos = (Vector2)Input.mousePosition;
			data.delta = pos - data.position;
			data.scrollDelta = Input.mouseScrollDelta;
			
			return data;
		}

		/// <summary>
		/// Returns true only when an entry was just created. An existing entry comes back through
		/// data with false, and a missing one with create false leaves data null.
		/// </summary>
		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (m_PointerData.TryGetValue(id, out data) || !create)
			{
				return false;
			}

			data = new PointerEventData(eventSystem) { pointerId = id };
			m_PointerData.Add(id, data);
			return true;
		}

		/// <summary>
		/// Reads the left button's last stored hit, creating an empty entry if none exists yet.
		/// </summary>
		public GameObject GetPointerCurrentRaycastObject()
		{
			PointerEventData pointerData = null;
			GetPointerData(kMouseLeftId, out pointerData, true);
			if (pointerData != null && pointerData != null)
			{
				return pointerData.pointerCurrentRaycast.gameObject;
			}
			return null;
		}
	}
}
