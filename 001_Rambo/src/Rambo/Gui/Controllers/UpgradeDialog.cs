/*
 * Fills and drives a dialog that shows a map item's next upgrade level: title and level,
 * restriction messages, resource price rows, detail rows, a new-items block and a 3D preview of
 * the next level. Init is the entry point. It can run again on the same instance, after an instant
 * upgrade or when jumping to the headquarters, so it first clears the rows and preview from the
 * previous run. The preview loads asynchronously and appears only once it has loaded and the
 * dialog is open, whichever of the two happens last. Both upgrade buttons go through Upgrade,
 * which checks the cost with ResourceSpendTool and then either re-inits or closes the dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Elravan.Resources;
using Elravan.Locale;
using Elravan.Audio;
using Elravan.Common.Resources;

namespace Rambo.Gui.Controllers
{
    public class UpgradeDialog : GuiController
    {
        private const int MIN_DETAILS_HEIGHT = 115;
        private const int MAX_DETAILS_HEIGHT = 260;

        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text _levelLabel;
        [SerializeField]
        private GameObject _levelObject;
        [SerializeField]
        private Button _instantUpgradeButton;
        [SerializeField]
        private Text _instantUpgradePrice;
        [SerializeField]
        private Text _instantUpgradeLabel;
        [SerializeField]
        private Button _gotoHeadquartersButton;
        [SerializeField]
        private Text _gotoHeadquartersButtonLabel;
        [SerializeField]
        private RectTransform _layout;
        [SerializeField]
        private Text _restrictionsLabel;
        [SerializeField]
        private Text _restrictionLevel;
        [SerializeField]
        private GameObject _restrictionLevelObject;
        [SerializeField]
        private Text _headquartersRestriction;
        [SerializeField]
        private Text _description;
        [SerializeField]
        private Button _upgradeButton;
        [SerializeField]
        private Text _upgradeLabel;
        [SerializeField]
        private Text _upgradeDuration;
        [SerializeField]
        private Image _upgradeDurationIcon;
        [SerializeField]
        private Image _leftBackground;
        [SerializeField]
        private VerticalLayoutGroup _detailsContainer;
        [SerializeField]
        private RectTransform _priceContainer;
        [SerializeField]
        private UpgradeNewItemsElement _newItemsBlock;
        [SerializeField]
        private GameObject _priceItemPrefab;
        [SerializeField]
        private GameObject _detailsItemPrefab;
        [SerializeField]
        private GameObject _previewRendererPrefab;
        [SerializeField]
        private Vector3 _previewItemRotation;
        [SerializeField]
        private RectTransform _imageRect;
        [SerializeField]
        private GameObject _spinner;
        [SerializeField]
        private SpritesMap _spritesMap;

        /// <summary>
        /// Item being shown; set by Init and cleared by Dispose.
        /// </summary>
        private IMapItemModel _model;
        /// <summary>
        /// Current preview instance; ClearPreviewRenderer destroys it and sets this to null, so
        /// null means no preview exists.
        /// </summary>
        private PreviewRenderer _previewRenderer;
        private IResource<Sprite> _flagResource;

        public void Init(IMapItemModel model)
        {
            // Must run first, or a repeated Init would stack new price, detail and preview objects
            // on top of the previous ones.
            ClearContent();
            // This handler is removed in OnDestroy.
            _guiManager.TopChanged += OnTopChanged;
            _model = model;
            // Level is zero-based here. For Level 0 the level label reads 1 and the title offers
            // the upgrade to 2.
            _title.text = string.Format(Locale.TryGet("upgrade_to"), model.Level + 2).ToUpperInvariant();
            _levelLabel.text = string.Format(Locale.TryGet("formated_level").ToUpperInvariant(), model.Level + 1);

            var levelDef = model.MapItemLevelDef;
            RestrictionsDef restriction = null;
            var duration = 0;
            // Items with no upgrade block keep a null restriction and zero duration, which hides
            // the duration text and icon below.
            if (levelDef.upgrade != null)
            {
                restriction = levelDef.upgrade.restriction;
                duration = levelDef.upgrade.duration;
            }

            var playerRestricted = _model.IsUpgrageRestrictedWithPlayerLevel();
            var clanRestricted = _model.IsUpgrageRestrictedWithClanLevel();
            var headQuartersRestricted = _model.IsUpgrageRestrictedWithHeadquartesLevel();
            // Any of the three level restrictions hides the upgrade controls and shows the level
            // object instead.
            var isRestricted = headQuartersRestricted || playerRestricted || clanRestricted;

            var isUpgradable = model.IsUpgradable;
            var isBuilderBase = model is BuildersBaseModel;

            _levelObject.SetActive(!isUpgradable || isRestricted);
            // The description shows for non-upgradable items and for the builders base, but not
            // when restricted. HandleRestrictions turns it on again with a hint text for player or
            // clan restrictions.
            _description.gameObject.SetActive((!isUpgradable || isBuilderBase) && !isRestricted);
            _description.text = Locale.TryGet(model.MapItemDef.desc);

            _instantUpgradeButton.gameObject.SetActive(isUpgradable && !isRestricted);
            _instantUpgradePrice.text = Formatter.SplitNumber(model.GetInstantUpgradeCost().GetResource("real"));
            _instantUpgradeLabel.text = Locale.TryGet("instant_upgrade_button");

            _leftBackground.gameObject.SetActive(isUpgradable && !isRestricted);
            // The builders base gets only the instant-upgrade button, with no regular upgrade
            // button and no price rows.
            _upgradeButton.gameObject.SetActive(isUpgradable && !isRestricted && !isBuilderBase);

            _upgradeDuration.text = Converter.MsToFormatedString(duration, false, false);
            _upgradeDuration.gameObject.SetActive(duration > 0);
            _upgradeDurationIcon.gameObject.SetActive(duration > 0);

            _upgradeLabel.text = Locale.TryGet("upgrade_button");

            HandleRestrictions(isUpgradable, playerRestricted, clanRestricted, headQuartersRestricted, restriction);

            // When player or clan level blocks the upgrade, the headquarters cannot be upgraded
            // further, or the item is the builders base, the layout's left offset is set to its
            // right offset times the parent's x scale. The bottom offset is kept.
            if ((playerRestricted || clanRestricted || _dataCenter.MapModel.HeadquartersModel.IsUpgradable == false || isBuilderBase == true ))
            {
                _layout.offsetMin = new Vector2(_layout.offsetMax.x * _layout.parent.localScale.x, _layout.offsetMin.y);
            }

            if (isUpgradable && !isRestricted && !isBuilderBase) SetupPrice();

            InitializeDetails(model.GetDetailsInfo(true));

            // An upgradable item previews the idle state of levels[Level + 1], its next level. An
            // item that is not upgradable shows its current prefab.
            var previewId = !isUpgradable ? model.GetPrefabId() : model.MapItemDef.levels[model.Level + 1].states["idle"].prefabId;
            InitializePreview(previewId);
        }

        /// <summary>
        /// Removes everything a previous Init built: detail and price rows, the new-items block and
        /// the preview.
        /// </summary>
        private void ClearContent()
        {
            _detailsContainer.transform.RemoveAllChildren();
            _newItemsBlock.Clear();
            _priceContainer.transform.RemoveAllChildren();
            ClearPreviewRenderer();
        }

        /// <summary>
        /// Shows the headquarters message or the player-level message. The go-to-headquarters
        /// button appears only when the headquarters level is the sole blocker and the headquarters
        /// can still be upgraded.
        /// </summary>
        private void HandleRestrictions(bool isUpgradable, bool isRestrictedWithPlayerLevel, bool isRestrictedWithClanLevel, 
            bool isRestrictedWithHeadquartersLevel, RestrictionsDef restriction)
        {
            _headquartersRestriction.gameObject.SetActive(isUpgradable && isRestrictedWithHeadquartersLevel);
            _restrictionsLabel.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));
            _restrictionLevelObject.gameObject.gameObject.SetActive(isUpgradable && (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel));

            var isHeadquartersUpgradable = _dataCenter.MapModel.HeadquartersModel.IsUpgradable;

            // Logs an inconsistency when the item needs a headquarters level that the headquarters
            // can no longer reach.
            if (isRestrictedWithHeadquartersLevel && !isHeadquartersUpgradable)
            {
                Debug.LogError("Upgrade restriction contains headquarters level more than total number of headquarters levels");
            }

            _gotoHeadquartersButton.gameObject.SetActive(
                isUpgradable &&
                isHeadquartersUpgradable &&
                isRestrictedWithHeadquartersLevel &&
                !(isRestrictedWithPlayerLevel || isRestrictedWithClanLevel)
            );

            _gotoHeadquartersButtonLabel.text = Locale.TryGet("goto_button");

            if (isRestrictedWithHeadquartersLevel)
            {
                // Shows the required headquarters level plus one, matching the one-based level
                // display used in Init.
                _headquartersRestriction.text = Locale.TryGet("need_to_upgrade_headquarters", restriction.headquarterLevel.Value + 1);
            }

            if (isRestrictedWithPlayerLevel || isRestrictedWithClanLevel)
            {
                // Clan restrictions use the same player-level text and the restriction's
                // playerLevel value.
                _restrictionsLabel.text = Locale.TryGet("need_player_level", string.Empty);
                _restrictionLevel.text = (restriction.playerLevel.Value + 1).ToString();

                _description.gameObject.SetActive(true);
                _description.text = Locale.TryGet("need_player_level_hint");
            }
        }

        /// <summary>
        /// Adds one PriceElement per resource in the sorted upgrade cost. A resource is flagged
        /// when it also appears in the spent set returned by GetUpgradeCost.
        /// </summary>
        private void SetupPrice()
        {
            PlayerResources playerResorcesLeft, playerResourcesSpent;
            var cost = _model.GetUpgradeCost(out playerResorcesLeft, out playerResourcesSpent);

            foreach (var kv in cost.GetDataSorted())
            {
                var priceItem = Instantiate(_priceItemPrefab) as GameObject;

                if (priceItem != null) {
                    var rt = priceItem.transform as RectTransform;
                    ((Transform)rt).SetParent(_priceContainer, false);
                }

                var price = priceItem.GetComponent<PriceElement>();
                price.Init(_spritesMap.GetSprite(kv.Key), kv.Value, playerResourcesSpent != null && playerResourcesSpent.GetData().ContainsKey(kv.Key));
            }
        }

        /// <summary>
        /// Builds detail rows from the model's entries plus an experience row, and fills or hides
        /// the new-items block.
        /// </summary>
        private void InitializeDetails(List<ItemDetailsEntry> details)
        {
            var resultDetails = new List<ItemDetailsEntry>();

            var newItemsContaieableModel = _model as INewItemsContainable;
            var newItemsCollection = (newItemsContaieableModel == null) ? null : newItemsContaieableModel.GetNewLevelItems();

            if (newItemsCollection != null && newItemsCollection.Count > 0)
            {
                // The flag is true only for a command post.
                _newItemsBlock.Init(newItemsCollection, _model is CommandPostModel);
            }
            else
            {
                _newItemsBlock.gameObject.SetActive(false);
            }

            resultDetails.AddRange(details);
            // The experience row goes after the model's own entries. An upgrade with zero exp, or
            // no upgrade block at all, adds no row.
            if (_model.MapItemLevelDef.upgrade != null && _model.MapItemLevelDef.upgrade.exp > 0)
            {
                resultDetails.Add(new ItemDetailsEntry(Locale.TryGet("experience"), "experience"
                                                       , null, Locale.TryGet("tooltip_experience"),
                                                       Formatter.SplitNumber(_model.MapItemLevelDef.upgrade.exp)));
            }

            foreach (var detail in resultDetails)
            {
                var entry = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
                entry.Init(detail, _spritesMap);
            }
        }

        private void InitializePreview(string prefabId)
        {
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>();
            // The spinner follows the renderer's visibility callback, and OnPreviewLoaded runs
            // once the prefab is ready.
            _previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, false,
                                  (visible) => _spinner.SetActive(visible), OnPreviewLoaded);
        }

        private void OnPreviewLoaded(GameObject previewObject)
        {
            // For resource storages, the preview is shaded by how full the storage is.
            var unitModel = _model as ResStorageModel;
            if (unitModel != null)
            {
                previewObject.GetComponent<RenderHelper>().SetDisableFactor(unitModel.GetFilledStatus());
            }
            // Handles the case where loading finishes after the dialog has opened.
            ShowPreview();
        }

        public void OnCloseClicked()
        {
            ClearPreviewRenderer();
            _guiManager.Close(this);
        }

        protected override void OnOpened()
        {
            // Handles the case where the preview loaded before the dialog finished opening.
            // ShowPreview ignores calls made while the dialog is closed.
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
                _previewRenderer.Show();
                // Keeps the spinner on until the renderer reports the preview has loaded.
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        /// <summary>
        /// Asks for confirmation, showing the real-currency cost. OK runs an instant upgrade paid
        /// in real currency, and a shortage of real currency closes this dialog.
        /// </summary>
        public void OnUpgradeInstantlyClicked()
        {
            var price = _model.GetInstantUpgradeCost();

            var cost = price.GetResource("real");
            var dialog = _guiManager.Show<SimpleDialog>();
            dialog.InitOkDialogWithArgs("instant_upgrade_label", "instant_upgrade_dialog_question", cost.ToString(),
                                        new object[] {Locale.TryGet(_model.MapItemDef.name), cost});
            dialog.InitCostCheck(price);
            dialog.OnOkCallback += () => { Upgrade(price, true, true); };
            dialog.OnNotEnougthRealCallback += this.Close;
        }

        public void OnUpgradeClicked()
        {
            Upgrade(_model.GetUpgradeCost(), false, false);
        }

        /// <summary>
        /// Checks the price with ResourceSpendTool and upgrades at once if the check passes.
        /// Otherwise an instant upgrade with enough resources still goes ahead, a carrier game
        /// state upgrades without real currency, and any other case hands over to the tool's
        /// dialog, whose OK performs the upgrade later.
        /// </summary>
        private void Upgrade(PlayerResources price, bool instantly, bool spendReal)
        {
            // Copied to a local so the dialog callback still upgrades this item after Dispose has
            // set _model to null.
            var model = _model;

            var tool = new ResourceSpendTool(price, _guiManager, _dataCenter.PlayerModel.Resources,
                                             _dataCenter.PlayerModel.GetResourcesCost);
            if (tool.Validate(true, _dataCenter.MapModel))
            {
                model.Upgrade(instantly, spendReal);
            }
            else
            {
                if (instantly && tool.ResourcesEnough)
                {
                    model.Upgrade(instantly, !tool.ResourcesEnough || spendReal);
                }
                else
                {
                    if (GameStateManager.GameState.IsCarrier)
                    {
                        model.Upgrade(instantly, false);
                    }
                    else
                    {
                        var dialog = tool.InitDialog();
                        if (dialog != null)
                        {
                            dialog.OnOkCallback += () => { model.Upgrade(instantly, !tool.ResourcesEnough || spendReal); };
                        }
                    }
                }
            }

            // Runs after every branch. An instant upgrade that leaves the item upgradable re-inits
            // to show the following level. Every other case closes the dialog, even when the
            // upgrade is still waiting for the spend dialog's OK.
            if (instantly && model.IsUpgradable)
            {
                Init(model);
            }
            else
            {
                _guiManager.Close(this);
            }

            // Plays on every path, including ones where no upgrade has happened yet.
            AudioSystem.Instance.PlaySound(AudioLibrary.Sound_build_complete);
        }

        /// <summary>
        /// If the headquarters is in its upgrade state, offers to speed it up and closes this
        /// dialog. Otherwise refills this dialog with the headquarters' own upgrade.
        /// </summary>
        public void OnGotoHeadquartersClicked()
        {
            var headquarters = _dataCenter.MapModel.HeadquartersModel;
            var state = headquarters.State.stateId;
            if (state == "upgrade")
            {
                SpeedupDialog.Show(_guiManager,
                    new StringsEntry("speed_up_dialog_label", "upgrade_speed_up_dialog_question", headquarters.MapItemDef.name),
                    headquarters.TickingStateInfo.GetSpeedUpCost(),
                    headquarters.SpeedUp);
                _guiManager.Close(this);
            }
            else
            {
                Init(_dataCenter.MapModel.HeadquartersModel);
            }
        }

        public override void Dispose()
        {
            _model = null;
            base.Dispose();
        }

        private void OnDestroy()
        {
            _guiManager.TopChanged -= OnTopChanged;
            ClearPreviewRenderer();
        }

        /// <summary>
        /// Shows the preview only while this dialog is the top controller, so it is hidden under
        /// other dialogs. Skipped when there is no game state.
        /// </summary>
        private void OnTopChanged(GuiControllerBase controller)
        {
            if (_previewRenderer != null && GameStateManager.GameState != null)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        /// <summary>
        /// Each field it releases is disposed or destroyed and then nulled, so later calls from
        /// close, animation, destroy or ClearContent find nothing left to release.
        /// </summary>
        private void ClearPreviewRenderer()
        {
            if (_flagResource != null)
            {
                _flagResource.Dispose();
                _flagResource = null;
            }

            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }

        /// <summary>
        /// Releases the preview before the closing animation starts.
        /// </summary>
        public override void AnimateClose(Action done)
        {
            ClearPreviewRenderer();
            base.AnimateClose(done);
        }
    }
}
