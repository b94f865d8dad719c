// Stand-in for Unity's UnityEngine.RectTransformUtility.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>A world point on the screen: its x and y for an overlay canvas (no camera), else through the camera.</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam = null)
		{
			Vector3[] corners = new Vector3[4];
			rect.GetWorldCorners(corners);
			Vector2 min = WorldToScreenPoint(cam, corners[0]);
			Vector2 max = WorldToScreenPoint(cam, corners[2]);
			return screenPoint.x >= Mathf.Min(min.x, max.x) && screenPoint.x <= Mathf.Max(min.x, max.x)
				&& screenPoint.y >= Mathf.Min(min.y, max.y) && screenPoint.y <= Mathf.Max(min.y, max.y);
		}
	}
}
