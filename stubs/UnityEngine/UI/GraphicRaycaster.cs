// Stand-in for Unity's UnityEngine.UI.GraphicRaycaster: hits the raycast-target graphics of its canvas under the pointer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		private Canvas Canvas
		{
			get { return GetComponent<Canvas>(); }
		}

		public override Camera eventCamera
		{
			get
			{
				Canvas canvas = Canvas;
				// A world-space canvas with no camera gives null here; Unity falls back to
				// Camera.main.
				return canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
			}
		}

		public override int sortOrderPriority
		{
			get { return Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? Canvas.sortingOrder : base.sortOrderPriority; }
		}

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Canvas canvas = Canvas;
			if (canvas == null)
			{
				return;
			}
			Graphic[] graphics = canvas.GetComponentsInChildren<Graphic>();
			for (int i = 0; i < graphics.Length; i++)
			{
				Graphic graphic = graphics[i];
				if (graphic.raycastTarget && graphic.isActiveAndEnabled && BlocksRaycasts(graphic)
					&& RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, eventCamera)
					&& graphic.Raycast(eventData.position, eventCamera))
				{
					// Distance and index stay 0, and depth is the order found among the canvas's
					// children, not Unity's render depth.
					resultAppendList.Add(new RaycastResult
					{
						gameObject = graphic.gameObject,
						module = this,
						depth = i,
						sortingOrder = canvas.sortingOrder,
						screenPosition = eventData.position
					});
				}
			}
		}

		/// <summary>False when a CanvasGroup above the graphic has blocksRaycasts off.</summary>
		private static bool BlocksRaycasts(Graphic graphic)
		{
			foreach (CanvasGroup group in graphic.GetComponentsInParent<CanvasGroup>(true))
			{
				if (!group.blocksRaycasts)
				{
					return false;
				}
				if (group.ignoreParentGroups)
				{
					break;
				}
			}
			return true;
		}
	}
}
