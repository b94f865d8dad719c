/*
 * Drives the achievements dialog. Init subscribes to social login and logout events and to
 * reward-ready count changes, sets how the social button looks, fills each tab's ready-reward
 * count and turns on the first tab that has rewards ready. TabChange, given a tab, rebuilds the
 * achievement item list for that tab's kind. Dispose removes the subscriptions that Init made.
 * SocialClick either logs in or opens the platform's achievements screen.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils.GuiEffect;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class AchievementsDialog : GuiController
    {
        /// <summary>
        /// On this platform the button uses the "ggs" sprites; any other platform uses "gc".
        /// </summary>
        const SocialPlatform AchievementsPlatform = (SocialPlatform) 3;

        [SerializeField] AchievementTab[] _tabs;
        [SerializeField] Button _socialButton;
        [SerializeField] GameObject _itemPrefab;
        [SerializeField] Transform _itemContainer;
        [SerializeField] Text _title;
        [SerializeField] ScrollRect _scrollRect;
        [SerializeField] SpritesMap _spritesMap;

        /// <summary>
        /// Item views for the current tab; they are destroyed and cleared on every tab change.
        /// </summary>
        readonly List<AchievementItem> _items = new List<AchievementItem>();
        /// <summary>
        /// Read once in Init; login events for other platforms are ignored.
        /// </summary>
        SocialPlatform _curPlatform;

        public void Init()
        {
            // Removing before adding stops a repeated Init from subscribing these handlers twice.
            SocialManager.Instance.LoggedIn -= OnLoginStateChanged;
            SocialManager.Instance.LoggedIn += OnLoginStateChanged;
            SocialManager.Instance.LoggedOut -= OnLoginStateChanged;
            SocialManager.Instance.LoggedOut += OnLoginStateChanged;

            _curPlatform = SocialManager.CurSocialPlatform();
            InitSocialButton();

            // Starting past the end marks "none found". For example, counts [0,2,1] select 1,
            // while all zeros leave 3, which falls back to 0.
            var selectIndex = _tabs.Length;
            for (var i = 0; i < _tabs.Length; i++)
            {
                var item = _tabs[i];
                int count;
                // A kind that is missing from the dictionary counts as zero.
                if (!_dataCenter.Achievements.RewardReadyCountByKind.TryGetValue(item.Kind, out count))
                    count = 0;
                item.SetCount(count);
                if (count > 0 && i < selectIndex)
                    selectIndex = i;
            }
            if (selectIndex == _tabs.Length)
                selectIndex = 0;
            // _tabs must be non-empty, since index 0 is used when no tab has rewards.
            _tabs[selectIndex].GetComponent<Toggle>().isOn = true;

            _dataCenter.Achievements.RewardReadyCountChanged += OnRewardReadyChanged;
        }

        public override void Dispose()
        {
            base.Dispose();

            _dataCenter.Achievements.RewardReadyCountChanged -= OnRewardReadyChanged;
            SocialManager.Instance.LoggedIn -= OnLoginStateChanged;
            SocialManager.Instance.LoggedOut -= OnLoginStateChanged;
        }

        void OnLoginStateChanged(SocialPlatform platform)
        {
            if (platform != _curPlatform)
                return;

            InitSocialButton();
        }

        void InitSocialButton()
        {
            var isUserAuthed = SocialManager.Instance.IsLoggedIn(_curPlatform);
            var spriteName = "gc";
            // Only on AchievementsPlatform does the sprite depend on login state.
            if (_curPlatform == AchievementsPlatform)
                spriteName = isUserAuthed ? "ggs_achievements" : "ggs";
            _socialButton.image.sprite = _spritesMap.GetSprite(spriteName);
            // The button is grayed while the user is not logged in and reset once they are.
            if (isUserAuthed)
                GuiEffect.Reset(_socialButton.gameObject);
            else
                GuiEffect.GrayEffect(_socialButton.gameObject);
        }

        void OnRewardReadyChanged(string kind, int count)
        {
            // Only the first tab whose Kind matches is updated.
            foreach (var item in _tabs)
            {
                if (item.Kind != kind) continue;
                item.SetCount(count);
                break;
            }
        }

        public void TabChange(AchievementTab currentTab)
        {
            var currentTabToggle = ((AchievementTab) currentTab).GetComponent<Toggle>();
            // This also runs when a toggle turns off; then only the tab's selected look changes.
            var isOn = currentTabToggle.isOn;
            currentTab.SetSelected(isOn);
            if (!isOn)
                return;

            _title.text = Locale.TryGet("achievements_dialog_title_" + currentTab.Kind).ToUpperInvariant();
            _scrollRect.verticalNormalizedPosition = 1;

            // The other tabs are re-enabled and sent to the front of the sibling order, and the
            // chosen tab goes last so it draws on top. Disabling its toggle stops it from being
            // switched off by a click.
            foreach (var item in _tabs)
            {
                if (item == currentTab)
                    continue;
                item.GetComponent<Toggle>().interactable = true;
                item.transform.SetAsFirstSibling();
            }
            currentTab.transform.SetAsLastSibling();
            currentTabToggle.interactable = false;

            foreach (var item in _items)
            {
                // Detaching first removes the item from the container at once, because Destroy
                // only takes effect at the end of the frame.
                item.transform.SetParent(null);
                Destroy(item.gameObject);
            }
            _items.Clear();

            // The display order is reward-ready items first, then incomplete ones, then completed
            // ones. RewardReady takes precedence over Complete.
            var prepairedItems = new List<AchievementModel>();
            var notCompletedItems = new List<AchievementModel>();
            var completedItems = new List<AchievementModel>();
            foreach (var item in _dataCenter.Achievements.AchievementsByKind[currentTab.Kind])
            {
                if (item.RewardReady)
                    prepairedItems.Add(item);
                else if (item.Complete)
                    completedItems.Add(item);
                else
                    notCompletedItems.Add(item);
            }
            // Comparing b to a sorts by newest RewardTime first.
            prepairedItems.Sort((a, b) => b.RewardTime.CompareTo(a.RewardTime));

            foreach (var item in prepairedItems.Concat(notCompletedItems).Concat(completedItems))
            {
                var element = _itemPrefab.InstantiateInParent<AchievementItem>(_itemContainer);
                element.Init(item);
                _items.Add(element);
            }

            AudioSystem.Instance.PlaySound(AudioLibrary.Sound_switch_tab);
        }

        public void SocialClick()
        {
            // If not logged in, this starts a login; otherwise it opens the platform's
            // achievements UI.
            if (!SocialManager.Instance.IsLoggedIn(_curPlatform))
                SocialManager.Instance.Login(_curPlatform, true);
            else
                SocialManager.Instance.ShowAchievementsUi(_curPlatform);
        }
    }
}
