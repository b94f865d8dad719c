/*
 * Shows a leaderboard rank change as a "new" marker, a no-change icon, or an arrow with a coloured
 * number. Init picks exactly one of these states, and Hide turns them all off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlacementChangeItem : MonoBehaviour
{
    [SerializeField] private Image _arrow;
    [SerializeField] private Image _noChange;
    [SerializeField] private Text _text;
    [SerializeField] private Sprite _positiveSprite;
    [SerializeField] private Sprite _negativeSprite;
    [SerializeField] private Color _positiveColor;
    [SerializeField] private Color _negativeColor;
    [SerializeField] private GameObject _newInTopMarker;

    public void Init(int placementChange, bool showSign = false, bool isNew = false)
    {
        _newInTopMarker.SetActive(isNew);
        // isNew wins over any change value; it shows only the marker.
        if (isNew)
        {
            _arrow.gameObject.SetActive(false);
            _text.gameObject.SetActive(false);
            _noChange.gameObject.SetActive(false);
        }
        else if (placementChange == 0)
        {
            _arrow.gameObject.SetActive(false);
            _text.gameObject.SetActive(false);
            _noChange.gameObject.SetActive(true);
        }
        else
        {
            _arrow.gameObject.SetActive(true);
            _text.gameObject.SetActive(true);
            _noChange.gameObject.SetActive(false);
            // The arrow and colour depend only on the sign: a positive change uses the positive
            // sprite and colour.
            _arrow.sprite = placementChange > 0 ? _positiveSprite : _negativeSprite;
            _text.color = placementChange > 0 ? _positiveColor : _negativeColor;
            // int.ToString adds no "+", so showSign only affects negative values. For example, -3
            // shows "-3" with it and "3" without.
            _text.text = showSign ? placementChange.ToString() : Mathf.Abs(placementChange).ToString();
        }
    }

    public void Hide()
    {
        _newInTopMarker.SetActive(false);
        _arrow.gameObject.SetActive(false);
        _text.gameObject.SetActive(false);
        _noChange.gameObject.SetActive(false);
    }
}
