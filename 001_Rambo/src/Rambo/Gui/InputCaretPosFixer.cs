/*
 * Keeps an InputField's caret at a fixed offset from its text, scaled to the screen. On selection
 * it caches the text and caret transforms and computes the target from the text's local position
 * plus _fixOffset, scaled by screen height relative to the StaticCanvas reference height.
 * LateUpdate then sets the caret to that target again on every frame after the regular updates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rambo.Gui;
using Rambo.Gui.Canvases;

namespace Rambo.Gui
{
	[RequireComponent(typeof(InputField))]
	public class InputCaretPosFixer : MonoBehaviour, ISelectHandler 
	{
		[SerializeField] float _fixOffset;

		RectTransform _caretTransform;
		RectTransform _textTransform;
		
		Vector3 _caretFixedPosition;

	    public void OnSelect(BaseEventData eventData)
	    {   
	        InputField input = gameObject.GetComponent<InputField> ();
	        if (input != null) {
	            _textTransform = _textTransform ?? (RectTransform)input.textComponent.transform;     
	            // Finds the caret child by the field's name followed by " Input Caret"; the cached
	            // value is kept for later selections.
	            _caretTransform = _caretTransform ?? (RectTransform)transform.Find (gameObject.name + " Input Caret");   
				var staticCanvasScaler = FindObjectOfType<StaticCanvas>().GetComponent<CanvasScaler>();

				if (_textTransform != null)
					_caretFixedPosition = _textTransform.localPosition + Vector3.up*_fixOffset*Mathf.Pow(Screen.height/staticCanvasScaler.referenceResolution.y,1.6f);
	        }
	    }

		void LateUpdate()
		{
	        if ((_caretTransform != null) && (_caretTransform.localPosition != _caretFixedPosition)) {
				_caretTransform.anchoredPosition = _caretFixedPosition;
			}
		}
	}
}
