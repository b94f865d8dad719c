/*
 * Shows one offer reward, which can be a hero, a builder, a chest or a boost consumable, in either
 * a detailed or a short layout. Every Init variant goes through Init, which fills the title and
 * description, sets the layout height and switches between the two layouts. Each variant then adds
 * the icon and count for its kind. The item holds at most one loaded icon resource at a time,
 * releasing the previous one before loading another and when it is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using Elravan.Common.Resources;
using Resources = Elravan.Resources;
using lanvetor.rambo;
using Elravan.Utils;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
    public class OfferRewardItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject _detailed;

        [SerializeField]
        private GameObject _short;

        [SerializeField]
        private LayoutElement _layout;

        [SerializeField]
        private Image _heroIcon;

        [SerializeField]
        private Image _rarityIcon;

        [SerializeField]
        private HeroStarsProgressBar _heroStars;

        [SerializeField]
        private Image _detailedIcon;

        [SerializeField]
        private Image _shortIcon;

        [SerializeField]
        private Text _detailedTitle;

        [SerializeField]
        private Text _detailedDesc;

        [SerializeField]
        private Text _shortDesc;

        [SerializeField]
        private Text _textCountShort;

        [SerializeField]
        private Text _textCountDetailed;

        [SerializeField]
        private SpritesMap _raritySprites;

        /// <summary>
        /// The single icon resource held, which is disposed and replaced on each icon load.
        /// </summary>
        private IResource<Sprite> _iconResource;

        public void InitHero(HeroDef hero, ISharedLogic logic, HeroBoostData boost, string titleId, string descId)
        {
            Init(true, titleId, descId);

            _detailed.transform.FindChild("Hero").gameObject.SetActive(true);

            // Stars come from the boost's fusion counter, and are 0 when either the boost or the
            // counter is missing.
            int star = boost != null ? (boost.fusionCounter ?? 0) : 0;
            _heroStars.Init(star, TextAnchor.UpperRight, new Vector2(16, 16));

            DisposeIconResource();
            _iconResource = ResourceStorage.Instance.Get<Sprite>( hero.smallIcon );

            // Uses the sprite at once if it is already loaded, and otherwise sets it from the load
            // callback.
            if (_iconResource.Asset != null)
            {
                _heroIcon.sprite = _iconResource.Asset;
            }
            else
            {
                _iconResource.GetAsset(sprite => _heroIcon.sprite = sprite);
            }
        }

        public void InitBuilder(string titleId, string descId)
        {
            Init(true, titleId, descId);

            _detailed.transform.FindChild("Builder").gameObject.SetActive(true);
        }

        public void InitChest(ChestDef chest, bool detailed, string titleId, string descId, int count)
        {
            Init(detailed, titleId, descId);
            InitIcon(detailed, chest.icon);
            SetCount(detailed, count);
        }

        public void Init(bool detailed, string titleId, string descId)
        {
            if (detailed)
            {
                // The short layout has no title, so titleId is used only when detailed is true.
                SetText(_detailedTitle, titleId);
            }

            SetText(detailed ? _detailedDesc : _shortDesc, descId);

            // Detailed rows are 142 high and short rows 100. Setting min and preferred height to
            // the same value makes the layout keep that size.
            _layout.preferredHeight = _layout.minHeight = detailed ? 142 : 100;

            _detailed.SetActive(detailed);
            _short.SetActive(!detailed);
        }

        private void SetText(Text textItem, string textId)
        {
            // A null or empty id hides the text object instead of showing a lookup.
            if (string.IsNullOrEmpty(textId))
            {
                textItem.gameObject.SetActive(false);
            }
            else
            {
                textItem.text = Locale.TryGet(textId);
            }
        }

        public void InitBoostConsumable(HeroBoostConsumableDef mat, bool detailed, string titleId, string descId, int count)
        {
            Init(detailed, titleId, descId);
            InitIcon(detailed, mat.icon);
            SetCount(detailed, count);
        }

        private void SetCount(bool detailed, int count)
        {
            Text countText = detailed ? _textCountDetailed : _textCountShort;

            // A count above zero shows as "x3" for 3, while zero or less hides the count.
            if (count > 0)
            {
                countText.gameObject.SetActive(true);
                countText.text = string.Format("x{0}", count);
            }
            else
            {
                countText.gameObject.SetActive(false);
            }
        }

        private void InitIcon(bool detailed, string iconId)
        {
            DisposeIconResource();

            _iconResource = ResourceStorage.Instance.Get<Sprite>(iconId);

            if (_iconResource.Asset != null)
            {
                UpdateIcon(detailed, _iconResource.Asset);
            }
            else
            {
                // detailed is captured so that a sprite arriving late goes to the layout chosen
                // when the load began.
                _iconResource.GetAsset(sprite => UpdateIcon(detailed, sprite));
            }
        }

        private void UpdateIcon(bool detailed, Sprite icon)
        {
            Image icoItem = detailed ? _detailedIcon : _shortIcon;
            // The icon object is activated each time a sprite is applied.
            icoItem.gameObject.SetActive(true);
            icoItem.sprite = icon;
        }

        private void DisposeIconResource()
        {
            if (_iconResource != null)
            {
                // Releases the old resource before clearing the reference, so a new one can take
                // its place without the old one still being held.
                _iconResource.Dispose();
                _iconResource = null;
            }
        }

        #region MonoBehaviour

        private void OnDestroy()
        {
            // Releases the icon resource when the item is destroyed.
            DisposeIconResource();
        }

        #endregion MonoBehaviour
    }
}
