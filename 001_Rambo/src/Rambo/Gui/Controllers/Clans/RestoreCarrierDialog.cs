/*
 * Dialog in which clan members contribute bucks toward the clan carrier's cost and, once the clan
 * holds enough, buy it. Init takes the price from the definitions, listens to clan resource
 * changes to refresh the remaining amount, sets up the contribution input and starts a preview of
 * the clan base cell prefab. UpdateRemain swaps the contribution controls for the purchase
 * controls when nothing remains. When the clan map arrives, OnCarrierCreated closes the dialog and
 * moves to the carrier. The preview appears only once the dialog is open and the model has loaded.
 */
using Rambo.Common;
using Elravan.Gui;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class RestoreCarrierDialog : GuiController
    {
        [SerializeField]
        private GameObject _previewRendererPrefab;

        [SerializeField]
        private Button _contributeButton;

        [SerializeField]
        private Button _purchaseButton;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private GameObject _spinner;

        [SerializeField]
        private Vector3 _previewItemRotation;

        [SerializeField]
        private Text _price;

        [SerializeField]
        private Image _priceIcon;

        [SerializeField]
        private Text _remain;

        [SerializeField]
        private Image _remainIcon;

        [SerializeField]
        private CustomInputField _inputField;

        [SerializeField]
        private Text _contributeHint;

        [SerializeField]
        private Text _purchaseHint;

        [SerializeField]
        private SpritesMap _spritesMap;

        private PlayerResources _carrierPrice;
        private PreviewRenderer _previewRenderer;

        public void Init()
        {
            _guiManager.TopChanged += OnTopChanged;

            // Only the "bucks" entry of this price is displayed and used to compute the remaining
            // amount.
            _carrierPrice = PlayerResources.Create(_logic.Defs.clan.carrierCreationCost);
            _price.text = Formatter.SplitNumber(_carrierPrice["bucks"]);
            _remainIcon.sprite = _priceIcon.sprite = _spritesMap.GetSprite("bucks");

            // UpdateRemain removes this subscription itself once the remaining amount reaches 0.
            _logic.Clan.resources.ItemChanged += OnResourceChanged;
            UpdateRemain();

            // The contribute button starts desaturated because the input does not yet hold a
            // positive amount.
            GuiEffect.Desaturate(_contributeButton.gameObject, false);

            // The first cell flagged as a clan base supplies the preview prefab id; if there is
            // none, the id is null and an error is logged below.
            var cellId = _logic.Defs.globalMap.cells.Values
                .Where(cell => cell.IsClanBase())
                .Select(cell => cell.prefabId)
                .FirstOrDefault();

            // The pattern passed here matches any character that is not a digit.
            _inputField.SetAllowedChars("[^0-9]");
            // Removing before adding keeps exactly one handler even if Init runs more than once.
            _inputField.Changed -= OnContributionChanged;
            _inputField.Changed += OnContributionChanged;

            // The map is watched only while it is missing; its arrival is treated as the carrier
            // having been created.
            if (_logic.Clan.map == null)
            {
                _logic.Clan.mapChanged += OnCarrierCreated;
            }

            if (!string.IsNullOrEmpty(cellId))
            {
                InitializePreview(cellId);
            }
            else
            {
                Debug.LogError("Carrier preview prefab is not defined");
            }
        }

        private void InitializePreview(string prefabId)
        {
            ClearPreviewRenderer();
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>();
            _previewRenderer.Init(prefabId, _imageRect, _previewItemRotation, false, _spinner.SetActive, OnPreviewLoaded);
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
                _spinner.SetActive(!_previewRenderer.IsLoaded);
            }
        }

        private void ClearPreviewRenderer()
        {
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }

        public void OnContributeClicked()
        {
            int value = 0;
            // TryParse leaves 0 on empty or non-numeric text, which is then handled by the
            // non-positive branch.
            int.TryParse(_inputField.Text, out value);

            if (value <= 0)
            {
                _inputField.SetFocus();
                return;
            }

            int remain = GetRemainPrice();
            // The contribution is capped at what is still needed. For example, with 300 remaining
            // and 500 typed, 300 is donated.
            if (value > remain)
            {
                value = remain;
            }

            _inputField.Text = "0";

            var donate = new Dictionary<string, int>() { { "bucks", value } };

            // The spend callback passes the inverse of enough as DonateResources' second argument
            // and UpdateRemain as its completion callback. The final lambda closes this dialog if
            // the GUI manager has it open.
            ResourceSpendTool.Process(
                PlayerResources.Create(donate),
                _guiManager,
                _dataCenter.PlayerModel.GetResourcesCost,
                _dataCenter.PlayerModel.Resources,
                (enough, builders) =>
                {
                    _dataCenter.ClanManager.DonateResources(donate, !enough, UpdateRemain);
                },
                () => _guiManager.TryGet<RestoreCarrierDialog>((d) => d.Close()));
        }

        private void OnContributionChanged(string value)
        {
            int res = 0;
            int.TryParse(value, out res);

            // Zero, negative or unparsable text is reset to "0" and the contribute button is
            // dimmed.
            if (res <= 0)
            {
                _inputField.Text = "0";
                GuiEffect.Desaturate(_contributeButton.gameObject, false);
            }
            else
            {
                int remain = GetRemainPrice();
                // Typed amounts are clamped as the user types. For example, with 300 remaining,
                // typing 450 rewrites the field to 300.
                _inputField.Text = res <= remain ? res.ToString() : remain.ToString();

                GuiEffect.Reset(_contributeButton.gameObject);
            }
        }

        public void OnBuyCarrierClicked()
        {
            var myResources = PlayerResources.Create(_logic.Clan.resources);
            // The check uses the clan's resources against the full price, not the player's own.
            if (!myResources.IsEnough(_carrierPrice))
            {
                _guiManager.ShowAlert(Elravan.Locale.Locale.TryGet("create_carrier_not_enough_resources"));
                return;
            }

            // Disabling the button blocks repeated requests. The dialog then waits for mapChanged
            // to call OnCarrierCreated.
            _purchaseButton.interactable = false;
            _dataCenter.ClanManager.CreateCarrier();
        }

        public override void Close()
        {
            ClearPreviewRenderer();
            base.Close();
        }

        private int GetRemainPrice()
        {
            // The clan's resources are subtracted from the price and the bucks result is clamped
            // at 0. For example, a price of 1000 against 1200 held gives -200, shown as 0.
            return Math.Max(0, (_carrierPrice - PlayerResources.Create(_logic.Clan == null ? null : _logic.Clan.resources))["bucks"]);
        }

        private void UpdateRemain()
        {
            int remain = GetRemainPrice();

            _remain.text = Formatter.SplitNumber(remain);

            // With nothing left to contribute, the dialog switches to purchase mode and stops
            // listening, so later resource changes no longer update the remaining amount.
            if (remain <= 0)
            {
                _inputField.gameObject.SetActive(false);
                _contributeButton.gameObject.SetActive(false);
                _purchaseButton.gameObject.SetActive(true);
                _purchaseButton.interactable = true;
                _contributeHint.gameObject.SetActive(false);
                _purchaseHint.gameObject.SetActive(true);

                _logic.Clan.resources.ItemChanged -= OnResourceChanged;
            }
        }

        private void OnResourceChanged(string res, int? value)
        {
            UpdateRemain();
        }

        private void OnTopChanged(GuiControllerBase controller)
        {
            if (_previewRenderer != null && GameStateManager.GameState != null)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        private void OnCarrierCreated(MapData map)
        {
            // Unsubscribing first stops a later map change from closing and navigating a second
            // time.
            _logic.Clan.mapChanged -= OnCarrierCreated;
            Close();

            // The success alert is shown in the callback passed to GoToOurCarrier.
            GameStateManager.GoToOurCarrier(() =>
                {
                    _guiManager.ShowAlert(Elravan.Locale.Locale.TryGet("clan_carrier_built"));
                });
        }

        private void OnDestroy()
        {
            // Clan may be null here, so the clan subscriptions are removed only when it exists.
            if (_logic.Clan != null)
            {
                _logic.Clan.mapChanged -= OnCarrierCreated;
                _logic.Clan.resources.ItemChanged -= OnResourceChanged;
            }

            _guiManager.TopChanged -= OnTopChanged;

            ClearPreviewRenderer();
        }
    }
}
