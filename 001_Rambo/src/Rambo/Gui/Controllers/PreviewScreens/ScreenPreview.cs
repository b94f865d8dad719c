/*
 * Builds the shared pre-battle preview panel: the attack button, labels and price, the stake
 * rewards, the optional chest and hero-part rewards, and a row of the player's squads. A subclass
 * gathers its enemy data, calls Init, and supplies the click handler. It can also override the win
 * rating, the bonus-inclusive resource totals and the squad source. Init switches the main screen
 * into preview mode and Dispose switches it back. The static _id and _lastScreenPrivewType are
 * shared by every preview subclass, so the last screen shown can be found and rebuilt through
 * Reinit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace Rambo.Gui.Controllers.PreviewScreens
{
    /// <summary>
    /// Unity adds these four preview components to the same GameObject whenever a
    /// ScreenPreview-derived component is added.
    /// </summary>
    [RequireComponent(typeof(ScreenClanPreview))]
    [RequireComponent(typeof(ScreenCellPreview), typeof(ScreenRevengePreview), typeof(ScreenForeignPreview))]
    public abstract class ScreenPreview : GuiController {
        /// <summary>
        /// Picks the prefab in CreateRewardItemView: Reputation uses _reputationItemPrefab, and
        /// Default uses _rewardItemPrefab.
        /// </summary>
        protected enum RewarditemType
        {
            Reputation,
            Default
        }

        [SerializeField]
        protected LocalScreenBackButton _homeButton;
        [SerializeField]
        protected Button _attackButton;
        [SerializeField]
        private Text _attackButtonLabel;
        [SerializeField]
        private Text _attackPriceLabel;
        [SerializeField]
        private Text _unitsHeader;
        [SerializeField]
        protected RectTransform _unitsContainer;
        [SerializeField]
        private GameObject _unitItemPrefab;
        [SerializeField]
        private SpritesMap _spritesMap;

        [SerializeField]
        private GameObject _rewardsContainer;
        [SerializeField]
        private GameObject _rewardItemsContainer;
        [SerializeField]
        private GameObject _rewardItemPrefab;
        [SerializeField]
        private GameObject _reputationItemPrefab;

        [SerializeField]
        private GameObject _chanceContainer;
        [SerializeField]
        private GameObject _guaranteedContainer;
        [SerializeField]
        private GameObject _chestItemPrefab;
        [SerializeField]
        private GameObject _heroPartItemPrefab;
        [SerializeField]
        private GameObject _heroPartIconPrefab;

        /// <summary>
        /// Static, so a single value is shared by every preview subclass and outlives any one
        /// instance; subclasses store their target id here so Reinit can rebuild the screen.
        /// </summary>
        protected static string _id;

        /// <summary>
        /// Stays typeof(ScreenPreview) until a subclass's Init assigns its own type, so it names
        /// the most recently initialized preview kind.
        /// </summary>
        protected static Type _lastScreenPrivewType = typeof(ScreenPreview);

        protected abstract void OnAttackButtonClicked();

        protected ScreenPreview() {
            
        }

        public static Type LastScreenPrivewType()
        {
            return _lastScreenPrivewType;
        }

        /// <summary>
        /// Does nothing in the base class; subclasses override it to replay their last Init from
        /// static state.
        /// </summary>
        public virtual void Reinit()
        {
           
        }

        /// <summary>
        /// Order matters here: the button and main-screen header come first, then the labels and
        /// the reward, optional reward and unit sections, and finally the info panel buttons are
        /// hidden. A null reward hides the reward block and skips optional rewards.
        /// </summary>
        protected void Init(string enemyName, int? enemyLevel, int? enemyRating, BattleRewardAtStake reward = null) {
            // Assigning a fresh event replaces any listeners left on the button by an earlier
            // Init, so repeated calls never stack handlers.
            var buttonAction = new Button.ButtonClickedEvent();
            buttonAction.AddListener(OnAttackButtonClicked);
            _attackButton.onClick = buttonAction;

            _guiManager.TryGet<ScreenMain>(screen => screen.SetPreviewMode(true, enemyName, enemyLevel, enemyRating, _spritesMap.GetSprite("level_preview")));

            _unitsHeader.text = Elravan.Locale.Locale.TryGet("available_units") + ":";
            _attackButtonLabel.text = Elravan.Locale.Locale.TryGet("start_battle");

            _attackPriceLabel.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);

            SetupReward(reward);
            SetupOptionalReward(reward);
            SetupUnits();

            _guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.HideInfoPanelsButtons());
        }

        private void SetupReward(BattleRewardAtStake reward) {
            int winRating = GetWinRating();
            // The block is shown only when reward and its resources exist and there is at least
            // one resource or a positive win rating. For example, an empty resource dictionary
            // with winRating 15 still shows a single rating entry.
            var show = reward != null && reward.resources != null && (reward.resources.Count > 0 || winRating > 0);
            _rewardsContainer.gameObject.SetActive(show);
            if (!show) {
                return;
            }

            var rewardResources = PlayerResources.Create(reward.resources);
            var totalResources = GetTotalResources();
            
            // Per-resource bonus is the bonus-inclusive total minus the base reward; each item
            // shows the base value and this difference.
            var bonusResources = totalResources - rewardResources;

            var availableResources = _dataCenter.PlayerModel.GetAvailableResources();
            foreach (var resource in rewardResources.GetDataSorted()) {
                // Resources the player has not unlocked are left out of the list.
                if (!availableResources.Contains(resource.Key))
                    continue;

                CreateRewardItemView(resource.Key, resource.Value, bonusResources.GetResource(resource.Key));
            }

            if (winRating > 0)
            {
                // Rating is always shown without a bonus, using the sprite named "rating".
                CreateRewardItemView("rating", winRating, 0);
            }

            if (reward.reputation != null) {
                foreach (var reputation in reward.reputation) {
                    CreateRewardItemView(reputation.Key, reputation.Value, 0,
                        RewarditemType.Reputation);
                }
            }
        }

        /// <summary>
        /// The base class passes null to the shared query; subclasses can supply a context-specific
        /// rating.
        /// </summary>
        protected virtual int GetWinRating()
        {
            return _logic.Queries.GetWinRating(null);
        }

        /// <summary>
        /// The base class returns null; subclasses return the reward including bonuses, which
        /// SetupReward subtracts the base reward from.
        /// </summary>
        protected virtual PlayerResources GetTotalResources()
        {
            return null;
        }

        private void CreateRewardItemView(string icon, int value, int bonus, RewarditemType type = RewarditemType.Default) {
            GameObject rewardObject = type == RewarditemType.Default ? _rewardItemPrefab : _reputationItemPrefab;
            var rewardItem = rewardObject.InstantiateInParent<PreviewRewardItem>(_rewardItemsContainer.transform);

            rewardItem.Init(_spritesMap.GetSprite(icon), value, bonus);
        }

        private void SetupOptionalReward(BattleRewardAtStake reward) {
            if (reward == null || reward.rewardPack == null) {
                return;
            }

            var chanceRewards = new List<RewardPackGroupDef>();
            var guaranteedRewards = new List<RewardPackGroupDef>();
            var rewardPack = _logic.Defs.rewardPacks[reward.rewardPack];
            // A single group with a null reward marks the pack as chance-based: then only the
            // non-null groups go to the chance container. Otherwise every group goes to the
            // guaranteed container, so each call fills at most one of the two containers.
            bool hasChance = rewardPack.rewards.Any(v => v.reward == null);
            if (hasChance) {
                chanceRewards.AddRange(rewardPack.rewards.Where(v => v.reward != null));
            } else {
                guaranteedRewards.AddRange(rewardPack.rewards);
            }

            if (chanceRewards.Count > 0) {
                CreateOptionalRewards(chanceRewards, _chanceContainer.transform);
            }

            if (guaranteedRewards.Count > 0) {
                CreateOptionalRewards(guaranteedRewards, _guaranteedContainer.transform);
            }
        }

        /// <summary>
        /// Fills up to three icon slots: distinct chests first, then distinct hero parts in
        /// whatever slots are left. For example, 2 chest ids and 4 hero part ids give 2 chest icons
        /// and 1 hero part icon, while 3 or more chests return early with no hero parts.
        /// </summary>
        private void CreateOptionalRewards(List<RewardPackGroupDef> rewards, Transform container) {
            container.gameObject.SetActive(true);

            var rewardChests = rewards.Where(r => r.reward.chest != null).Select(r => r.reward.chest.id);
            var optionalChests = rewardChests.Distinct().Select(id => _logic.Defs.chests[id]).ToList();
            // Set maximum chest icons to number of three
            int visualChests = 3;
            int maxChestIcons = Math.Min(visualChests, optionalChests.Count);
            for (int i = 0; i < maxChestIcons; i++) {
                var chestImage = _chestItemPrefab.InstantiateInParent<Image>(container);
                chestImage.sprite = ResourceStorage.Instance.Get<Sprite>(optionalChests[i].icon).Asset;
                visualChests--;
            }

            if (visualChests <= 0)
                return;

            var rewardParts = rewards.Where(r => r.reward.heroPart != null).Select(r => r.reward.heroPart.defId);
            var optionalHeroParts = rewardParts.Distinct().Select(id => _logic.Defs.heroes[id]).ToList();

            maxChestIcons = Math.Min(visualChests, optionalHeroParts.Count);
            for (int i = 0; i < maxChestIcons; i++) {
                var heroPartGo = _heroPartItemPrefab.InstantiateInParent(container);
                // The hero part icon is nested under the prefab's child named "Container", not
                // placed directly in the container.
                var partContainer = heroPartGo.transform.FindChild("Container");
                var heroPart = _heroPartIconPrefab.InstantiateInParent<HeroPartIcon>(partContainer);

                heroPart.SetIcon(optionalHeroParts[i].smallIcon, null);
                visualChests--;
            }
        }

        /// <summary>
        /// Skipped entirely while the units container is inactive. Non-empty squads are laid out
        /// left to right with 3 units of spacing between them.
        /// </summary>
        protected virtual void SetupUnits() {

            if (!_unitsContainer.gameObject.activeSelf)
                return;

            var spacing = 3f;
            var posX = 0f;
            var posY = 0f;

            var squads = GetSquads();
            foreach (var squad in squads) {
                if (squad.IsEmpty())
                    continue;

                var item = _unitItemPrefab.InstantiateInParent<PreviewSquadElement>(_unitsContainer);
                item.transform.localPosition = new Vector3(posX, 0);
                var rectTransform = item.transform as RectTransform;
                // Width accumulates item width plus spacing, and height keeps the tallest item.
                // Two 100x80 items give posX 206 and posY 80, and those become the container size.
                posX += rectTransform.sizeDelta.x + spacing;
                posY = Mathf.Max(posY, rectTransform.sizeDelta.y);

                string unitIcon = null;
                // A squad whose defId is missing from the unit defs gets a null unit icon rather
                // than failing.
                if (squad.defId != null && _dataCenter.Defs.units.ContainsKey(squad.defId)) {
                    unitIcon = _dataCenter.Defs.units[squad.defId].smallIcon;
                }

                string heroIcon = null;
                var isDead = false;
                if (squad.heroId.HasValue) {
                    var heroModel = _dataCenter.HeroesModel.Heroes[squad.heroId.Value];
                    heroIcon = heroModel.Def.smallIcon;

                    if (heroModel != null)
                    {
                        isDead = heroModel.Dead;
                    }
                }

                // isDead stays false for squads without a hero.
                item.Init(heroIcon, unitIcon, squad.count, isDead);
            }

            _unitsContainer.sizeDelta = new Vector2(posX, posY);
        }

        protected virtual IEnumerable<SquadModel> GetSquads()
        {
            return _dataCenter.SquadsModel.Squads.Values;
        }

        /// <summary>
        /// Leaves preview mode on the main screen before the base teardown.
        /// </summary>
        public override void Dispose()
        {
            _guiManager.TryGet<ScreenMain>(screen => screen.SetPreviewMode(false, null, 0, null, null));
            base.Dispose();
        }

        /// <summary>
        /// Back on Android behaves like the home button, and the method returns true in every case.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            _homeButton.OnClick();
            return true;
        }
    }
}
