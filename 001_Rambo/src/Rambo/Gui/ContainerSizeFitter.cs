/*
 * Resizes this object's RectTransform every frame, in edit mode as well, to the preferred width or
 * height reported by a layout element on another object. OnEnable caches both components, and
 * Update applies the size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
	//------------------------------------------------------------------------------
	[ExecuteInEditMode]
	public class ContainerSizeFitter : MonoBehaviour
	{
		[SerializeField] GameObject _contentObj;
		[SerializeField] bool _fitWidth;
		[SerializeField] bool _fitHeight;

		RectTransform _container;
		ILayoutElement _content;

		//----------------------------------------------------------
		void OnEnable()
		{
			if (_container == null) { _container = GetComponent<RectTransform>(); }
			// If _contentObj has no ILayoutElement, _content stays null and Update does nothing.
			_content = _contentObj.GetComponent(typeof(ILayoutElement)) as ILayoutElement;
		}

		//----------------------------------------------------------
		void Update()
		{
			// Only one axis is fitted; when both flags are set, width fitting is cleared and
			// height wins.
			if (_fitHeight && _fitWidth)  {_fitWidth=false; }
			if (_content == null) {	return;	}
			if (_fitWidth) {
				// The size is set only when it differs beyond float.Epsilon, so unchanged frames
				// cause no relayout.
				if (Mathf.Abs(_container.sizeDelta.x-_content.preferredWidth)>float.Epsilon) {
					_container.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _content.preferredWidth);
				}
			}
			if (_fitHeight) {
				if (Mathf.Abs(_container.sizeDelta.y-_content.preferredHeight)>float.Epsilon) {
					_container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _content.preferredHeight);
				}
			}
		}

	}
}
