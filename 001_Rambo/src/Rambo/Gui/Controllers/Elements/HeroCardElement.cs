/*
 * Drives a hero card in the UI. HeroCardElement switches between a filled card and an empty slot,
 * and hands stat, star and skill display to HeroCardInfoMediator. It raises button presses as
 * events for other code to handle. SetIncrease depends on Init having run, because it compares
 * against the Damage and Health the mediator stored during Init. The mediator listens to an owned
 * hero's death-time changes only while it is enabled, and swaps the skill panel for a death timer.
 * HeroCardFragment shows a hero icon with a count tinted by threshold, and releases its sprite
 * loader on destroy.
 */
namespace Rambo.Gui.Controllers.Elements
{
    using System;
    using Elravan.Common.Resources;
    using Elravan.Gui;
    using lanvetor.rambo.defData;
    using UnityEngine;

    using UnityEngine.UI;

    using Rambo;
    using Rambo.Models;
    using Rambo.SharedLogic;
    using Rambo.Tutorial;
    using Rambo.Utils;
    using Rambo.Utils.GuiEffect;

    /// <summary>
    /// Card shell whose visible state comes from Init. Init first calls Disable(null), so a reused
    /// card drops any earlier desaturation or disabled text.
    /// </summary>
    public class HeroCardElement : MonoBehaviour
    {
        [SerializeField] private GameObject _heroContent;
        [SerializeField] private GameObject _noHeroContent;
        [SerializeField] private Text _disabledText;
        [SerializeField] private Button _changeHeroButton;
        [SerializeField] private Button _infoButton;
        [SerializeField] private Text _hintText;
        [SerializeField] private Transform _hint;

        [SerializeField] private HeroCardInfoMediator _heroInfo;
        [SerializeField] private AnimatedHeroStars _stars;
        [SerializeField] private Text _healthIncreaseText;
        [SerializeField] private Text _damageIncreaseText;

        /// <summary>
        /// Two input shapes for Init. Owned refers to an existing hero by id in the heroes model.
        /// Unowned names a def and gives level and fusion either from a boost or from FuseCount.
        /// Init casts anything that is not Owned to Unowned.
        /// </summary>
        public abstract class Data
        {
            public class Owned : Data
            {
                public int HeroId;
                public int AnimatedStars;
            }

            public class Unowned : Data
            {
                public string DefId;
                public HeroBoostData boost;
                public int FuseCount;
            }
        }

        /// <summary>
        /// Stars from Owned.AnimatedStars that are held back for AnimateAddedStars; zero means
        /// nothing to animate.
        /// </summary>
        private int _animatedStarsCount;

        private int _health;
        private int _damage;

        private GuiManager _guiManager;

        public HeroModel Hero { get; set; }

        public event Action AddHeroClicked;
        public event Action ChangeHeroClicked;
        public event Action HeroInfoClicked;

        public void Init(DataCenter dataCenter, ISharedLogic logic, Data heroData, GuiManager guiManager, bool showChangeButton = true, bool showInfoButton = true)
        {
            _guiManager = guiManager;

            // Resets to the enabled look: no desaturation, the disabled text hidden, and the add
            // button interactable again.
            Disable(null);

            if (heroData != null)
            {
                _heroContent.SetActive(true);
                _noHeroContent.SetActive(false);

                if (heroData is Data.Owned)
                {
                    var dataOwned = (Data.Owned) heroData;
                    Hero = dataCenter.HeroesModel.Heroes[dataOwned.HeroId];
                    _heroInfo.InitOwnedHero(logic, dataCenter, dataOwned.HeroId);
                    _animatedStarsCount = dataOwned.AnimatedStars;
                    if (_animatedStarsCount > 0)
                    {
                        // Fills only the stars the hero had before the new ones. For example,
                        // fusionCounter 5 with AnimatedStars 2 fills 3 now, and AnimateAddedStars
                        // animates the other 2 later.
                        _stars.SetStarsFill(Hero.Data.fusionCounter - _animatedStarsCount);
                    }
                }
                else
                {
                    var dataUnowned = (Data.Unowned) heroData;
                    if (dataUnowned.boost != null)
                    {
                        // Boost level and fusionCounter are nullable, and a missing value becomes
                        // 0. Without a boost, level is 0 and FuseCount supplies the fusion count.
                        _heroInfo.InitUnownedHero(logic, dataUnowned.DefId, dataUnowned.boost.level ?? 0, dataUnowned.boost.fusionCounter ?? 0);
                    }
                    else
                    {
                        _heroInfo.InitUnownedHero(logic, dataUnowned.DefId, 0, dataUnowned.FuseCount);
                    }
                }
                // Passing zero gives non-positive differences against the mediator's stats, so
                // both increase labels are hidden. This must run after the mediator's Init,
                // because it reads the mediator's Damage and Health.
                SetIncrease(0, 0);
                ShowHint(null);
            }
            else
            {
                // Cleared so an empty slot does not keep a previous hero for SpeedUpClicked.
                Hero = null;
                _heroContent.SetActive(false);
                _noHeroContent.SetActive(true);
            }

            _infoButton.gameObject.SetActive(showInfoButton);
            _changeHeroButton.gameObject.SetActive(showChangeButton);
            
        }

        /// <summary>
        /// Takes prospective absolute stats and shows only the gain over the current ones. For
        /// example, mediator Health 1200 and health 1500 shows "+300". Damage 900 against a new
        /// damage of 800 gives -100, which hides that label.
        /// </summary>
        public void SetIncrease(int health, int damage)
        {
            SetIncreaseValue(_damageIncreaseText, damage - _heroInfo.Damage);
            SetIncreaseValue(_healthIncreaseText, health - _heroInfo.Health);
        }

        private void SetIncreaseValue(Text label, int value)
        {
            if (value <= 0)
            {
                label.gameObject.SetActive(false);
            }
            else
            {
                label.gameObject.SetActive(true);
                label.text = "+" + Formatter.SplitNumber(value);
            }
        }

        /// <summary>
        /// A null reason means enabled. Any non-null reason, even an empty string, desaturates the
        /// whole card, shows the reason and blocks the add button.
        /// </summary>
        public void Disable(string reason)
        {
            bool showReason = reason != null;

            if (showReason)
            {
                GuiEffect.Desaturate(gameObject);
                _disabledText.text = reason;
            }
            else
            {
                GuiEffect.Reset(gameObject);
            }
            _disabledText.gameObject.SetActive(showReason);
            // Passing true includes inactive children, so the button is found even while
            // _noHeroContent is hidden.
            _noHeroContent.GetComponentInChildren<Button>(true).interactable = !showReason;
        }

        public void ShowHint(string text)
        {
            if (text != null)
            {
                _hint.gameObject.SetActive(true);
                _hintText.text = text;
            }
            else
            {
                _hint.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each Dispatch method raises its event only when it has subscribers; with none it does
        /// nothing.
        /// </summary>
        public void DispatchHeroInfoClicked()
        {
            if (HeroInfoClicked != null)
            {
                HeroInfoClicked();
            }
        }

        public void DispatchChangeHeroClicked()
        {
            if (ChangeHeroClicked != null)
            {
                ChangeHeroClicked();
            }
        }

        public void DispatchAddHeroClicked()
        {
            if (AddHeroClicked != null)
            {
                AddHeroClicked();
            }
        }

        /// <summary>
        /// Passes the current Hero as is, which is null when the card was initialised as empty or
        /// unowned.
        /// </summary>
        public void SpeedUpClicked()
        {
            GuiManagerTools.ShowHeroSpeedupDialog(_guiManager, Hero);
        }

        /// <summary>
        /// Replays the stars held back by Init for an owned hero. The count is not reset, so
        /// calling this again animates the same stars again.
        /// </summary>
        public void AnimateAddedStars()
        {
            if (_animatedStarsCount > 0)
            {
                _stars.AnimateStarFill(_animatedStarsCount, _animatedStarsCount);
            }
        }
    }

    /// <summary>
    /// One colour threshold for HeroCardFragment; a count applies it when it is at least Min.
    /// </summary>
    [Serializable]
    public class HeroCardFragmentCountColor
    {
        public int Min;
        public Color Color;
    }

    public class HeroCardFragment : MonoBehaviour
    {
        [SerializeField] private Image _heroImage;
        [SerializeField] private SpritesMap _sprites;
        [SerializeField] private Text _countText;
        [SerializeField] private Text _typeText;
        [SerializeField] private HeroCardFragmentCountColor[] _colors;

        IResource<Sprite> _heroImageLoader;

        public void Init(HeroDef heroDef, int count)
        {
            // The loader is kept in a field so OnDestroy can dispose it. The sprite is assigned in
            // the callback once the asset is ready.
            _heroImageLoader = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(heroDef.icon);
            _heroImageLoader.GetAsset(
                (Sprite sprite) =>
                {
                    _heroImage.sprite = sprite;
                }
            );
            var countShowed = false;
            // Every entry is checked with no break, so the last matching entry in array order sets
            // the colour. For example, Mins {1, 5, 10} with count 7 ends on the colour for 5. If
            // nothing matches, the count text is hidden.
            foreach (var color in _colors)
            {
                if (count >= color.Min)
                {
                    countShowed = true;
                    _countText.color = color.Color;
                }
            }
            _countText.text = "x" + count;
            _typeText.text = Elravan.Locale.Locale.TryGet(heroDef.name);
            _countText.gameObject.SetActive(countShowed);
        }

        void OnDestroy()
        {
            if (_heroImageLoader != null)
            {
                _heroImageLoader.Dispose();
                _heroImageLoader = null;
            }
        }
    }

    /// <summary>
    /// Fills the card body (icon, level, stars, stats, skill) for either an owned hero or a
    /// def-only hero, and toggles between the skill description and the death timer.
    /// </summary>
    class HeroCardInfoMediator : MonoBehaviour
    {
        [SerializeField] private Image _heroImage;
        [SerializeField] private Text _levelText;
        [SerializeField] private AnimatedHeroStars _stars;
        [SerializeField] private Image _skillDescImage;
        [SerializeField] private Text _skillDescText;
        [SerializeField] private Text _healthText;
        [SerializeField] private Text _damageText;
        [SerializeField] private HeroCardDeathTimer _deathTimer;
        [SerializeField] private SpritesMap _sprites;
        [SerializeField] private SpecialButton[] _bottomButton;

        private ISharedLogic _logic;
        private string _defId;
        /// <summary>
        /// Null for unowned heroes. Adding and removing listeners does nothing while this is null.
        /// </summary>
        private HeroModel _hero;

        public int Damage { get; private set; }
        public int Health { get; private set; }

        public void InitUnownedHero(ISharedLogic logic, string defId, int level = 0, int fusionCount = 0)
        {
            // Unsubscribes from the previous hero before _hero is replaced; otherwise the old
            // hero's event would keep calling this mediator.
            RemoveOwnedHeroListeners();

            _logic = logic;
            _defId = defId;
            _hero = null;

            InitCommon(level, fusionCount);
        }

        public void InitOwnedHero(ISharedLogic logic, DataCenter dataCenter, int heroId)
        {
            RemoveOwnedHeroListeners();

            _logic = logic;
            _hero = dataCenter.HeroesModel.Heroes[heroId];
            _defId = _hero.Data.defId;
            
            InitCommon(_hero.Data.level, _hero.Data.fusionCounter);

            if (_deathTimer != null)
            {
                _deathTimer.Init(_logic.TimeProvider, _hero);
            }

            // Subscribes here only when already active; an inactive mediator subscribes in
            // OnEnable instead, which keeps it to one subscription.
            if (isActiveAndEnabled)
            {
                AddOwnedHeroListeners();
            }
        }

        void OnEnable()
        {
            AddOwnedHeroListeners();
        }
        #region OnDisable
        void OnDisable()
        {
            RemoveOwnedHeroListeners();
        }
        #endregion

        private void AddOwnedHeroListeners()
        {
            if (_hero != null)
            {
                _hero.Data.deathEndTimeChanged += OnHeroDeathEndTimeChanged;

                // Syncs the timer with the current death time right away, not just on later
                // changes.
                OnHeroDeathEndTimeChanged(_hero.Data.deathEndTime);
                
            }
        }

        private void RemoveOwnedHeroListeners()
        {
            if (_hero != null)
            {
                _hero.Data.deathEndTimeChanged -= OnHeroDeathEndTimeChanged;
            }
        }

        public void Clear()
        {
            _stars.Clear();
        }

        /// <summary>
        /// A death time with a value shows the timer; null shows the skill image. Without a death
        /// timer this does nothing.
        /// </summary>
        private void OnHeroDeathEndTimeChanged(double? deathTime)
        {
            if (_deathTimer == null)
            {
                return;
            }

            ShowDeathTimer(deathTime.HasValue);
        }

        /// <summary>
        /// Toggles the death timer, but only for an owned hero that is dead. In every other case it
        /// forces the skill description back.
        /// </summary>
        public void BottomAreaClick()
        {
            if (_deathTimer == null)
            {
                return;
            }

            var showDeathTimer = !_deathTimer.gameObject.activeSelf;
            if (_hero == null || _hero.Dead == false)
            {
                showDeathTimer = false;
            }

            ShowDeathTimer(showDeathTimer);
        }

        private void ShowDeathTimer(bool show)
        {
            // Unity's overloaded == reports destroyed objects as null, so this catches calls made
            // after destruction. It logs an error with the stack trace and makes no change.
            if (this == null || _deathTimer == null || _deathTimer.gameObject == null || _skillDescImage == null || _skillDescImage.gameObject == null)
            {
                Debug.LogError("ShowDeathTimer called on destroyed object, wtf?\n" + Environment.StackTrace);
                return;
            }

            _deathTimer.gameObject.SetActive(show);
            _skillDescImage.gameObject.SetActive(!show);
        }

        private void InitCommon(int level, int fusionCount)
        {
            var def = _logic.Defs.heroes[_defId];
            // Reads .Asset directly rather than through a callback like the other loaders, and
            // keeps no handle to dispose.
            _heroImage.sprite = Elravan.Resources.ResourceStorage.Instance.Get<Sprite>(def.icon).Asset;

            var stats = _logic.Queries.CalculateHeroStats(_defId, level, fusionCount);
            // The assignments inside the calls store Health and Damage for
            // HeroCardElement.SetIncrease. Damage holds the DPS worked out from the def and the
            // raw damage, not the raw value.
            _healthText.text = Formatter.SplitNumber(Health = stats.health);
            _damageText.text = Formatter.SplitNumber(Damage = DefTools.CalculateDPS(def, stats.damage));
            // Level is stored zero-based and shown one-based, so level 0 is shown as "1".
            _levelText.text = (level + 1).ToString();
            _stars.Init(fusionCount);

            var skillDef = _logic.Defs.heroSkills[def.skillId];
            // The localized skill description gets the skill power computed for this fusion count.
            _skillDescText.text = Elravan.Locale.Locale.TryGet(skillDef.desc, DefTools.CalculateSkillPowerForView(_logic, def.skillId, fusionCount, 0));
            _skillDescImage.sprite = _sprites.GetSprite(skillDef.type);

            // Bottom buttons are enabled only for an owned hero that is dead; for unowned heroes
            // they stay disabled.
            var isHeroDead = _hero != null && _hero.Dead;
            foreach (var button in _bottomButton)
            {
                button.enabled = isHeroDead;
            }
        }
    }
}
