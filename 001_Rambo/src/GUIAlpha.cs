/*
 * Keeps every Graphic on this object and its children at the alpha in _alpha, even in edit mode,
 * rewriting colors only on frames where _alpha has changed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[ExecuteInEditMode]
public class GUIAlpha : MonoBehaviour
{
	/// <summary>
	/// Starts at 0, so a nonzero _alpha is applied on the first Update.
	/// </summary>
	private float _curAlpha;
	public float _alpha = 1f;

	// Images to fade out
	private List<Graphic> graphics;

	void Awake()
	{
		graphics = new List<Graphic>(GetComponentsInChildren<Graphic>());
		Graphic component = GetComponent<Graphic>();
		if(component != null)
			graphics.Add(component);

		Debug.LogWarning("graphics cnt : "+graphics.Count);
	}

	void Update()
	{
		//method checks _alpha. If different from last frame's _alpha, changes are made.
		if(_alpha!=_curAlpha)
		{
			SetChildsAlpha ();
		}
	}

	void SetChildsAlpha()
	{
		if(_curAlpha==_alpha)
		{
			return;
		}

		foreach (Graphic graphic in graphics)
		{
            // Color is a struct, so the red, green and blue values are copied into a new color
            // with the new alpha.
            graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b) { a = _alpha };
		}
		_curAlpha = _alpha;
	}
}
