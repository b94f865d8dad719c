/*
 * Shows the player's battle reports in a vertical carousel and serves as that carousel's cell
 * factory. Init loads the report list and wires a TouchOutsideHandler whose outside clicks are
 * forwarded to the caller's callback; the same handler is handed to every cell the panel creates.
 * The panel keeps at most one selected cell and clears it on drag or destroy. FitCellToScreen
 * scrolls the content so a chosen cell lies fully inside the viewport.
 */
using System;
using Elravan.Gui;
using Rambo.Gui.Carousel;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers.BattleReports
{
    public class BattleReportsPanel : MonoBehaviour, IBeginDragHandler, ICarouselFactory<BattleReport> {

        // ReSharper disable InconsistentNaming
        [SerializeField] private GameObject _cellPrefab;
        [SerializeField] private Text _emptyText;
		[SerializeField] private CarouselVerticalScroller _scroller;
		// ReSharper restore InconsistentNaming

		private Carousel<BattleReport> _carousel;

        private GuiManager _guiManager;
        private SharedLogic.ISharedLogic _sharedLogic;
        private DataCenter _dataCenter;
        private GameObject _battleReportInfoContainer;
        private Action _onPointerOutside;
        private TouchOutsideHandler _touchOutsideHandler;

        /// <summary>
        /// The only selected cell; Select and Unselect keep this to at most one.
        /// </summary>
        protected BattleReportCell _selectedCell;

        /// <summary>
        /// The handler is null if Init never ran, hence the check.
        /// </summary>
        private void OnDestroy() {
            Unselect();
            if (_touchOutsideHandler != null) {
                _touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
            }
        }

        public void Init(GuiManager guiManager, SharedLogic.ISharedLogic sharedLogic, DataCenter dataCenter,
                         GameObject battleReportInfoContainer, Action onPointerOutside) {
            
            _guiManager = guiManager;
            _sharedLogic = sharedLogic;
            _dataCenter = dataCenter;
            _battleReportInfoContainer = battleReportInfoContainer;
            _onPointerOutside = onPointerOutside;

            // The handler is added to this panel's own object, and the panel registers itself as a
            // host.
            _touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
            _touchOutsideHandler.OnPointerOutsideClick += OnPointerOutside;
            _touchOutsideHandler.AddHost(gameObject);

            var dataList = _dataCenter.BattleReportsManager.GetBattleReports();
			
			_scroller.Clear ();
			// The panel is passed as the factory, so the carousel obtains its cells from Create.
			_carousel = new Carousel<BattleReport>(_scroller, this, null);
			_carousel.Init(dataList);
            // The empty-list text shows only when there are no reports.
            _emptyText.enabled = dataList.Count == 0;
            // Moving to first sibling puts the panel first in its parent's order, so later
            // siblings draw over it.
            gameObject.transform.SetAsFirstSibling();
        }

		public ICarouselItem<BattleReport> Create() {
			// Cells are parented to the scroller content, the same children that FitCellToScreen
			// counts.
			var item = _cellPrefab.InstantiateInParent<BattleReportCell> (_scroller.Content.transform, false);
			item.SetEnvironment(_guiManager, _sharedLogic, _dataCenter, _battleReportInfoContainer, this, _touchOutsideHandler);
			return item;
		}

        public void Select(BattleReportCell cell) {
            // Any previous cell is deselected first, so selecting a new one never leaves two
            // selected.
            Unselect();
            _selectedCell = cell;
        }

        public void Unselect() {
            if (_selectedCell != null) {
                // Unselect(false) is called on the cell before the reference is dropped.
                _selectedCell.Unselect(false);
                _selectedCell = null;
            }
        }

        /// <summary>
        /// Starting a scroll drag clears the selection.
        /// </summary>
        public void OnBeginDrag (PointerEventData eventData) {
            Unselect ();
        }

        #region "padding panel"
        public void FitCellToScreen(BattleReportCell battleReportCell) {
            // The index stays -1 when the cell is not a child of the content, and it is passed on
            // as is.
            var index = -1;
            for (var i = 0; i < _scroller.Content.transform.childCount; i++) {
                var cell = _scroller.Content.transform.GetChild(i);
                if (battleReportCell.transform == cell) {
                    index = i;
                    break;
                }
            }

            FitCellToScreen(index);
        }

        public void FitCellToScreen(int index) {

            var scrollViewRect = (RectTransform) _scroller.transform;
            var contentRect = (RectTransform) _scroller.Content.transform;
            var cellHeight = ((RectTransform) _cellPrefab.transform).sizeDelta.y;
            var scrollHeight = scrollViewRect.rect.height;
            var contentHeight = contentRect.sizeDelta.y;
            var contentY = contentRect.anchoredPosition.y;
            
            // Positions count from the last child: itemTop = (childCount - index - 1) *
            // cellHeight, with every cell taken to have the prefab's height.
            var itemTop = (_scroller.Content.transform.childCount - index - 1) * cellHeight;
            var itemBottom = itemTop + cellHeight;

            // Subtracting contentHeight - scrollHeight - contentY turns content positions into
            // viewport positions. For example, 10 cells of 100, index 2, content 1000, viewport
            // 400 and contentY 500 give top 600 and bottom 700. The content then moves by 300 to
            // contentY 200, leaving the cell's bottom exactly on the viewport edge.
            var top = itemTop - (contentHeight - scrollHeight - contentY);
            var bottom = itemBottom - (contentHeight - scrollHeight - contentY);

            var offsetToScreenBorder = 0f;
            // A cell past the far edge is moved by its overflow and one before the near edge by
            // its negative top; a cell that already fits leaves the content unchanged.
            if (bottom > scrollHeight) {
                offsetToScreenBorder = bottom - scrollHeight;
            } else if (top < 0) {
                offsetToScreenBorder = top;
            }

            if(offsetToScreenBorder != 0) {
                contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, contentRect.anchoredPosition.y - offsetToScreenBorder);
            }
        }
        #endregion

        /// <summary>
        /// The clicked object is ignored; Init's callback is invoked and must not be null.
        /// </summary>
        public void OnPointerOutside(GameObject data) {
            _onPointerOutside();
        }
    }
}
