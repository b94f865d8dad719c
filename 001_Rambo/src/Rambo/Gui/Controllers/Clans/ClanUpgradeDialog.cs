/*
 * Dialog that previews upgrading a clan map item to its next level: it lists the item's details
 * and new items, shows the clan-resource cost and duration, and explains what blocks the upgrade.
 * Init subscribes to the GUI manager's top-change event, decides from the model and the viewer's
 * clan role which blocks are visible, and starts a 3D preview renderer. The preview is shown only
 * once the dialog is open, and it is hidden while another controller is on top. Pressing upgrade
 * validates the cost against clan resources and builders; on failure a message dialog offers a way
 * to the busy item or the clan bank, and this dialog closes in every case.
 */
using Elravan.Gui;
using Rambo.Clan;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanUpgradeDialog : GuiController
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GameObject _priceItemPrefab;

        [SerializeField]
        private GridLayoutGroup _priceContainer;

        [SerializeField]
        private UpgradeNewItemsElement _newItemsBlock;

        [SerializeField]
        private GameObject _detailsItemPrefab;

        [SerializeField]
        private RectTransform _detailsContainer;

        [SerializeField]
        private GameObject _previewRendererPrefab;

        [SerializeField]
        private Vector3 _previewItemRotation;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private GameObject _spinner;

        [SerializeField]
        private Text _upgradeDuration;

        [SerializeField]
        private Button _upgradeButton;

        [SerializeField]
        private RectTransform _layout;

        [SerializeField]
        private Text _restrictionsLabel;

        [SerializeField]
        private Text _restrictionLevel;

        [SerializeField]
        private GameObject _restrictionLevelObject;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private GameObject _roleDescObject;

        [SerializeField]
        private SpritesMap _spritesMap;

        private IMapItemModel _model;

        private PreviewRenderer _previewRenderer;

        public ClanUpgradeDialog()
        {
        }

        public void Init(IMapItemModel model)
        {
            this._model = model;
            // Removed again in OnDestroy; the manager holds this handler until then.
            this._guiManager.TopChanged += new Action<GuiControllerBase>(this.OnTopChanged);
            // The title number is Level + 2, e.g. Level 0 reads as 2; the next level's definition
            // sits at index Level + 1, as the prefab lookup below uses.
            this._title.text = string.Format(Elravan.Locale.Locale.TryGet("upgrade_to", new object[0]).ToUpper(), model.Level + 2);
            this.InitializeDetails(model.GetDetailsInfo(true));
            RestrictionsDef restrictionsDef = null;
            // Restriction data exists only when the current level defines an upgrade; otherwise it
            // stays null, and the restriction branches in HandleRestrictions, which read its
            // fields, rely on both level checks being false.
            if (this._model.MapItemLevelDef.upgrade != null)
            {
                restrictionsDef = this._model.MapItemLevelDef.upgrade.restriction;
            }
            bool isUpgradable = this._model.IsUpgradable;
            // Starts as restricted, so a viewer with no clan or not listed in it never gets the
            // upgrade button.
            bool isRestrictedWithRole = true;
            ClanMember clanMember;
            if (this._logic.Clan != null && this._logic.Clan.members.TryGetValue(this._logic.Data.self.userId, out clanMember))
            {
                isRestrictedWithRole = !ClanMemberRole.Create(clanMember).CanEditCarrierItems();
            }
            bool isRestrictedWithClanLevel = this._model.IsUpgrageRestrictedWithClanLevel();
            bool isRestrictedWithHeadquartersLevel = this._model.IsUpgrageRestrictedWithHeadquartesLevel();
            // The plain description shows only for a non-upgradable item with neither level
            // restriction; HandleRestrictions can switch it on again with restriction text.
            this._description.gameObject.SetActive(!isUpgradable && !isRestrictedWithHeadquartersLevel && !isRestrictedWithClanLevel);
            this._priceContainer.gameObject.SetActive(isUpgradable && !isRestrictedWithClanLevel && !isRestrictedWithHeadquartersLevel);
            this.HandleRestrictions(isUpgradable, isRestrictedWithClanLevel, isRestrictedWithHeadquartersLevel, isRestrictedWithRole, restrictionsDef);
            // Price and duration are filled in exactly the case where the price block was made
            // visible above.
            if (isUpgradable && !isRestrictedWithClanLevel && !isRestrictedWithHeadquartersLevel)
            {
                this.SetupPrice();
                this._upgradeDuration.text = Converter.MsToFormatedString(this._model.MapItemLevelDef.upgrade.duration, false, false);
            }
            // An upgradable item previews the next level's idle-state prefab; otherwise the
            // current prefab is shown.
            string prefabId = (!isUpgradable ? model.GetPrefabId() : model.MapItemDef.levels[model.Level + 1].states["idle"].prefabId);
            this.InitializePreview(prefabId);
        }

        /// <summary>
        /// With an upgradable item, the restriction layout and label show when either level
        /// restriction applies, the level number only for the clan-level one, and the button only
        /// with no level or role restriction. Example: upgradable and clan-level restricted shows
        /// layout, label and number, hides the button, and puts the player-level hint in the
        /// description.
        /// </summary>
        private void HandleRestrictions(bool isUpgradable, bool isRestrictedWithClanLevel, bool isRestrictedWithHeadquartersLevel, bool isRestrictedWithRole, RestrictionsDef restriction)
        {
            this._layout.gameObject.SetActive(isUpgradable && (isRestrictedWithHeadquartersLevel || isRestrictedWithClanLevel));
            this._restrictionLevelObject.gameObject.SetActive(isUpgradable && isRestrictedWithClanLevel);
            this._restrictionsLabel.gameObject.SetActive(isUpgradable && (isRestrictedWithClanLevel || isRestrictedWithHeadquartersLevel));
            this._upgradeButton.gameObject.SetActive(isUpgradable && !isRestrictedWithHeadquartersLevel && !isRestrictedWithClanLevel && !isRestrictedWithRole);
            bool isHeadquartersUpgradable = this._dataCenter.MapModel.HeadquartersModel.IsUpgradable;
            // Only logs the inconsistency when the required headquarters level lies beyond the
            // headquarters' own upgrades; the dialog carries on.
            if (isRestrictedWithHeadquartersLevel && !isHeadquartersUpgradable)
            {
                Debug.LogError("Upgrade restriction contains headquarters level more than total number of headquarters levels");
            }
            if (isRestrictedWithHeadquartersLevel)
            {
                // Definition levels are shown plus one, e.g. a required headquarterLevel of 2
                // reads as 3.
                this._description.text = Elravan.Locale.Locale.TryGet("need_to_upgrade_clanheadquarters", new object[] { restriction.headquarterLevel.Value + 1 });
                this._description.gameObject.SetActive(true);
            }
            // The role hint appears whenever the role blocks and neither level restriction does,
            // even for a non-upgradable item.
            this._roleDescObject.SetActive(isRestrictedWithRole && !isRestrictedWithHeadquartersLevel && !isRestrictedWithClanLevel);
            // Runs after the headquarters text, so when both restrictions apply the clan-level
            // hint replaces it in the description.
            if (isRestrictedWithClanLevel)
            {
                this._restrictionsLabel.text = Elravan.Locale.Locale.TryGet("need_player_level", new object[] { string.Empty });
                this._restrictionLevel.text = (restriction.clanLevel.Value + 1).ToString();
                this._description.gameObject.SetActive(true);
                this._description.text = Elravan.Locale.Locale.TryGet("need_player_level_hint", new object[0]);
            }
        }

        private void SetupPrice()
        {
            ClanResources upgradeCost = this.GetUpgradeCost();
            ClanResources clanResource = ClanResources.Create(this._logic.Clan.resources);
            List<KeyValuePair<string, int>> dataSorted = upgradeCost.GetDataSorted();
            // Three or more cost entries set the grid constraint to 2, fewer set it to 1; e.g.
            // three resources give 2.
            this._priceContainer.constraintCount = (dataSorted.Count >= 3 ? 2 : 1);
            foreach (KeyValuePair<string, int> keyValuePair in dataSorted)
            {
                // Each resource is checked on its own against the clan's current stock, so only
                // the short rows are flagged.
                bool notEnough = !clanResource.IsEnough(keyValuePair.Key, keyValuePair.Value);
                PriceElement priceElement = this._priceItemPrefab.gameObject.InstantiateInParent<PriceElement>(this._priceContainer.transform, false);
                priceElement.Init(this._spritesMap.GetSprite(keyValuePair.Key), keyValuePair.Value, notEnough);
            }
        }

        /// <summary>
        /// Shared by SetupPrice and OnUpgradeClicked; with no upgrade defined, ClanResources.Create
        /// receives null.
        /// </summary>
        private ClanResources GetUpgradeCost()
        {
            UpgradeDef upgrade = this._model.MapItemLevelDef.upgrade;
            return ClanResources.Create(upgrade == null ? null : upgrade.cost);
        }

        private void InitializeDetails(List<ItemDetailsEntry> details)
        {
            List<ItemDetailsEntry> itemDetailsEntries = new List<ItemDetailsEntry>();
            // Only models implementing INewItemsContainable can list new items; for others, or an
            // empty list, the block is hidden.
            INewItemsContainable newItemsContainable = this._model as INewItemsContainable;
            List<NextLevelItemEntry> newLevelItems = (newItemsContainable == null ? null : newItemsContainable.GetNewLevelItems());
            if (newLevelItems == null || newLevelItems.Count <= 0)
            {
                this._newItemsBlock.gameObject.SetActive(false);
            }
            else
            {
                this._newItemsBlock.Init(newLevelItems, false);
            }
            itemDetailsEntries.AddRange(details);
            // Upgrade experience becomes an extra row only when it is greater than zero.
            if (this._model.MapItemLevelDef.upgrade != null && this._model.MapItemLevelDef.upgrade.exp > 0)
            {
                itemDetailsEntries.Add(new ItemDetailsEntry(Elravan.Locale.Locale.TryGet("experience", new object[0]), "experience", null, Elravan.Locale.Locale.TryGet("tooltip_experience", new object[0]), Formatter.SplitNumber((long)this._model.MapItemLevelDef.upgrade.exp)));
            }
            // Existing rows are removed first so a repeated Init does not stack them.
            this._detailsContainer.transform.RemoveAllChildren((GameObject go) => true);
            foreach (ItemDetailsEntry itemDetailsEntry in itemDetailsEntries)
            {
                InfoDetailsElement infoDetailsElement = this._detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(this._detailsContainer.transform, false);
                infoDetailsElement.Init(itemDetailsEntry, this._spritesMap);
            }
        }

        private void InitializePreview(string prefabId)
        {
            // Any earlier renderer is destroyed first; the new one has no parent and toggles the
            // spinner through the passed SetActive callback while it loads.
            this.ClearPreviewRenderer();
            this._previewRenderer = this._previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            this._previewRenderer.Init(prefabId, this._imageRect, this._previewItemRotation, false, new Action<bool>(this._spinner.SetActive), new Action<GameObject>(this.OnPreviewLoaded));
        }

        private void OnPreviewLoaded(GameObject previewObject)
        {
            ResStorageModel resStorageModel = this._model as ResStorageModel;
            if (resStorageModel != null)
            {
                previewObject.GetComponent<RenderHelper>().SetDisableFactor(resStorageModel.GetFilledStatus());
            }
            this.ShowPreview();
        }

        protected override void OnOpened()
        {
            this.ShowPreview();
        }

        /// <summary>
        /// Called from both OnOpened and the load callback, since either may come first; it does
        /// nothing until the dialog is open.
        /// </summary>
        private void ShowPreview()
        {
            if (!this._isDialogOpened)
            {
                return;
            }
            if (this._previewRenderer != null)
            {
                this._previewRenderer.Show(true);
                this._spinner.SetActive(!this._previewRenderer.IsLoaded);
            }
        }

        public override void Close()
        {
            // The renderer is a separate root object, not a child of the dialog, so it has to be
            // destroyed explicitly before the base close.
            this.ClearPreviewRenderer();
            base.Close();
        }

        public void OnUpgradeClicked()
        {
            ClanResources upgradeCost = this.GetUpgradeCost();
            ResourceSpendTool resourceSpendTool = new ResourceSpendTool(upgradeCost, this._guiManager, ClanResources.Create(this._logic.Clan.resources), null);
            // On success the model upgrades; otherwise the failure reason picks the message and
            // what the dialog's button does.
            if (resourceSpendTool.Validate(true, this._dataCenter.MapModel))
            {
                this._model.Upgrade(false, false);
            }
            else
            {
                SimpleDialog simpleDialog = this._guiManager.Show<SimpleDialog>(DisplayMode.Independent, false);
                string title = string.Empty;
                string message = string.Empty;
                string buttonKey = "goto_button";
                Action action = null;
                // With enough resources the missing builders are the blocker; the first item found
                // in building or upgrade state becomes the camera target.
                if (resourceSpendTool.ResourcesEnough)
                {
                    title = "builders_required_dialog_label";
                    message = "clan_builders_not_enough";
                    int? itemId = null;
                    foreach (IMapItemModel mapItem in this._dataCenter.MapModel.GetMapItems())
                    {
                        if (mapItem.State.stateId != "building" && mapItem.State.stateId != "upgrade")
                        {
                            continue;
                        }
                        itemId = new int?(mapItem.ItemId);
                        // During a clan war, if that busy item's damage state starts at zero, the
                        // message changes, the button turns into a close button and no target is
                        // kept.
                        if (this._logic.Clan.war != null && mapItem.DamageState != null && mapItem.DamageState.startPercent == 0)
                        {
                            message = "clan_war_upgrade_unavailable_destroyed";
                            buttonKey = "close_button";
                            itemId = null;
                        }
                        break;
                    }
                    // The item is looked up again by id when the button is pressed, and nothing
                    // happens without an id.
                    action = () => {
                        if (!itemId.HasValue)
                        {
                            return;
                        }
                        IMapItemModel mapItem = this._dataCenter.MapModel.GetMapItem(itemId.Value);
                        Vector3 vector3 = new Vector3(mapItem.Coords.x, 0f, mapItem.Coords.y);
                        CameraManager.Instance.MoveCameraAnimated(vector3, 0.1f);
                        this._dataCenter.MapView.GetMapItemView(mapItem.ItemId).SetSelected();
                    };
                }
                else
                {
                    if (resourceSpendTool.HasFreeBuilders)
                    {
                        title = "not_enough_resources_title";
                        message = "clan_resources_not_enough";
                    }
                    else
                    {
                        title = "not_enough_resources_title";
                        message = "clan_res_and_builders_not_enough";
                    }
                    // Any resource shortage, with or without free builders, leads to the clan
                    // bank.
                    action = () => this._guiManager.Show<ClanBankDialog.ClanBankDialog>(DisplayMode.Independent, true).Init();
                }
                simpleDialog.InitOkDialog(title, message, buttonKey);
                simpleDialog.OnOkCallback += action;
            }
            // Runs in every branch, including after a successful upgrade, so the message dialog
            // stays on its own.
            this._guiManager.Close(this);
        }

        private void OnDestroy()
        {
            this._guiManager.TopChanged -= new Action<GuiControllerBase>(this.OnTopChanged);
            this.ClearPreviewRenderer();
        }

        private void OnTopChanged(GuiControllerBase controller)
        {
            // The renderer sits outside the dialog's hierarchy, so it is hidden while another
            // controller is on top and shown when this dialog is top again; nothing changes
            // without a game state.
            if (this._previewRenderer != null && GameStateManager.GameState != null)
            {
                this._previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        private void ClearPreviewRenderer()
        {
            // Guarded so the calls from InitializePreview, Close and OnDestroy do nothing once the
            // renderer is gone.
            if (this._previewRenderer != null && this._previewRenderer.gameObject != null)
            {
                UnityEngine.Object.Destroy(this._previewRenderer.gameObject);
                this._previewRenderer = null;
            }
        }
    }
}
