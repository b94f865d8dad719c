/*
 * Shows read-only details for one research item: localized title, level, description, a list of
 * detail rows, and a 3D preview. A separately instantiated PreviewRenderer draws that preview into
 * _imageRect. The preview appears only once the dialog is open, whether loading or opening
 * finishes last, and is hidden while another controller is on top. Back runs the caller's callback
 * and then closes, and both closing and destruction destroy the renderer.
 */
using System;
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class ResearchItemInfoDialog : GuiController
    {
        [SerializeField] private Vector3 _previewItemRotation;

        [SerializeField] private Text _title;
        [SerializeField] private Text _levelLabel;
        [SerializeField] private Text _description;
        [SerializeField] private VerticalLayoutGroup _detailsContainer;

        [SerializeField] private GameObject _detailsItemPrefab;
        [SerializeField] private GameObject _previewRendererPrefab;

        [SerializeField] private RectTransform _imageRect;
        [SerializeField] private GameObject _spinner;

        [SerializeField] private SpritesMap _spritesMap;

        private PreviewRenderer _previewRenderer;
        /// <summary>
        /// Run on Back; the research dialog passes a callback that reopens itself on the remembered
        /// tab.
        /// </summary>
        private Action _prevDialogCallback;

        /// <summary>
        /// showBonus is forwarded as GetDetails' second argument while the first stays false; the
        /// upgrade dialog passes true, false instead.
        /// </summary>
        public void Init(InfoDialogEntry entry, Action backCallback = null, bool showBonus = false)
        {
            _guiManager.TopChanged += OnTopChanged;

            _prevDialogCallback = backCallback;

            int level = entry.Level;

            _title.text = Locale.Locale.TryGet(entry.Name).ToUpperInvariant();
            // entry.Level is zero-based, so level 0 is displayed as level 1.
            _levelLabel.text = Locale.Locale.TryGet("formated_level", level + 1).ToUpperInvariant();
            _description.text = Locale.Locale.TryGet(entry.Desc);

            InitializeDetails(entry.GetDetails(false, showBonus));
            InitializePreview(entry);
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
            // The renderer is created without a parent, outside the dialog's hierarchy, so it has
            // to be destroyed explicitly in Close and OnDestroy.
            _previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>((Transform)null, false);
            {
                _previewRenderer.Init(entry.PrefabId,
                                            _imageRect,
                                            _previewItemRotation,
                                            entry.Rotatable,
                                            _spinner.SetActive,
                                            OnPreviewLoaded);
            }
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
            // Both OnOpened and the load callback call this, so the preview is shown after
            // whichever of the two happens last.
            if (!_isDialogOpened)
            {
                return;
            }

            if (_previewRenderer != null)
            {
                _previewRenderer.Show(true);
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

        public override void Close()
        {
            DestroyPreviewRenderer();

            base.Close();
        }

        private void OnDestroy()
        {
            _guiManager.TopChanged -= OnTopChanged;
            _prevDialogCallback = null;

            DestroyPreviewRenderer();
        }

        /// <summary>
        /// Keeps the preview active only while this dialog is the top controller; nothing is
        /// toggled while no game state exists.
        /// </summary>
        private void OnTopChanged(GuiControllerBase controller)
        {
            if (_previewRenderer != null && GameStateManager.GameState != null)
            {
                _previewRenderer.gameObject.SetActive(controller == this);
            }
        }

        private void DestroyPreviewRenderer()
        {
            // Clearing the field lets Close and a later OnDestroy both call this without repeating
            // the Destroy.
            if (_previewRenderer != null && _previewRenderer.gameObject != null)
            {
                Destroy(_previewRenderer.gameObject);
                _previewRenderer = null;
            }
        }
    }
}
