using UnityEngine;

namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	/// <summary>
	/// A tooltip panel kept in a screen's layout: Show brings it up over its siblings, and the next
	/// tap after the frame it was shown in hides it again.
	/// </summary>
	public class Tooltip : MonoBehaviour
	{
		protected RectTransform _rectTransform;

		private int _shownFrame;

		protected virtual void Awake()
		{
			_rectTransform = transform as RectTransform;
		}

		public virtual void Show()
		{
			gameObject.SetActive(true);
			transform.SetAsLastSibling();
			_shownFrame = Time.frameCount;
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
		}

		protected virtual void Update()
		{
			if (UnityEngine.Input.GetMouseButtonDown(0) && Time.frameCount > _shownFrame)
			{
				Hide();
			}
		}
	}
}
