// Stand-in for Unity's UnityEngine.RectTransform: a rectangle placed by anchors within its parent's rectangle.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public enum Edge
		{
			Left,
			Right,
			Top,
			Bottom
		}

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		private Rect ParentRect
		{
			get { return parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); }
		}

		/// <summary>The parent point the anchored position counts from.</summary>
		private Vector2 AnchorReference
		{
			get
			{
				Rect p = ParentRect;
				Vector2 anchor = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
				return new Vector2(p.x + p.width * anchor.x, p.y + p.height * anchor.y);
			}
		}

		public Vector2 anchoredPosition
		{
			get { return (Vector2)localPosition - AnchorReference; }
			set
			{
				Vector2 p = AnchorReference + value;
				localPosition = new Vector3(p.x, p.y, localPosition.z);
			}
		}

		public Rect rect
		{
			get
			{
				Rect p = ParentRect;
				float w = p.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
				float h = p.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
				return new Rect(-pivot.x * w, -pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 change = value - offsetMin;
				sizeDelta -= change;
				anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 change = value - offsetMax;
				sizeDelta += change;
				anchoredPosition += Vector2.Scale(change, pivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Rect p = ParentRect;
			Vector2 delta = sizeDelta;
			delta[i] = size - (i == 0 ? p.width : p.height) * (anchorMax[i] - anchorMin[i]);
			sizeDelta = delta;
		}

		/// <summary>
		/// A null array or one shorter than four throws here; Unity logs an error and leaves the
		/// array unchanged.
		/// </summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++)
			{
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
			}
		}

		internal override void CopyLocalFrom(Transform other)
		{
			base.CopyLocalFrom(other);
			if (other is RectTransform r)
			{
				anchorMin = r.anchorMin;
				anchorMax = r.anchorMax;
				sizeDelta = r.sizeDelta;
				pivot = r.pivot;
			}
		}
	}
}
