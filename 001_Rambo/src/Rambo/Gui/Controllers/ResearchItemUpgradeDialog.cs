/*
 * Lets the player start an upgrade of one research item, either normally for its resource cost or
 * instantly for a price in the "real" resource that also covers the duration. Init reads the
 * item's cost, duration and restriction flags, then shows either the level lock or the two upgrade
 * buttons. If a research time is pending, a normal upgrade first asks the player to pay for a
 * speed-up, and any missing resources are folded into that price. Every path ends in Upgrade,
 * which spends through ResourceSpendTool, reports to the item's StartUpgrade callback and returns
 * to the previous dialog. The preview renderer is handled as in the info dialog.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Elravan.Common;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class ResearchItemUpgradeDialog : GuiController
    {
        [SerializeField] private Vector3 _previewItemRotation;

        [SerializeField] private Text _title;

        [SerializeField] private Text _levelLabel;
        [SerializeField] private GameObject _levelObject;

        [SerializeField] private Button _instantUpgradeButton;
        [SerializeField] private Text _instantUpgradePrice;
        [SerializeField] private Text _instantUpgradeLabel;

        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Text _upgradeLabel;
        [SerializeField] private Text _upgradeDuration;
        [SerializeField] private Image _upgradeDurationIcon;

        [SerializeField] private PriceElement _goldPrice;  

        [SerializeField] private VerticalLayoutGroup _detailsContainer;

        [SerializeField] private GameObject _detailsItemPrefab;
        [SerializeField] private GameObject _previewRendererPrefab;

        [SerializeField] private RectTransform _imageRect;
        [SerializeField] private GameObject _spinner;

        [SerializeField] private SpritesMap _spritesMap;

        private PreviewRenderer _previewRenderer;

        private string _name;
        private int _duration;
        /// <summary>
        /// Base upgrade cost, read by GetInstantUpgradeCost, SetupPrice and OnUpgradeClicked.
        /// GetInstantUpgradeCost builds a new dictionary from it, so its added time entry never
        /// lands here.
        /// </summary>
        private Dictionary<string, int> _upgradeCost;
        /// <summary>
        /// Taken from entry.StartUpgrade. It is called with the instant flag and a second flag that
        /// is true when the spend tool reported resources were not enough.
        /// </summary>
        private Action<bool, bool> _startUpgradeCallback;
        private Action _prevDialogCallback;

        public void Init(InfoDialogEntry entry, Action callback)
        {
            _guiManager.TopChanged += OnTopChanged;

            _prevDialogCallback = callback;

            _name = entry.Name;

            _startUpgradeCallback = entry.StartUpgrade;
            
            int level = entry.Level;

            _title.text = Locale.Locale.TryGet(_name).ToUpperInvariant();
            _levelLabel.text = Locale.Locale.TryGet("formated_level", level + 1).ToUpperInvariant();

            RestrictionFlags restrictionFlags;
            // Only the out flags matter here: a headquarters or academy level flag locks the
            // dialog, and other flags do not.
            _dataCenter.RestrictionManager.IsRestrictionSatisfied(entry.UpgradeRestriction, out restrictionFlags);

            bool hqLocked = (restrictionFlags & RestrictionFlags.HeadquartersLevel) > 0;
            bool researchLevelLock = (restrictionFlags & RestrictionFlags.AcademyLevel) > 0;
            bool headquarterResearchRelatedLock = (restrictionFlags & (RestrictionFlags.HeadquartersLevel | RestrictionFlags.AcademyLevel)) > 0;
            // True when either the HeadquartersLevel or the AcademyLevel flag is set; the combined
            // test checks the same two bits.
            bool lockedBecauseOfResearch = hqLocked || researchLevelLock || headquarterResearchRelatedLock;
            
            // When locked, the level requirement object is shown, both upgrade buttons are hidden
            // and SetupPrice is skipped.
            _levelObject.SetActive(lockedBecauseOfResearch);

            _upgradeCost = entry.UpgradeCost;
            _duration = entry.UpgradeDuration;

            _instantUpgradeButton.gameObject.SetActive(!lockedBecauseOfResearch);
            PlayerResources instantUpgradeCost = GetInstantUpgradeCost();
            _instantUpgradePrice.text = Formatter.SplitNumber(instantUpgradeCost.GetResource("real"));
            _instantUpgradeLabel.text = Locale.Locale.TryGet("instant_upgrade_button");
            
            _upgradeButton.gameObject.SetActive(!lockedBecauseOfResearch);
            _upgradeDuration.text = _duration.MsToFormatedString();
            // With a zero or negative duration, the duration text and icon are hidden and the
            // label is centered; otherwise the label moves up 15 units to leave room below it.
            _upgradeDuration.gameObject.SetActive(_duration > 0);
            _upgradeDurationIcon.gameObject.SetActive(_duration > 0);

            _upgradeLabel.text = Locale.Locale.TryGet("upgrade_button");
            _upgradeLabel.rectTransform.localPosition = _duration <= 0 ? Vector3.zero : Vector3.up * 15f;

            if (!lockedBecauseOfResearch)
            {
                SetupPrice();
            }

            InitializeDetails(entry.GetDetails(true, false));
            InitializePreview(entry);
        }

        /// <summary>
        /// Prices the instant upgrade by passing the upgrade cost plus a "time" entry holding the
        /// duration to the shared logic's GetResourcesCost. Dictionary.Add throws if the cost
        /// already contains a "time" key.
        /// </summary>
        private PlayerResources GetInstantUpgradeCost()
        {
            Dictionary<string, int> itemsWithTime = new Dictionary<string, int>(_upgradeCost);
            itemsWithTime.Add("time", _duration);
            return PlayerResources.Create(_logic.Queries.GetResourcesCost(itemsWithTime));
        }

        private void SetupPrice()
        {
            PlayerResources resources = PlayerResources.Create(_upgradeCost);
            
            // Shows the bucks amount, and the third argument marks it when the player cannot
            // afford the full upgrade cost.
            _goldPrice.Init(_spritesMap.GetSprite("bucks"), resources["bucks"], !_dataCenter.PlayerModel.IsResourcesEnough(resources));
        }

        private void InitializeDetails(System.Collections.Generic.List<ItemDetailsEntry> entries)
        {
            foreach (ItemDetailsEntry entry in entries)
            {
                InfoDetailsElement element = _detailsItemPrefab.gameObject.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
                {
                    element.Init(entry, _spritesMap);
                }
            }
        }

        private void InitializePreview(InfoDialogEntry entry)
        {
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            _previewRenderer.Init(entry.PrefabId, _imageRect, _previewItemRotation, entry.Rotatable, _spinner.SetActive, OnPreviewLoaded);
        }

        private void OnPreviewLoaded(GameObject go)
        {
            ShowPreview();
        }

        protected override void OnOpened()
        {
            ShowPreview();
        }

        private void ShowPreview()
        {
            if (!_isDialogOpened)
            {
                return;
            }

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
                // Keeps the spinner visible while the preview model is still loading.
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        public void OnBackClicked()
        {
            if (_prevDialogCallback != null)
            {
                _prevDialogCallback();
            }

            Close();
        }

        /// <summary>
        /// Asks for confirmation showing the real cost. OK runs the instant path of
        /// OnUpgradeClicked, and when the player lacks real currency this dialog closes instead.
        /// </summary>
        public void OnInstantUpgradeClicked()
        {
            PlayerResources instantUpgradeCost = GetInstantUpgradeCost();
            int realCost = instantUpgradeCost.GetResource("real");
            SimpleDialog dialog = _guiManager.Show<SimpleDialog>();
            {
                dialog.InitOkDialogWithArgs("instant_upgrade_label", "instant_upgrade_dialog_question", realCost.ToString(), Locale.Locale.TryGet(_name), realCost);
                dialog.InitCostCheck(instantUpgradeCost);
                dialog.OnOkCallback += () => OnUpgradeClicked(true);
                dialog.OnNotEnougthRealCallback += Close;
            }
        }

        public void OnUpgradeClicked(bool instantly)
        {
            // A positive research time sends a normal upgrade through the speed-up confirmation
            // below; an instant upgrade skips it.
            int researchTime = _dataCenter.ResearchModel.GetUpgradeItemDuration();
            // Copied into a local so the OK lambda keeps a reference even if OnDestroy has cleared
            // the field by the time it runs.
            var startUpgradeCallback = _startUpgradeCallback;
            PlayerResources upgradeCost = PlayerResources.Create(_upgradeCost);
            
            if (researchTime > 0 && !instantly)
            {
                // The speed-up price uses the academy's remaining time, its end time minus the
                // current time, together with researchTime.
                IMapItemModel academyModel = _dataCenter.MapModel.AcademyModel;

                // SpeedUp cost
                Dictionary<string, int> speedUpCost = _logic.Queries.GetSpeedUpCost(academyModel.State.endTime - _logic.TimeProvider.GetTime(), researchTime);
                PlayerResources speedUpResourcesCost = PlayerResources.Create(speedUpCost);

                string titleKey = "research_in_progress_label";
                string questionKey = "research_in_progress_question";
                PlayerResources neededResources;
                if (!_dataCenter.PlayerModel.IsResourcesEnough(upgradeCost, out neededResources))
                {
                    // The missing part is replaced by its converted price. With a cost of 100
                    // bucks and 60 owned, 40 bucks are missing, so upgradeCost becomes 60 bucks
                    // plus the price of 40 bucks. That adjusted cost is then added to the speed-up
                    // total the player confirms.
                    upgradeCost += PlayerResources.Create(_logic.Queries.GetResourcesCost(neededResources.GetData())) - neededResources;
                    speedUpResourcesCost += upgradeCost;

                    questionKey = "research_in_progress_and_res_required_question";
                }

                // Only the "real" part of the combined price is shown in the question.
                int transactionCost = speedUpResourcesCost.GetResource("real");
                SimpleDialog dialog = _guiManager.Show<SimpleDialog>();
                {
                    dialog.InitOkDialogWithArgs(titleKey, questionKey, transactionCost.ToString(), transactionCost);
                    dialog.InitCostCheck(speedUpResourcesCost);
                    dialog.OnOkCallback += () =>
                    {
                        // The pending research is sped up first, then the new upgrade starts
                        // through the non-instant path with the possibly adjusted cost.
                        _dataCenter.ResearchModel.TrySpeedUpUpgrade();
                        Upgrade(false, startUpgradeCallback, upgradeCost);
                    };
                }
            }
            else
            {
                Upgrade(instantly, startUpgradeCallback, upgradeCost);
            }
        }

        private void Upgrade(bool instantly, System.Action<bool, bool> startUpgradeCallback, PlayerResources upgradeCost)
        {
            // An instant upgrade recomputes its price with the time entry; otherwise the passed
            // cost is used.
            PlayerResources resourcesCost = !instantly ? upgradeCost : GetInstantUpgradeCost();

            ResourceSpendTool.Process(resourcesCost, 
                                      _guiManager, 
                                      _dataCenter.PlayerModel.GetResourcesCost, 
                                      _dataCenter.PlayerModel.Resources, 
                                      (enough, hasFreeBuilders) =>
                                      {
                                          if (startUpgradeCallback != null)
                                          {
                                              startUpgradeCallback(instantly, !enough);
                                          }
                                          // Runs the back callback, which reopens the previous
                                          // dialog, and closes this one.
                                          OnBackClicked();
                                      });
        }
        
        public override void Close()
        {
            DestroyPreviewRenderer();

            base.Close();
        }

        private void OnTopChanged(GuiControllerBase controller)
        {
            if (_previewRenderer != null && GameStateManager.GameState != null)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        private void OnDestroy()
        {
            DestroyPreviewRenderer();

            // Removes the subscription added in Init.
            _guiManager.TopChanged -= OnTopChanged;
            _startUpgradeCallback = null;
            _prevDialogCallback = null;
        }

        private void DestroyPreviewRenderer()
        {
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }
    }
}
