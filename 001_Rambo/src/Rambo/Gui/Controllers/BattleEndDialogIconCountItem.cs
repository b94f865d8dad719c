using System.Collections;
using Elravan.Resources;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// One icon with a count in the battle end and clan war end windows (a lost unit type, a
    /// reward resource). It stays hidden until its delay has passed, so a row of them appears one
    /// by one.
    /// </summary>
    public class BattleEndDialogIconCountItem : MonoBehaviour
    {
        [SerializeField] private GameObject _content;
        [SerializeField] private Image _icon;
        [SerializeField] private Text _count;

        public void Init(string iconId, int count, float delay)
        {
            var resource = ResourceStorage.Instance.Get<Sprite>(iconId);
            if (resource != null)
            {
                resource.GetAsset(sprite => _icon.sprite = sprite);
            }
            InitCommon(count, delay);
        }

        public void Init(Sprite icon, int count, float delay)
        {
            _icon.sprite = icon;
            InitCommon(count, delay);
        }

        private void InitCommon(int count, float delay)
        {
            _count.text = Formatter.SplitNumber(count);
            _content.SetActive(false);
            StartCoroutine(ShowAfter(delay));
        }

        private IEnumerator ShowAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            _content.SetActive(true);
        }
    }
}
