/*
 * Places a price label and a popup for one global-map cell on shared UI canvases and keeps both
 * pinned to the cell's screen position. ShowCellPrice and GetPopup create the widgets and turn the
 * component on, and Update then projects the cell's world position through the global-map camera
 * every frame. HideCellPrice and HidePopup destroy their widget, and the component turns itself
 * off only once both are gone, so per-frame work runs only while something is shown. The
 * positioning relies on the camera that Start fetches.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Views.Behaviours;
using Rambo.Utils;
using Rambo.Tutorial;
using Rambo.Models;

namespace Rambo.GlobalMap
{
	public class CellMenuManager : MonoBehaviour
	{
		[SerializeField]
		private Color _normalColor;
		[SerializeField]
		private Color _lackColor;
		[SerializeField]
		private GameObject _pricePrefab;
		[SerializeField]
		private GameObject _cellPopupPrefab;

		// Влияет на обновление позиции
		private GameObject _price;
		private CanvasGroup _priceCanvasGroup;

		private Gui.Controllers.Elements.CellPopup _popup;

		private Common.GameCamera _gameCamera;

		private Camera _globalCamera;


		private Gui.Canvases.DynamicCanvas _dynamicCanvas;

		protected Gui.Canvases.DynamicCanvas DynamicCanvas
		{
			get
			{
				// The DynamicCanvas singleton is looked up on first access and cached after that.
				_dynamicCanvas = _dynamicCanvas ?? Gui.Canvases.DynamicCanvas.Instance;
				return _dynamicCanvas;
			}
		}
		
		
		private void Start()
		{
			// The component starts disabled, so Update does no work until a widget exists.
			enabled = false;
			_gameCamera = Common.CameraManager.Instance.GetCamera(Common.CameraType.GlobalMap);
			_globalCamera = _gameCamera.camera;
		}

		public void ShowCellPrice(PlayerResources cellCost, bool isEnough)
		{
			enabled = true;
			if (_price == null)
			{
				
				// Only the first call creates the label. Later calls reuse it and refresh only its
				// text and colour.
				_price = _pricePrefab.InstantiateInParent(DynamicCanvas.GlobalPersistentContainer);
				
				_priceCanvasGroup = _price.GetComponentInChildren<CanvasGroup>(true);

				_price.name = transform.name;
				var priceRect = (RectTransform) _price.transform;
				// Zero anchors make the anchoredPosition set in UpdatePrice an offset from the
				// parent's lower-left corner.
				priceRect.anchorMax = priceRect.anchorMin = Vector2.zero;
				
				// The tutorial name is built from the cell object's name, which the label copied
				// just above.
				_price.GetComponent<SpecialButton>().TutorialName = "GlobalMapCellPrice_" + _price.name;

				// As first sibling, the label sits under the container's later children in draw
				// order.
				_price.transform.SetAsFirstSibling();
			}
			var priceText = _price.GetComponentInChildren<Text>(true);
			// Only the "bucks" resource is shown. It is cast to long before its digits are
			// grouped.
			priceText.text = Formatter.SplitNumber((long) cellCost.GetResource("bucks"));
			priceText.color = isEnough ? _normalColor : _lackColor;
			
			// The label is positioned at once, before the next Update runs.
			UpdatePrice();
		}

		public void FadeCellPrice(float opacity)
		{
			// Before a label exists this call does nothing.
			if (_priceCanvasGroup != null)
			{
				_priceCanvasGroup.alpha = opacity;
			}
		}

		public void HideCellPrice()
		{
			if (_price != null)
			{
				Destroy(_price);
			}
			_price = null;
			Disable();
		}

		
		private void Disable()
		{
			// The component stays enabled while either widget remains, because Update still has to
			// track it.
			if (_price == null && _popup == null)
			{
				enabled = false;
			}
		}
		
		public Gui.Controllers.Elements.CellPopup GetPopup()
		{
			enabled = true;
			// Each call creates a new popup in the temporary container and stores it as the popup
			// that is tracked.
			_popup = _cellPopupPrefab.InstantiateInParent<Gui.Controllers.Elements.CellPopup>(DynamicCanvas.GlobalTemporaryContainer);

			_popup.Init(transform.position, Vector3.zero, Vector3.zero);
			
			_popup.SetCanvasSize(DynamicCanvas.CanvasRect.size);

			var popupRect = _popup.transform as RectTransform;
			popupRect.anchorMax = popupRect.anchorMin = Vector2.zero;

			// The popup is positioned at once rather than waiting for the next Update.
			UpdatePopup();

			// The label's animation plays only above the lowest quality level (0), and only while
			// a label is shown.
			if (_price != null && QualitySettings.GetQualityLevel() > 0)
			{
				_price.GetComponent<Animation>().Play();
			}
			
			return _popup;

		}

		public void HidePopup()
		{
			if (_popup != null)
			{
				Destroy(_popup.gameObject);
			}
			_popup = null;
			Disable();
		}

		private void UpdatePopup()
		{
			if (_popup == null)
			{
				return;
			}
			var canvasPosition = Common.CameraManager.Instance.GetCanvasPosition(_globalCamera, transform.position);
			// The popup is scaled by the camera's UI ratio at the cell position, and it is placed
			// at the same canvas point as the label.
			var scale = _gameCamera.GetUIScaleRatio(transform.position);
			
			_popup.transform.localScale = Vector3.one * scale;
			((RectTransform) _popup.transform).anchoredPosition = canvasPosition;
			_popup.UpdatePosition();
		}

		private void UpdatePrice()
		{
			if (_price == null)
			{
				return;
			}
			var canvasPosition = Common.CameraManager.Instance.GetCanvasPosition(_globalCamera, transform.position);
			
			((RectTransform) _price.transform).anchoredPosition = canvasPosition;
		}

		private void Update()
		{
			
			UpdatePopup();
			UpdatePrice();
		}
		
		/// <summary>
		/// The widgets live under canvas containers, not under this object, so they must be
		/// destroyed here explicitly.
		/// </summary>
		private void OnDestroy()
		{
			HidePopup();
			HideCellPrice();
			_gameCamera = null;
			_globalCamera = null;
		}
	}
}
