/*
 * Fills one prize tile from a PrizeReward by checking the choice's chest, hero boost consumable,
 * hero parts and resource in that order, and using the first one that is set. Chests and boosts
 * load their icon asynchronously from ResourceStorage, and a resource takes its sprite from the
 * sprite map. Hero parts replace the image with a HeroPartIcon child that shows its own count. The
 * count text appears only for counts above 1; hero parts leave number at 0, so it stays hidden.
 * Init can run again on the same tile: it re-enables the image and destroys any previous hero part
 * icon.
 */
using Elravan.Resources;
using Rambo.SharedLogic;
using lanvetor.rambo.prizeReward;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Common.Resources;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Gui.Controllers
{
    public class VideoOfferReward : MonoBehaviour
    {
        [SerializeField] private Text _countText;
        [SerializeField] private Image _image;
        [SerializeField] private SpritesMap _spriteMap;
        [SerializeField] private GameObject _heroPartIconPrefab;

        private IResource<Sprite> _resource;
        private HeroPartIcon _heroPartIcon;

        public void Init(PrizeReward prize, ISharedLogic sharedLogic)
        {
            string iconPath = null;
            int number = 0;
            _image.enabled = true;

            if (_heroPartIcon != null)
            {
                Destroy(_heroPartIcon.gameObject);
                _heroPartIcon = null;
            }

            if (prize.choice.chest != null)
            {
                var chestDef = sharedLogic.Defs.chests[prize.choice.chest.id];
                iconPath = chestDef.icon;
                number = prize.choice.chest.count;
            }
            else if (prize.choice.heroBoostConsumable != null)
            {
                var heroBoostDef = sharedLogic.Defs.heroBoostConsumables[prize.choice.heroBoostConsumable.id];
                iconPath = heroBoostDef.icon;
                number = prize.choice.heroBoostConsumable.count;
            }
            else if (prize.choice.heroParts != null)
            {
                _image.enabled = false;
                _heroPartIcon = _heroPartIconPrefab.InstantiateInParent<HeroPartIcon>(_image.gameObject.transform);
                var heroDef = sharedLogic.Defs.heroes[prize.choice.heroParts.id];
                _heroPartIcon.SetIcon(heroDef.smallIcon, prize.choice.heroParts.count);
                // Centres the icon on the image's anchor.
                _heroPartIcon.transform.AsRT().anchoredPosition = Vector2.zero;
            }
            else if (prize.choice.resource != null)
            {
                _image.sprite = _spriteMap.GetSprite(prize.choice.resource.id);
                number = prize.choice.resource.count;
            }

            if (iconPath != null)
            {
                _resource = ResourceStorage.Instance.Get<Sprite>(iconPath);
                // The sprite is assigned when the asset arrives. The resource handle is disposed
                // in OnDestroy.
                _resource.GetAsset(sprite => { _image.sprite = sprite; });
            }

            _countText.gameObject.SetActive(number > 1);
            _countText.text = number.ToString();
        }

        private void OnDestroy()
        {
            if (_resource != null)
            {
                _resource.Dispose();
            }
        }
    }
}
