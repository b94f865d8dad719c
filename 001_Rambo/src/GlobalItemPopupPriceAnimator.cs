/*
 * Copies the serialized scale onto the price layout as a uniform scale during Update, but only on
 * frames where it differs from the last value applied.
 */
using UnityEngine;

public class GlobalItemPopupPriceAnimator : MonoBehaviour
{
	[SerializeField] protected GameObject _priceLayout;
	[SerializeField] protected float _priceLayoutScale = 1;
	protected float _priceLayoutScaleLast;

	protected virtual void Update()
	{
		if (_priceLayout != null && _priceLayoutScaleLast != _priceLayoutScale)
		{
			_priceLayout.transform.localScale = new Vector3(_priceLayoutScale, _priceLayoutScale, _priceLayoutScale);
			_priceLayoutScaleLast = _priceLayoutScale;
		}
	}
}
