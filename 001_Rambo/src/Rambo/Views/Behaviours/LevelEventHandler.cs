/*
 * Turns clicks on a level object into map points for a listener, in place of the base class's
 * selection toggling.
 */
using Rambo.Battle;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rambo.Views.Behaviours
{
	public class LevelEventHandler : EventProvider
	{
		private IClickEventListener _listener;

		public void SetListener(IClickEventListener listener)
		{
			_listener = listener;
		}
		
		/// <summary>
		/// Registers only PointerClick, so the base class's press, drag and deselect handlers are
		/// never attached.
		/// </summary>
		protected override System.Collections.Generic.Dictionary<EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>> GetEventTriggerEntries()
		{
			var result = new System.Collections.Generic.Dictionary<EventTriggerType, UnityEngine.Events.UnityAction<BaseEventData>>();
			result.Add(EventTriggerType.PointerClick, this.OnPointerClick);
			return result;
		}
		
		/// <summary>
		/// Ignores the click when no listener is set or after a drag; otherwise passes the raycast
		/// hit's world x and z as a 2D point.
		/// </summary>
		public override void OnPointerClick(BaseEventData eventData)
		{
			var pointerEventData = (PointerEventData) eventData;
			if (_listener == null || pointerEventData.dragging)
			{
				return;
			}
			
			var point = pointerEventData.pointerPressRaycast.worldPosition;
			_listener.OnClick(new Vector2(point.x, point.z));
		}
	}
}
