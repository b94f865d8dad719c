/*
 * Shows a dialog with a 3D preview of the default deploy unit for the clan base location, along
 * with the player's remaining war attacks and the attacks granted per war stage. Init subscribes
 * to GUI top changes, reads the definitions, starts loading the preview and fills the text labels.
 * The preview is shown only once the dialog is open and the model has loaded: both OnOpened and
 * OnPreviewLoaded call ShowPreview, which returns early while the dialog is closed. While another
 * controller is on top, the preview object is hidden, and closing or destroying the dialog removes
 * the renderer.
 */
using Rambo.Battle.Visualization;
using Rambo.Common;
using Elravan.Gui;
using Rambo.Gui;
using Rambo.Models;
using lanvetor.rambo.defData;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class DeployTransportDialog : GuiController
    {
        [SerializeField]
        private GameObject _previewRendererPrefab;

        [SerializeField]
        private RectTransform _imageRect;

        [SerializeField]
        private GameObject _spinner;

        [SerializeField]
        private Vector3 _previewItemRotation;

        [SerializeField]
        private Text _availableValue;

        [SerializeField]
        private Text _scoutCount;

        [SerializeField]
        private Text _firstPeriodCount;

        [SerializeField]
        private Text _secondPeriodCount;

        private PreviewRenderer _previewRenderer;

        public void Init(DeployTransportModel model)
        {
            _guiManager.TopChanged += OnTopChanged;

            // The clan base cell comes from the first level of the "lockedArea" map item
            // definition. First throws if that list is empty, and each dictionary lookup here
            // throws on a missing key.
            var cell = ((LockedAreaLevelDef)_logic.Defs.mapItems["lockedArea"].levels.First()).clanBaseLocation;
            // The chain runs from cell to location, to deploy type, to deploy definition; the
            // definition's defaultType names the prefab to preview.
            var defDeploy = _logic.Defs.deploy[_logic.Defs.locations[cell].deployType];
            InitializePreview(defDeploy.defaultType);

            _scoutCount.text = Elravan.Locale.Locale.TryGet("scout_helicopters");
            _firstPeriodCount.text = "+" + _logic.Defs.clan.war.stages["firstPeriod"].attacks;
            _secondPeriodCount.text = "+" + _logic.Defs.clan.war.stages["secondPeriod"].attacks;

            int attackLeft = 0;
            lanvetor.rambo.clanData.ClanWarMember member = null;

            // Every link must exist and the player must be a war member with attacksLeft,
            // otherwise the label shows 0. For example, when the clan is not at war the count
            // stays 0.
            if (_logic.Clan != null && _logic.Clan.war != null && _logic.Clan.war.members != null && _logic.Clan.war.members.TryGetValue(_logic.Data.self.userId, out member) && member.attacksLeft != null)
            {
                // attacksLeft is indexed by the current war stage, so only attacks for the active
                // stage are shown.
                attackLeft = member.attacksLeft[_logic.Clan.war.stage];
            }

            _availableValue.text = attackLeft.ToString();
        }

        private void InitializePreview(string prefabId)
        {
            // Any existing renderer is destroyed first, so calling Init again does not leave an
            // orphaned preview object behind.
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
            // Returning early here is harmless because the other trigger (open or load) calls
            // ShowPreview again later.
            if (!_isDialogOpened)
            {
                return;
            }

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);

                // Idle plays only when the preview has an animator that defines that animation;
                // static models are shown as they are.
                var animator = _previewRenderer.PreviewGameObject.GetComponentInChildren<AnimatorBase>();

                if (animator != null && animator.HasAnimation(AnimationType.Idle))
                {
                    animator.PlayAnimation(AnimationType.Idle);
                }

                // The spinner stays visible while the model is still loading.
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

        public void OnCloseClicked()
        {
            // The renderer is destroyed before closing, so its preview object does not outlive the
            // dialog.
            DestroyPreviewRenderer();
            _guiManager.Close(this);
        }

        private void DestroyPreviewRenderer()
        {
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }

        private void OnTopChanged(GuiControllerBase controller)
        {
            // While another controller covers this dialog, the separately instantiated preview
            // would otherwise stay visible, so it is toggled to match whether this dialog is on
            // top.
            if (_previewRenderer != null && GameStateManager.GameState != null)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the GUI manager from calling back into a destroyed dialog.
            _guiManager.TopChanged -= OnTopChanged;
            DestroyPreviewRenderer();
        }
    }
}
