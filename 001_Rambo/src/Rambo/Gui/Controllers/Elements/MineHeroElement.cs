/*
 * Shows a hero slot in a mine: Init loads the hero's icon asynchronously and marks the slot
 * occupied, ClearHero restores the original sprite and empties it, and clicks report the current
 * HeroId, null when empty, to ButtonClick subscribers.
 */
using System;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class MineHeroElement : MonoBehaviour
    {
        [SerializeField] private Image _heroIcon;
        [SerializeField] private Image _heroPlacmentIcon;
        private Sprite _initialImage;

        public event Action<int?> ButtonClick;

        public int? HeroId { get; private set; }

        public void Init(string heroIconId, int heroId)
        {
            HeroId = heroId;

            // The sprite present before loading is kept so ClearHero can put it back.
            _initialImage = _heroIcon.sprite;

            var setIcon = ResourceStorage.Instance.Get<Sprite>(heroIconId);
            setIcon.GetAsset(sprite => { OnSpriteLoaded(sprite, _heroIcon); });

            _heroPlacmentIcon.gameObject.SetActive(true);
        }
        
        public void ClearHero()
        { 
            HeroId = null;

            _heroIcon.sprite = _initialImage;
            _heroIcon.SetNativeSize();

            _heroPlacmentIcon.gameObject.SetActive(false);
        }

        private void OnSpriteLoaded(Sprite sprite, Image image)
        {
            // A failed load keeps the previous sprite, but the scale is reset either way.
            if (sprite != null)
            {
                image.sprite = sprite;
                image.SetNativeSize();
            }

            image.transform.localScale = Vector3.one;
        }

        public void OnButtonClick()
        {
            if (ButtonClick != null)
                ButtonClick(HeroId);
        }

        private void OnDestroy()
        {
            // Dropping all subscribers on destroy keeps handlers from outliving this element.
            ButtonClick = null;
        }
    }
}
