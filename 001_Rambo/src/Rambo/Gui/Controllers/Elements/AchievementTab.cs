/*
 * A tab in the achievements dialog. It remembers the resting position of one object and offsets it
 * when selected. It also shows a badge with a count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class AchievementTab : MonoBehaviour
    {
        [SerializeField] string _kind;
        [SerializeField] RectTransform _newBadge;
        [SerializeField] Text _newText;
        [SerializeField] RectTransform _offsetObject;
        [SerializeField] Vector2 _offsetDelta;

        Vector2 _originalOffsetObjectPosition;

        public string Kind
        {
            get { return _kind; }
        }

        void Awake()
        {
            // The position captured here is the base for every later offset.
            _originalOffsetObjectPosition = _offsetObject.anchoredPosition;
        }

        public void SetSelected(bool selected)
        {
            // The offset is always applied from the cached position, so repeated selections never
            // add up.
            _offsetObject.anchoredPosition = selected ? _originalOffsetObjectPosition + _offsetDelta : _originalOffsetObjectPosition;
        }

        public void SetCount(int count)
        {
            _newText.text = count.ToString();
            // The badge is hidden for zero or negative counts, though the text is still updated.
            _newBadge.gameObject.SetActive(count > 0);
        }
    }
}
