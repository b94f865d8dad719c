// Stand-in for Unity's UnityEngine.UI.LayoutGroup: keeps its layout settings; children are not moved.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }

		public virtual void CalculateLayoutInputVertical()
		{
		}

		/// <summary>The children's preferred heights stacked, with the padding (and spacing, for a vertical group).</summary>
		public virtual float preferredHeight
		{
			get
			{
				float height = padding.vertical;
				int count = 0;
				foreach (Transform child in transform)
				{
					if (!child.gameObject.activeInHierarchy)
					{
						continue;
					}
					LayoutElement element = child.GetComponent<LayoutElement>();
					if (element != null && element.ignoreLayout)
					{
						continue;
					}
					float childHeight = element != null && element.preferredHeight >= 0f ? element.preferredHeight : (child is RectTransform rt ? rt.rect.height : 0f);
					height = this is VerticalLayoutGroup ? height + childHeight : Mathf.Max(height, padding.vertical + childHeight);
					count++;
				}
				if (this is VerticalLayoutGroup group && count > 1)
				{
					height += group.spacing * (count - 1);
				}
				return height;
			}
		}
	}
}
