/*
 * Sets up a price button with description and price labels, an optional discount badge and an
 * optional old-price label; InitSale runs the plain Init first and then shows the old price, and
 * labels left unassigned in the inspector are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceButton : MonoBehaviour
{
    [SerializeField]
    Text _descText;

    [SerializeField]
    Text _priceText;

    [SerializeField]
    Text _oldPriceText;

    [SerializeField]
    GameObject _discountObject;

    /// <summary>
    /// The old-price label is hidden first, so a plain Init after an earlier InitSale hides the old
    /// price again.
    /// </summary>
    public void Init(string descText, string priceText, int discountPct = 0)
    {
        if (_oldPriceText != null)
        {
            _oldPriceText.gameObject.SetActive(false);
        }

        _descText.text = descText;
        _priceText.text = priceText;

        if (_discountObject != null)
        {
            // A zero discount hides the badge; any other value is written into the badge's first
            // Text, found even when inactive, e.g. 15 gives "-15%". The badge is not switched on
            // here, so it stays as the scene left it.
            if (discountPct == 0)
            {
                _discountObject.SetActive(false);
            }
            else
            {
                var text = _discountObject.GetComponentInChildren<Text>(true);
                text.text = string.Format("-{0}%", discountPct);
            }
        }
    }


    public void InitSale(string descText, string priceText, string oldPrice, int discountPct = 0)
    {
        Init(descText, priceText, discountPct);
        
        if (_oldPriceText == null)
        {
            return;
        }

        _oldPriceText.gameObject.SetActive(true);
        _oldPriceText.text = oldPrice;
    }
}
