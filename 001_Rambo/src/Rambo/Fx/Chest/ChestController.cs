using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Fx.Chest
{
    /// <summary>
    /// The opened chest under the effect camera: after the drum's duration it reveals what came out
    /// (one reward with its icon and labels, or a row of reward cards). A tap while it plays skips
    /// to the end, unless the tutorial has turned skipping off; the tutorial then also keeps the
    /// modal from closing on a tap, and closes the chest itself.
    /// </summary>
    public class ChestController : MonoBehaviour, IUiEffectController
    {
        public static bool DisableSkipAnimation;

        [SerializeField] private GameObject _singleReward;

        [SerializeField] private Image _rewardIcon;

        [SerializeField] private Text _rewardCount;

        [SerializeField] private Transform _rewardsContainer;

        [SerializeField] private GameObject _rewardElementPrefab;

        private ISharedLogic _logic;
        private DataCenter _dataCenter;
        private float _duration;
        private Action<string> _showText;
        private Action<string> _showHeroName;
        private Action<bool> _showShareButtons;

        private IEnumerator _reveal;
        private Action _onRevealed;

        public void Init(ISharedLogic logic, DataCenter dataCenter, float duration, Action<string> showText,
            Action<string> showHeroName, Action<bool> showShareButtons, Action<bool> setModalClickClose)
        {
            _logic = logic;
            _dataCenter = dataCenter;
            _duration = duration;
            _showText = showText;
            _showHeroName = showHeroName;
            _showShareButtons = showShareButtons;
            _singleReward.SetActive(false);
            setModalClickClose(!DisableSkipAnimation);
        }

        public void ShowNewHero(int heroId)
        {
            var def = _logic.Defs.heroes[_logic.Data.self.heroes[heroId].defId];
            Reveal(delegate
            {
                ShowSingle(def.icon, 0);
                _showHeroName(Locale.TryGet(def.name));
                _showShareButtons(true);
            });
        }

        public void ShowHeroBoostConsumable(string consumableId)
        {
            var def = _logic.Defs.heroBoostConsumables[consumableId];
            Reveal(delegate
            {
                ShowSingle(def.icon, 1);
                _showText(Locale.TryGet(def.name));
            });
        }

        /// <summary>
        /// Parts of the hero defId; when they completed the hero, it is shown as a new hero that
        /// can be shared.
        /// </summary>
        public void ShowHeroParts(string defId, int amount, bool addedHero)
        {
            var def = _logic.Defs.heroes[defId];
            Reveal(delegate
            {
                ShowSingle(def.icon, amount);
                _showText(Locale.TryGet("hero_part"));
                _showHeroName(Locale.TryGet(def.name));
                _showShareButtons(addedHero);
            });
        }

        public void ShowMultipleRewards(OpenChestResult[] results)
        {
            Reveal(delegate
            {
                foreach (var result in results)
                {
                    var element = _rewardElementPrefab.InstantiateInParent<BoostHeroDialogSacrificeElement>(_rewardsContainer, false);
                    element.InitDrumElement(result, _logic, _dataCenter);
                }
            });
        }

        /// <summary>
        /// True while the reveal is still playing: the tap skips it (or, with skipping turned off,
        /// is only swallowed). False once everything is shown.
        /// </summary>
        public bool SkipAnimation()
        {
            if (_reveal == null)
            {
                return false;
            }

            if (!DisableSkipAnimation)
            {
                StopCoroutine(_reveal);
                Finish();
            }
            return true;
        }

        private void Reveal(Action onRevealed)
        {
            _onRevealed = onRevealed;
            _reveal = RevealAfterDuration();
            StartCoroutine(_reveal);
        }

        private IEnumerator RevealAfterDuration()
        {
            if (_duration > 0)
            {
                yield return new WaitForSeconds(_duration);
            }
            Finish();
        }

        private void Finish()
        {
            _reveal = null;
            _onRevealed();
        }

        /// <summary>
        /// A count of 0 hides the count label.
        /// </summary>
        private void ShowSingle(string icon, int count)
        {
            _singleReward.SetActive(true);
            var resource = ResourceStorage.Instance.Get<Sprite>(icon);
            if (resource != null)
            {
                resource.GetAsset(sprite => _rewardIcon.sprite = sprite);
            }
            _rewardCount.gameObject.SetActive(count > 0);
            _rewardCount.text = "×" + count;
        }
    }
}
