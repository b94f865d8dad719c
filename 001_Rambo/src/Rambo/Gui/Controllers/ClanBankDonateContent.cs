/*
 * Drives a clan donation panel that shows clan and player resource bars, one donate control per
 * donateable resource, donation experience with the next level's reward, and the donate and
 * limit-reset buttons. Init must run first: it subscribes to two player data events, builds the
 * three per-resource element maps keyed by resource type, builds the experience threshold table,
 * draws once, and asks the shared logic to try a limit reset. UpdateView redraws everything from
 * current data, while changes on a donate control feed back into the player bar, the projected
 * experience and the button state. A donation passes through OnDonate, ConfirmDonate and DoDonate,
 * and DoDonate redraws with animation once the clan manager finishes. Chest results from the
 * player data are queued and shown one at a time, each Complete from the open chest manager moving
 * the queue on.
 */
namespace Rambo.Gui.Controllers {
    using Rambo.Fx.Chest;
    using Rambo.Gui.Controllers.Elements;
    using Rambo.Gui.Controllers.Elements.Tooltips;
    using Rambo.Models;
    using Rambo.SharedLogic;
    using Rambo.Tools;
    using Rambo.Utils;
    using Rambo.Utils.GuiEffect;
    using JsonFx.Json;
    using lanvetor.rambo.gameData;
    using Elravan.Common.Resources;
    using Elravan.Gui;
    using Elravan.Locale;
    using Elravan.Resources;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using Debug = UnityEngine.Debug;

    /// <summary>
    /// Serialized fields are assigned in the scene, and nothing here draws until Init has supplied
    /// the logic, data and GUI manager.
    /// </summary>
    public class ClanBankDonateContent : MonoBehaviour, IDisposable {
        /// <summary>
        /// Supplied by Init and invoked before either button callback of the storage-limit dialog
        /// runs, so the owner can close the panel.
        /// </summary>
        private event Action _close;

        /// <summary>
        /// Number of extra levels that InitializeExpProgress extrapolates past the defined donate
        /// levels.
        /// </summary>
        private const int _generatedLevelsCount = 70;

        [SerializeField]
        private ResourceProgressElement _resourceProgressPrefab;

        [SerializeField]
        private RectTransform _clanResourcesContainer;

        [SerializeField]
        private RectTransform _playerResourcesContainer;

        [SerializeField]
        private ResourceDonateElement _resourceDonatePrefab;

        [SerializeField]
        private RectTransform _donateResourcesContainer;

        [SerializeField]
        private Vector2 _tooltipOffset;

        [SerializeField]
        private Text _levelText;

        [SerializeField]
        private BoostHeroDialogProgressBar _expProgressBar;

        [SerializeField]
        private Image _rewardImage;

        [SerializeField]
        private Text _rewardCountText;

        [SerializeField]
        private Button _donateButton;

        [SerializeField]
        private Text _donateButtonText;

        [SerializeField]
        private Button _resetLimitButton;

        [SerializeField]
        private Text _resetLimitButtonText;

        [SerializeField]
        private ResourceTooltip _resourceTooltip;

        [SerializeField]
        private ClanBankResetTimer _resetTimer;

        [SerializeField]
        private SpritesMap _spritesMap;

        /// <summary>
        /// These three maps are keyed by resource type and get one entry per donateable resource in
        /// InitializeResourceProgresses; later code indexes them directly, so a type added after
        /// Init would throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, ResourceProgressElement> _clanResources = new Dictionary<string, ResourceProgressElement>();

        private readonly Dictionary<string, ResourceProgressElement> _playerResources = new Dictionary<string, ResourceProgressElement>();

        private readonly Dictionary<string, ResourceDonateElement> _donateResources = new Dictionary<string, ResourceDonateElement>();

        private ISharedLogic _logic;

        private DataCenter _dataCenter;

        private GuiManager _guiManager;

        private OpenChestManager _openChestManager;

        /// <summary>
        /// UpdateView sets this to its argument for the length of a redraw and then back to true,
        /// so any donate value change handled during a redraw uses that redraw's animation setting.
        /// </summary>
        private bool _updateAnimated = true;

        /// <summary>
        /// Handle for the loaded reward icon; UpdateReward disposes the old one before loading the
        /// next, and Dispose releases the last.
        /// </summary>
        private IResource<Sprite> _resource;

        /// <summary>
        /// Repeating timer that rewrites the donate button text with the cooldown; it is stopped
        /// before each restart so only one runs.
        /// </summary>
        private IEnumerator _donateTextUpdateTimer;

        /// <summary>
        /// Set while SetupButtonTimerText runs its reset and redraw, because that redraw can reach
        /// SetupButtonTimerText again through UpdateButtonText and would otherwise recurse.
        /// </summary>
        private bool _resettingDonateLimit;

        /// <summary>
        /// Pending chest-result displays; the head entry is the one on screen and stays in the list
        /// until the manager reports Complete.
        /// </summary>
        private List<Action> _openChestActions = new List<Action>();

        /// <summary>
        /// Each handler is removed before it is added, so a repeated Init leaves one subscription
        /// of each. The element maps must be filled before UpdateView, which indexes them; the
        /// final reset request comes after the first draw, and a resulting
        /// clanDonateLimitResetsChanged event redraws through OnClanDonateLimitReset.
        /// </summary>
        public void Init(ISharedLogic sharedLogic, DataCenter dataCenter, GuiManager guiManager, Action close) {
            this._logic = sharedLogic;
            this._dataCenter = dataCenter;
            this._guiManager = guiManager;
            this._close = close;

            this._logic.Data.self.openChestResultsChanged -= this.OnOpenChestResultsChanged;
            this._logic.Data.self.openChestResultsChanged += this.OnOpenChestResultsChanged;

            this._logic.Data.self.clanDonateLimitResetsChanged -= this.OnClanDonateLimitReset;
            this._logic.Data.self.clanDonateLimitResetsChanged += this.OnClanDonateLimitReset;

            this._resetTimer.Init(this._logic, this._dataCenter.ClanManager);

            // A fresh manager is made on every Init; its Complete event advances the chest queue.
            this._openChestManager = new OpenChestManager(this._logic, this._guiManager, this._dataCenter);
            this._openChestManager.Complete += this.OpenChestManagerOnComplete;

            this.InitializeResourceProgresses();
            this.InitializeExpProgress();

            this.UpdateView(false);

            this._logic.Commands.TryResetClanDonateResourcesLimit();
        }

        private void InitializeResourceProgresses() {
            // The predicates pick children with no Text component in the two bar containers, and
            // every child but the donate prefab in the donate container.
            this._clanResourcesContainer.RemoveAllChildren(go => go.GetComponent<Text>() == null);
            this._playerResourcesContainer.RemoveAllChildren(go => go.GetComponent<Text>() == null);
            this._donateResourcesContainer.RemoveAllChildren(go => go != this._resourceDonatePrefab.gameObject);

            // For each donateable type, one sprite is shared by a clan bar, a player bar and a
            // donate control, and each is stored under the type.
            foreach (var resourceType in this._dataCenter.ClanManager.Resources.DonateableResources.ToList()) {
                var sprite = this._spritesMap.GetSprite(resourceType);

                var clanElement = this._resourceProgressPrefab.gameObject.InstantiateInParent<ResourceProgressElement>(this._clanResourcesContainer, false);
                clanElement.Init(sprite);
                this._clanResources[resourceType] = clanElement;

                var playerElement = this._resourceProgressPrefab.gameObject.InstantiateInParent<ResourceProgressElement>(this._playerResourcesContainer, false);
                playerElement.Init(sprite);
                this._playerResources[resourceType] = playerElement;

                var donateElement = this._resourceDonatePrefab.gameObject.InstantiateInParent<ResourceDonateElement>(this._donateResourcesContainer, false);
                donateElement.Init(resourceType, sprite);
                donateElement.OnValueChanged += this.OnDonateResourceValueChanged;
                this._donateResources[resourceType] = donateElement;
            }
        }

        /// <summary>
        /// A null reset count counts as zero, and the index is clamped to the last entry, so later
        /// resets repeat the final price: with costs [10, 20, 50] and 5 resets, index 2 gives 50.
        /// </summary>
        private int GetResetCost() {
            var count = this._logic.Data.self.clanDonateLimitResets ?? 0;
            var costArray = this._logic.Defs.clan.clanDonateLimitResetCost;
            var costIndex = count < costArray.Length ? count : costArray.Length - 1;
            return costArray[costIndex];
        }

        /// <summary>
        /// Shows the price in the "real" resource along with the player's current amount; the reset
        /// command is sent only from the OK callback, and InitCostCheck gets the same price as a
        /// resource model.
        /// </summary>
        public void ResetDonateLimits() {
            var cost = this.GetResetCost();
            var data = new Dictionary<string, int>() { { "real", cost } };
            var model = PlayerResources.Create(data);

            var yesNoWindow = this._guiManager.Show<SimpleDialog>(DisplayMode.PopUp);
            yesNoWindow.InitOkDialogWithArgs("clan_donate_window_reset_title",
                                             Locale.TryGet("clan_donate_window_reset_desc", cost.ToString(), this._logic.Data.self.player.resources["real"]),
                                             cost.ToString());
            yesNoWindow.InitCostCheck(model);

            yesNoWindow.OnOkCallback += () => {
                this._logic.Commands.ResetClanDonateResourcesLimitForReal();
            };
        }

        /// <summary>
        /// Copies each defined level's experience threshold, then adds 70 more, each one step above
        /// the last by the gap between the final two defined levels. With final thresholds 900 and
        /// 1000 the generated ones run 1100, 1200 and so on up to 8000. At least two level
        /// definitions are required for index Length - 2.
        /// </summary>
        private void InitializeExpProgress() {
            var levelDefs = this._logic.Defs.clanDonateLevels;
            var levelExpLimits = new int[levelDefs.Length + _generatedLevelsCount];
            for (var i = 0; i < levelExpLimits.Length; i++) {
                if (i < levelDefs.Length) {
                    levelExpLimits[i] = levelDefs[i].exp;
                } else {
                    var deltaExp = levelDefs[levelDefs.Length - 1].exp - levelDefs[levelDefs.Length - 2].exp;
                    levelExpLimits[i] = levelExpLimits[i - 1] + deltaExp;
                }
            }

            this._expProgressBar.Init(levelExpLimits);
        }

        /// <summary>
        /// A change in the reset count redraws without animation.
        /// </summary>
        private void OnClanDonateLimitReset(int? resetCounter) {
            this.UpdateView(false);
        }

        /// <summary>
        /// A dictionary's FirstOrDefault returns a default pair whose Key is null when no element
        /// matches, which is what the null tests rely on. Clan bars are checked before player bars,
        /// and the object is cast to GameObject because that is what it was compared with.
        /// </summary>
        public void OnResourceClicked(UnityEngine.Object element) {
            var clanRes = this._clanResources.FirstOrDefault(r => r.Value.gameObject == element).Key;
            if (clanRes != null) {
                this.OnClanResourceClicked(clanRes, (GameObject)element);
                return;
            }

            var playerRes = this._playerResources.FirstOrDefault(r => r.Value.gameObject == element).Key;
            if (playerRes != null) {
                this.OnPlayerResourceClicked(playerRes, (GameObject)element);
                return;
            }

            Debug.LogError("Unregistred progress element! " + element);
        }

        /// <summary>
        /// Missing clan entries leave value and limit at 0 through TryGetValue; -1 fills the three
        /// tooltip slots that the player tooltip uses for rate, tribute rate and protected amount.
        /// </summary>
        public void OnClanResourceClicked(string resType, GameObject element) {
            var value = 0;
            this._logic.Clan.resources.TryGetValue(resType, out value);

            var limit = 0;
            this._logic.Clan.resourceLimits.TryGetValue(resType, out limit);

            this._resourceTooltip.Init(resType,
                                       -1,
                                       -1,
                                       value,
                                       limit,
                                       -1);

            // Converts the element's world position into the tooltip parent's local space, then
            // adds the serialized offset.
            this._resourceTooltip.transform.localPosition = this._resourceTooltip.transform.parent.worldToLocalMatrix.MultiplyPoint(element.transform.position) + (Vector3)this._tooltipOffset;
        }

        public void OnPlayerResourceClicked(string resType, GameObject element) {
            var model = this._dataCenter.PlayerModel;
            var rate = this._dataCenter.GlobalMapModel.GetResTributeRate(resType);
            var capacity = model.GetCapacity(resType);
            var value = model.GetResource(resType);

            // Only the first safe box counts. Its level's capacity for the type is protected in
            // full, and when the player holds more, the protection percentage of the excess is
            // added: value 1500, capacity 1000 and protection 20 give 1000 + 500 * 20 / 100 =
            // 1100. When value is at or below the capacity, the capacity itself is passed.
            var protectedCapacity = 0;
            var safeBoxes = this._dataCenter.MapModel.GetMapItems<SafeBoxModel>();
            if (safeBoxes != null && safeBoxes.Count > 0) {
                var levelDef = safeBoxes[0].LevelDef;
                protectedCapacity = levelDef.capacity.ContainsKey(resType) ? levelDef.capacity[resType] : 0;
                if (value > protectedCapacity) {
                    protectedCapacity += (int)((value - protectedCapacity) * levelDef.protection / 100f);
                }
            }

            this._resourceTooltip.Init(resType,
                                       this.GetResourceRate(resType),
                                       rate,
                                       value,
                                       capacity,
                                       protectedCapacity);

            this._resourceTooltip.transform.localPosition = this._resourceTooltip.transform.parent.worldToLocalMatrix.MultiplyPoint(element.transform.position) + (Vector3)this._tooltipOffset;
        }

        /// <summary>
        /// Multiplies the base rate by 1 plus the summed skill power of heroes placed on the
        /// primary map. A hero counts only when its mapId matches primaryMap and it has a
        /// mapItemId, and an effect with a null resourceId applies to every type. Base 100 with
        /// boosts 0.1 and 0.25 gives (int)(100 * 1.35) = 135, truncated toward zero.
        /// </summary>
        private int GetResourceRate(string type) {
            var resRate = this._logic.Queries.GetResourceRate(type);
            var boosts = new Dictionary<string, double>();
            foreach (var hero in this._logic.Data.self.heroes.Values) {
                if (hero.mapId != this._logic.Data.self.primaryMap) {
                    continue;
                }

                if (!hero.mapItemId.HasValue) {
                    continue;
                }

                var skillId = this._logic.Defs.heroes[hero.defId].skillId;
                var heroSkillEffectDefs = this._logic.Defs.heroSkills[skillId].effects;
                for (var i = 0; i < heroSkillEffectDefs.Length; i++) {
                    var effect = heroSkillEffectDefs[i];
                    var type_ = effect.resGenIncrease;
                    if (type_ == null) {
                        continue;
                    }

                    if (type_.resourceId != null && type_.resourceId != type) {
                        continue;
                    }

                    var fusionConter = hero.fusionCounter;
                    var inc = this._logic.Queries.CalculateSkillPower(skillId, fusionConter, i);
                    if (!boosts.ContainsKey(type)) {
                        boosts[type] = inc;
                    } else {
                        boosts[type] += inc;
                    }
                }
            }
            return (int)(resRate * (!boosts.ContainsKey(type) ? 1d : 1d + boosts[type]));
        }

        /// <summary>
        /// Recomputes every resource row from the clan manager, the player model and the current
        /// donate level definition, then updates experience, reward and buttons.
        /// </summary>
        private void UpdateView(bool animated) {
            this._updateAnimated = animated;

            var donateLevelDef = this._logic.Queries.GetClanDonateLevelDef();

            var allDonateElemetsAreDisabled = true;
            foreach (var resType in this._dataCenter.ClanManager.Resources.DonateableResources.ToList()) {
                var clanValue = this._dataCenter.ClanManager.GetResource(resType);
                var clanCapacity = this._dataCenter.ClanManager.GetResourceCapacity(resType);
                var playerValue = this._dataCenter.PlayerModel.GetResource(resType);
                var playerCapacity = this._dataCenter.PlayerModel.GetCapacity(resType);

                // A clan with no capacity for a type hides that clan bar, and later the donate
                // control too.
                var visible = clanCapacity > 0;
                this._clanResources[resType].gameObject.SetActive(visible);
                this._clanResources[resType].SetCapacity(clanCapacity);
                this._clanResources[resType].SetValue(clanValue, this._updateAnimated);

                this._playerResources[resType].SetCapacity(playerCapacity);
                this._playerResources[resType].SetValue(playerValue, this._updateAnimated);

                var donatedAmount = 0;
                if (this._logic.Data.self.clanDonateResources != null)
                    this._logic.Data.self.clanDonateResources.TryGetValue(resType, out donatedAmount);

                // limitResources is indexed directly, so it must hold every donateable type. With
                // limit 500 and 200 donated, the control gets limit 300 and value 0 and stays
                // enabled; with 500 donated, it is disabled and filled to the full 500.
                var limitLeft = donateLevelDef.limitResources[resType] - donatedAmount;
                var isEnabled = limitLeft > 0;

                if (isEnabled) {
                    this._donateResources[resType].SetLimits(limitLeft);
                    this._donateResources[resType].SetValue(0);
                } else {
                    this._donateResources[resType].SetLimits(donateLevelDef.limitResources[resType]);
                    this._donateResources[resType].SetValue(donateLevelDef.limitResources[resType]);
                    // Applied after the disabled control is filled to its full limit, so the
                    // player bar ends on the player's actual amount.
                    this._playerResources[resType].SetValue(playerValue, this._updateAnimated);
                }
                this._donateResources[resType].SetEnabled(isEnabled, Locale.TryGet("clan_donate_window_limit_reached"));

                // A type with a zero limit at this level hides its donate control even when the
                // clan can store it.
                var active = donateLevelDef.limitResources[resType] > 0 ? true : false;
                this._donateResources[resType].gameObject.SetActive(active && visible);

                if (isEnabled) {
                    allDonateElemetsAreDisabled = false;
                }
            }

            // These run after the loop because the button text needs to know whether every control
            // was disabled; the animation flag is then set back to true for later value changes.
            this.UpdateExp(this._updateAnimated);
            this.UpdateReward();
            this.UpdateButtonText(allDonateElemetsAreDisabled);
            this.UpdateDonateButtons();

            this._updateAnimated = true;
        }

        /// <summary>
        /// Removes both player data subscriptions and releases the reset timer and the last reward
        /// icon.
        /// </summary>
        public void Dispose() {
            this._logic.Data.self.openChestResultsChanged -= this.OnOpenChestResultsChanged;

            this._logic.Data.self.clanDonateLimitResetsChanged -= this.OnClanDonateLimitReset;

            this._resetTimer.Dispose();

            if (this._resource != null) {
                this._resource.Dispose();
            }
        }

        /// <summary>
        /// Both ends of the bar get the same value, so no projected gain is drawn; the label shows
        /// the zero-based level plus one.
        /// </summary>
        private void UpdateExp(bool animated) {
            var currentValue = this._logic.Data.self.player.clanDonateExp.GetValueOrDefault();
            if (animated) {
                this._expProgressBar.SetValueAnimated(currentValue, currentValue, 1f);
            } else {
                this._expProgressBar.SetValue(currentValue, currentValue);
            }

            this._levelText.text = (this._logic.Queries.GetClanDonateLevel() + 1).ToString();
        }

        /// <summary>
        /// Takes the first reward of the next donate level. The icon comes from the chest
        /// definition or the hero boost definition, and if neither applies, a null icon is still
        /// requested. The count label appears only for amounts above one, as "x3".
        /// </summary>
        private void UpdateReward() {
            var obtainedDef = this._logic.Queries.GetClanDonateNextLevelDef();
            var reward = obtainedDef.rewards.First();
            string icon = null;
            var amount = reward.count;
            if (reward.type.chestId != null) {
                var chestDef = this._logic.Defs.chests[reward.type.chestId];
                icon = chestDef.icon;
            } else if (reward.type.heroBoostConsumable != null) {
                var boostDef = this._logic.Defs.heroBoostConsumables[reward.type.heroBoostConsumable];
                icon = boostDef.icon;
            }

            if (this._resource != null) {
                this._resource.Dispose();
            }
            this._resource = ResourceStorage.Instance.Get<Sprite>(icon);
            this._resource.GetAsset(sprite => {
                this._rewardImage.sprite = sprite;
            });

            if (amount > 1) {
                this._rewardCountText.gameObject.SetActive(true);
                this._rewardCountText.text = "x" + amount;
            } else {
                this._rewardCountText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// When every donate control is disabled, a repeating one-second timer writes the cooldown,
        /// and it is also called at once so the text is right before the first tick.
        /// </summary>
        private void UpdateButtonText(bool allDonateElemetsAreDisabled) {
            this.StopBehaviourTimer(ref this._donateTextUpdateTimer);

            if (allDonateElemetsAreDisabled) {
                this._donateTextUpdateTimer = this.StartBehaviourTimer(1, true, this.SetupButtonTimerText);
                this.SetupButtonTimerText();
            } else {
                this._donateButtonText.text = Locale.TryGet("clan_donate_window_donate");
            }
        }

        /// <summary>
        /// The end of the cooldown is the last donate time plus the clan cooldown, in milliseconds.
        /// With donate time 1,000,000, cooldown 3,600,000 and now 2,000,000, the remaining
        /// 2,600,000 ms is formatted into the text.
        /// </summary>
        private void SetupButtonTimerText() {
            var endTime = (long)this._logic.Data.self.clanDonateTime.GetValueOrDefault() + (long)this._logic.Defs.clan.clanDonateCooldown;
            var needWait = endTime - this._logic.TimeProvider.GetTime();
            if (needWait > 0) {
                var formatted = Converter.MsToFormatedString(needWait, false);
                this._donateButtonText.text = Locale.TryGet("clan_donate_window_timer", formatted);
            } else {
                // A call made while the redraw below is running leaves the new countdown in place,
                // so the reset is tried again on its next tick.
                if (this._resettingDonateLimit) {
                    return;
                }
                // The timer is stopped first so that a redraw still finding every control disabled
                // starts one fresh countdown in its place.
                this.StopBehaviourTimer(ref this._donateTextUpdateTimer);
                this._resettingDonateLimit = true;
                try {
                    this._logic.Commands.TryResetClanDonateResourcesLimit();
                    this.UpdateView(false);
                } finally {
                    this._resettingDonateLimit = false;
                }
            }
        }

        /// <summary>
        /// Only enabled controls with a positive amount are included, so disabled controls showing
        /// their full limit never count as a donation.
        /// </summary>
        private Dictionary<string, int> GetDonateResources() {
            var data = new Dictionary<string, int>();
            foreach (var resType in this._dataCenter.ClanManager.Resources.DonateableResources.ToList()) {
                if (!this._donateResources[resType].IsEnabled) {
                    continue;
                }

                var value = this._donateResources[resType].GetValue();
                if (value > 0) {
                    data[resType] = value;
                }
            }
            return data;
        }

        /// <summary>
        /// Converts the pending selection into experience and draws the bar from current to
        /// projected experience in half a second when animated. The label shows the level for the
        /// projected total.
        /// </summary>
        private void UpdatePossibleExp(bool animated) {
            var data = this.GetDonateResources();

            var obtainedExp = this._logic.Queries.ClanDonateResourcesToExp(data);
            var currentExp = this._logic.Data.self.player.clanDonateExp.GetValueOrDefault();
            var level = this._logic.Queries.ClanDonateExpToLevel(currentExp + obtainedExp);
            if (animated) {
                this._expProgressBar.SetValueAnimated(currentExp, currentExp + obtainedExp, 0.5f);
            } else {
                this._expProgressBar.SetValue(currentExp, currentExp + obtainedExp);
            }

            this._levelText.text = (level + 1).ToString();
        }

        /// <summary>
        /// The player bar shows holdings minus the chosen amount, clamped at zero, before the
        /// projected experience and button state are refreshed.
        /// </summary>
        private void OnDonateResourceValueChanged(string resource, int value) {
            var left = this._dataCenter.PlayerModel.GetResource(resource) - value;
            if (left < 0) {
                left = 0;
            }
            this._playerResources[resource].SetValue(left, this._updateAnimated);

            this.UpdatePossibleExp(this._updateAnimated);

            var data = this.GetDonateResources();
            this._donateButton.interactable = data.Count > 0;
            this._donateButton.gameObject.DesaturateEnable(!this._donateButton.interactable);
            this.UpdateDonateButtons();
        }

        /// <summary>
        /// The donate button is interactable only when something is selected. With nothing selected
        /// and a limit reached, it is hidden and the reset button is shown with the current reset
        /// price.
        /// </summary>
        private void UpdateDonateButtons() {
            var data = this.GetDonateResources();
            var active = data.Count > 0;

            this._donateButton.interactable = active;
            this._donateButton.gameObject.DesaturateEnable(!this._donateButton.interactable);
            if (!active && this.LimitReached()) {
                this._resetLimitButton.gameObject.SetActive(true);
                this._resetLimitButtonText.text = this.GetResetCost().ToString();
                this._donateButton.gameObject.SetActive(false);
            } else {
                this._resetLimitButton.gameObject.SetActive(false);
                this._donateButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// True when any donateable type's donated amount is at or above the current level's limit;
        /// types with no donation entry are skipped, and a null map returns false.
        /// </summary>
        private bool LimitReached() {
            if (this._logic.Data.self.clanDonateResources == null) {
                return false;
            }

            foreach (var resType in this._dataCenter.ClanManager.Resources.DonateableResources.ToList()) {
                if (!this._logic.Data.self.clanDonateResources.ContainsKey(resType)) {
                    continue;
                }

                if (this._logic.Data.self.clanDonateResources[resType] >= this._logic.Queries.GetClanDonateLevelDef().limitResources[resType]) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The donation goes ahead only if the clan storage can take it. ResourceSpendTool then
        /// reports through enough whether the player's resources covered it. Otherwise a
        /// storage-limit dialog appears, whose button leads to the clan economy market for roles
        /// that can edit carrier items and simply closes for everyone else.
        /// </summary>
        public void OnDonate() {
            var data = this.GetDonateResources();
            var cost = PlayerResources.Create(data);

            if (this._dataCenter.ClanManager.CanPassResourcesLimits(cost)) {
                ResourceSpendTool.Process(cost, this._guiManager,
                                          this._dataCenter.PlayerModel.GetResourcesCost,
                                          this._dataCenter.PlayerModel.Resources,
                                          (enough, builders) => {
                                              this.ConfirmDonate(cost, enough);
                                          });
            } else {
                string buttonText;
                Action clickCallback;

                if (this._dataCenter.ClanManager.GetSelfRole().CanEditCarrierItems()) {
                    buttonText = "goto_button";
                    clickCallback = () => {
                        this._close();

                        var shopItemsMarket = this._guiManager.Show<ScreenClanMarket>(DisplayMode.Card, true);
                        shopItemsMarket.Init(MarketType.ClanEconomy, true);
                    };
                } else {
                    buttonText = "ok_button";
                    clickCallback = () => {
                        this._close();
                    };
                }

                var dialog = this._guiManager.Show<SimpleDialog>(DisplayMode.PopUp);
                dialog.InitOkDialog("storage_limits_reached_title",
                                    "storage_limits_reached_text",
                                    buttonText);

                dialog.OnOkCallback += clickCallback;
            }
        }

        /// <summary>
        /// When enough is true, the player confirms in a yes/no dialog that shows the amounts
        /// before DoDonate runs; when it is false, DoDonate runs at once.
        /// </summary>
        private void ConfirmDonate(PlayerResources cost, bool enough) {
            if (enough) {
                var yesNoWindow = this._guiManager.Show<SimpleDialog>(DisplayMode.PopUp);
                yesNoWindow.InitYesNoDialog("clan_donate_window_confirm_title", "clan_donate_window_confirm_desc",
                                            "yes_button", "no_button");
                yesNoWindow.InitResView(cost, "real");
                yesNoWindow.OnYesCallback += () => {
                    this.DoDonate(cost, enough);
                };
            } else {
                this.DoDonate(cost, enough);
            }
        }

        /// <summary>
        /// The negated enough flag goes to the clan manager, and the panel redraws with animation
        /// in its completion callback.
        /// </summary>
        private void DoDonate(PlayerResources cost, bool enough) {
            this._dataCenter.ClanManager.DonateResources(cost.GetData(), !enough, () => {
                                                             this.UpdateView(true);
                                                         });
        }

        /// <summary>
        /// One display action is queued per result, each closure capturing its own copy of the
        /// info. Showing starts only if the queue was empty; otherwise the running chain reaches
        /// the new entries through OpenChestManagerOnComplete.
        /// </summary>
        private void OnOpenChestResultsChanged(OpenChestResultInfo[] openChestResultInfos) {
            var needToShow = this._openChestActions.Count == 0;

            foreach (var resultInfo in openChestResultInfos) {
                var infoLink = resultInfo;
                this._openChestActions.Add(() =>
                                               this._openChestManager.ShowChestResult(infoLink.chest,
                                                                                      "clanDonate",
                                                                                      infoLink.result,
                                                                                      true));
            }

            if(needToShow) {
                this.ShowChestOpen();
            }
        }

        /// <summary>
        /// Runs the head entry without removing it; an empty queue does nothing.
        /// </summary>
        private void ShowChestOpen() {
            this._openChestActions.FirstOrDefault()?.Invoke();
        }

        /// <summary>
        /// Expects the finished entry at the head, removes it, then shows the next, if any.
        /// </summary>
        private void OpenChestManagerOnComplete() {
            this._openChestActions.RemoveAt(0);
            this.ShowChestOpen();
        }
    }
}
