using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Carousel
{
	/// <summary>
	/// The scroll rect a Carousel fills: Content holds the items, ViewRect is the visible area.
	/// </summary>
	public class CarouselScroller : ScrollRect
	{
		public RectTransform Content { get { return content; } }

		public RectTransform ViewRect { get { return (RectTransform)transform; } }

		/// <summary>
		/// Destroys everything in the content and scrolls back to the start.
		/// </summary>
		public void Clear()
		{
			if (content != null)
			{
				for (int i = content.childCount - 1; i >= 0; i--)
				{
					Destroy(content.GetChild(i).gameObject);
				}
			}
			ResetPosition();
		}

		public virtual void ResetPosition()
		{
			StopMovement();
			normalizedPosition = new Vector2(0f, 1f);
		}
	}
}
