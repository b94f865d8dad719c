using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// Information on a building of the map: its name, level, description, its current details
	/// and a 3D preview of it, which shows only while this dialog is the top one.
	/// </summary>
	public class InfoDialog : GuiController
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private Text _levelLabel;
		[SerializeField]
		private Text _description;
		[SerializeField]
		private VerticalLayoutGroup _detailsContainer;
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

		private IMapItemModel _model;
		private PreviewRenderer _previewRenderer;

		public void Init(IMapItemModel model)
		{
			ClearContent();
			_guiManager.TopChanged -= OnTopChanged;
			_guiManager.TopChanged += OnTopChanged;
			_model = model;

			_title.text = Locale.TryGet(model.MapItemDef.name).ToUpperInvariant();
			// Levels are zero-based: a model at Level 2 shows level 3.
			_levelLabel.text = string.Format(Locale.TryGet("formated_level").ToUpperInvariant(), model.Level + 1);
			_description.text = Locale.TryGet(model.MapItemDef.desc);

			foreach (var detail in model.GetDetailsInfo(false))
			{
				var entry = _detailsItemPrefab.InstantiateInParent<InfoDetailsElement>(_detailsContainer.transform, false);
				entry.Init(detail, _spritesMap);
			}

			_previewRenderer = _previewRendererPrefab.InstantiateInParent<PreviewRenderer>();
			_previewRenderer.Init(model.GetPrefabId(), _imageRect, _previewItemRotation, false,
			                      visible => _spinner.SetActive(visible), previewObject => ShowPreview());
		}

		protected override void OnOpened()
		{
			ShowPreview();
		}

		/// <summary>
		/// Runs when the preview loads and when the dialog opens; the second of them shows it.
		/// </summary>
		private void ShowPreview()
		{
			if (_isDialogOpened && _previewRenderer != null)
			{
				_previewRenderer.Show(true);
				_spinner.SetActive(!_previewRenderer.IsLoaded);
			}
		}

		private void OnTopChanged(GuiControllerBase controller)
		{
			if (_previewRenderer != null)
			{
				_previewRenderer.gameObject.SetActive(controller == this);
			}
		}

		private void ClearContent()
		{
			_detailsContainer.transform.RemoveAllChildren();
			ClearPreviewRenderer();
		}

		private void ClearPreviewRenderer()
		{
			if (_previewRenderer != null)
			{
				Destroy(_previewRenderer.gameObject);
				_previewRenderer = null;
			}
		}

		public void OnCloseClicked()
		{
			Close();
		}

		public override void Dispose()
		{
			_guiManager.TopChanged -= OnTopChanged;
			ClearPreviewRenderer();
			_model = null;
			base.Dispose();
		}
	}
}
