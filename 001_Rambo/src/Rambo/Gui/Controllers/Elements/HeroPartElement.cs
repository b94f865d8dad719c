/*
 * Fills a market entry for a hero whose parts are still being collected. It loads the icon
 * asynchronously, shows collected against required parts, and always uses the locked layout with a
 * desaturated image. InfoButtonClick opens InfoHeroDialog for the def, and OnClicked raises
 * Clicked. HeroPartIcon shows an icon with a count, or "?" when there is none. Both classes
 * dispose their sprite loader in OnDestroy.
 */
namespace Rambo.Gui.Controllers.Elements
{
    using System;
    using Elravan.Common.Resources;
    using Rambo.Tutorial;
    using Elravan.Gui;
    using lanvetor.rambo.defData;
    using UnityEngine;

    using UnityEngine.UI;

    using Rambo;
    using Rambo.Models;
    using Rambo.SharedLogic;
    using Rambo.Utils.GuiEffect;

    public class HeroPartElement : MarketElementBase
    {
        [SerializeField] private Image _heroImage;

        // Locked
        [SerializeField] private Text _hintText;
        [SerializeField] private Image _rarityImage;
        [SerializeField] private Text _levelText;

        // Locked top
        [SerializeField] private GameObject _lockedTopContainer;
        [SerializeField] private Text _lockedCollectText;

        // Unlocked top
        [SerializeField] private GameObject _unlockedTopContainer;
        [SerializeField] private Text _unlockedCollectText;

        // Unlocked details
        [SerializeField] private GameObject _detailsContainer;
        [SerializeField] private Text _detailsHealthText;
        [SerializeField] private Text _detailsDamageText;

        [SerializeField] private Image _heroStatusIcon;
        [SerializeField] private Transform _fuseStarsContainer;
        [SerializeField] private GameObject _fuseStarPrefab;

        [SerializeField] private SpritesMap _spritesMap;

        IResource<Sprite> _heroImageLoader;

        private string _defId;

        public event Action Clicked;

        public void Init(ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager, string defId)
        {
            // The base-class Init receives the GuiManager, which InfoButtonClick later uses
            // through _guiManager.
            Init(guiManager);

            _defId = defId;

            var def = logic.Defs.heroes[defId];

            _heroImageLoader = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(def.icon);
            _heroImageLoader.GetAsset(
                (Sprite sprite) =>
                {
                    _heroImage.sprite = sprite;
                }
            );
            // Number of parts of this hero the player holds, read from the player's own data.
            var count = logic.Data.self.heroParts[defId];

            _hintText.text = Elravan.Locale.Locale.TryGet("heropart_open_hint");

            var collectText = _lockedCollectText;

            // Every unlocked-state element is hidden and only the locked top is shown, whatever
            // the count is.
            _fuseStarsContainer.gameObject.SetActive(false);
            _lockedTopContainer.SetActive(true);
            _unlockedTopContainer.SetActive(false);
            _detailsContainer.SetActive(false);
            _heroStatusIcon.gameObject.SetActive(false);

            GuiEffect.Desaturate(_heroImage.gameObject);

            // Formats the collected count against def.partCount, for example 3 and 10 for three of
            // ten parts.
            collectText.text = Elravan.Locale.Locale.TryGet("heropart_collected", count, def.partCount);
        }

        public void InfoButtonClick()
        {
            _guiManager.Show<InfoHeroDialog>(DisplayMode.DelayPreviousDestroy, true).Init(_defId, null);
        }

        public void OnClicked()
        {
            if (Clicked != null)
            {
                Clicked();
            }
        }

        void OnDestroy()
        {
            if (_heroImageLoader != null)
            {
                _heroImageLoader.Dispose();
                _heroImageLoader = null;
            }
            // Drops all subscribers so none is called after destruction.
            Clicked = null;
        }

        /// <summary>
        /// Empty override; the status icon stays as Init left it, hidden.
        /// </summary>
        protected override void UpdateStatusIcon()
        {
        }
    }

    public class HeroPartIcon : MonoBehaviour
    {
        [SerializeField] private Image _heroImage;
        [SerializeField] private Text _count;

        IResource<Sprite> _loader;

        /// <summary>
        /// Starts an asynchronous load of the named sprite and sets the count label at once.
        /// </summary>
        public void SetIcon(string name, int? count)
        {
            _loader = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(name);
            _loader.GetAsset(
                (Sprite sprite) =>
                {
                    _heroImage.sprite = sprite;
                }
            );
            // A null count is shown as "?"; otherwise the number is shown.
            _count.text = count == null ? "?" : count.ToString();
        }

        void OnDestroy()
        {
            if (_loader != null)
            {
                _loader.Dispose();
                _loader = null;
            }
        }
    }
}
