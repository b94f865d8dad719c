/*
 * Finds and previews a swap partner while a map item is dragged. HandleDrag reads the dragged
 * view's cell and picks the one movable item whose square the dragged square covers or is covered
 * by. It then works out where that item would go and drives a SwapTransition on its view that
 * flies it there. The transition is cancelled or redirected as the candidate or its target
 * changes. Swap commits the last valid pair to the map model. Only items whose def has no slot
 * type are considered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo.defData;
using UnityEngine;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Common;

namespace Rambo.Views.Behaviours
{
	public class SwapDragManager
	{
		private readonly DataCenter _dataCenter;
		private readonly IMapItemView _draggingView;
		private readonly ObstaclesController _obstaclesController;
		private readonly Dictionary<string, MapItemDef> _mapItemDefs;
		private readonly IMapItemModel _draggingModel;
		private readonly int _size;

		private IMapItemModel _swapModel;
		private Vector2? _swapPos;
		private int _x;
		private int _y;

		private readonly IEnumerable<IMapItemModel> _cachedItems;
		
		public SwapDragManager(DataCenter dataCenter, IMapItemView draggingView)
		{
			if (draggingView == null)
			{
				throw new System.ArgumentNullException("draggingView");
			}

			_dataCenter = dataCenter;
			_obstaclesController = _dataCenter.MapModel.GetObstaclesMap();
			_draggingView = draggingView;
			_mapItemDefs = _dataCenter.Defs.mapItems;
			_draggingModel = draggingView.Model;
			// Footprints are squares with this many cells per side.
			_size = _mapItemDefs[_draggingModel.DefId].size;

            // The Where filter is deferred, so it is re-applied each time the sequence is
            // enumerated.
            _cachedItems = _dataCenter.MapModel.GetMapItems()
                .Where(m => _mapItemDefs[m.DefId].slotType == null);
		}

		public void HandleDrag()
		{
			_x = (int)_draggingView.CurrentPosition.x;
			_y = (int)_draggingView.CurrentPosition.y;

			var swapModel = GetSwapModel();
			var swapPos = GetSwapPosition(swapModel);

			// A candidate with nowhere to go is dropped, so no swap is offered.
			if (swapPos == null)
			{
				swapModel = null;
			}

			// When the candidate changes, the old preview is cancelled, which returns that item to
			// its model coords.
			if (_swapModel != null
				&& swapModel != _swapModel)
			{
				if (_swapTransition != null)
				{
					_swapTransition.Cancel();
					UnityEngine.Object.Destroy(_swapTransition);
				}

				_swapTransition = null;
			}

			if (swapModel != null)
			{
				if (_swapTransition != null)
				{
					if (swapModel == _swapModel)
					{
						// Same candidate with a new target cell: the running transition is
						// retargeted rather than restarted.
						if (_swapPos != swapPos)
						{
							_swapTransition.Redirect(swapPos.Value);
						}
					}
				}
				else
				{
					var swapView = _dataCenter.MapView.GetMapItemView(swapModel.ItemId);
					_swapTransition = (swapView as MonoBehaviour).gameObject.AddComponent<SwapTransition>();
					_swapTransition.Launch(swapView, swapPos.Value);
				}
			}

			_swapModel = swapModel;
			_swapPos = swapPos;
		}

		/// <summary>
		/// Returns the single swap candidate, or null. The swap is voided by an item that only
		/// partly overlaps the dragged square, by an immovable enclosed item, or by a second
		/// enclosed item. Example: a size 2 item dragged to (4,4) encloses a size 1 item at (5,4);
		/// if a second size 1 item at (4,5) is also enclosed, the result is null.
		/// </summary>
		private IMapItemModel GetSwapModel()
		{
			IMapItemModel model = null;
			foreach (var mapItemModel in _cachedItems)
			{
				if (mapItemModel.ItemId == _draggingModel.ItemId)
				{
					continue;
				}

				int x2, y2, size2;
				x2 = (int) mapItemModel.Coords.x;
				y2 = (int) mapItemModel.Coords.y;
				size2 = _mapItemDefs[mapItemModel.DefId].size;

				if (Contains(_x, _y, _size, x2, y2, size2))
				{
					if (!_mapItemDefs[mapItemModel.DefId].canMove
					    || model != null)
					{
						return null;
					}

					model = mapItemModel;

					// With equal sizes only one item can match, so the scan stops early.
					if (_size == size2)
					{
						return model;
					}
				}
				else if (Intersects(_x, _y, _size, x2, y2, size2))
				{
					return null;
				}
			}

			return model;
		}

 		private Vector2? GetSwapPosition(IMapItemModel swapItem)
		{
			if (swapItem == null)
			{
				return null;
			}

			var swapSize = _mapItemDefs[swapItem.DefId].size;
			var delta = _size - swapSize;

			// Equal sizes simply trade places: the partner takes the dragged item's old cell.
			if (delta == 0)
			{
				return _draggingModel.Coords;
			}
			else if (delta > 0)
			{
				// Dragged item is larger: try every placement of the smaller square inside the old
				// footprint, in x-major order, and take the first that does not overlap the
				// dragged item's new square. Example: sizes 3 and 1 give delta 2 and nine
				// candidate cells.
				for (var x = 0; x <= delta; x++)
				{
					for (var y = 0; y <= delta; y++)
					{
						var x1 = (int)_draggingModel.Coords.x + x;
						var y1 = (int)_draggingModel.Coords.y + y;

						if (Intersects(_x, _y, _size, x1, y1, swapSize))
						{
							continue;
						}

						var pos = new Vector2(x1, y1);

						return pos;
					}
				}

				// this string is unreachable, but helps to detect bugs easier
				throw new System.Exception("Could not fit smaller object in freed up space?!");
			}
			else if (delta < 0)
			{
				// Dragged item is smaller: offsets run from 0 down to delta, so each candidate
				// square still covers the dragged item's old cell while extending left and down.
				for (var x = 0; x >= delta; x--)
				{
					for (var y = 0; y >= delta; y--)
					{
						var x1 = (int)_draggingModel.Coords.x + x;
						var y1 = (int)_draggingModel.Coords.y + y;

						if (!IsInBounds(x1, y1, swapSize))
						{
							continue;
						}

						if (Intersects(_x, _y, _size, x1, y1, swapSize)
							|| !IsVacant(x1, y1, swapSize, new[] { swapItem.ItemId, _draggingModel.ItemId }))
						{
							continue;
						}

                        // Each Vector3 packs an item's x, y and size, so the obstacles check
                        // ignores both swapping items' current squares.
                        var exceptionUnits = new[]{
                            new Vector3(swapItem.Coords.x, swapItem.Coords.y, swapItem.Size),
                            new Vector3(_draggingModel.Coords.x, _draggingModel.Coords.y, _draggingModel.Size)
                        };
                        if (!_obstaclesController.IsVacantPlace(x1, y1, swapSize, exceptionUnits)){
                            continue;
                        }

						var pos = new Vector3(x1, y1);

						return pos;
					}
				}
			}

			return null;
		}

		private bool IsInBounds(int x, int y, int size)
		{
			var b = _dataCenter.MapModel.GetBuildLocationBounds();
			// Grid y maps to the bounds' z axis. The square must lie within min and max, inclusive
			// of the max edge; for example, max.x 10 accepts x 8 with size 2.
			var result = b.max.x < x + size || b.max.z < y + size || b.min.x > x || b.min.z > y;

			return !result;
		}

		private bool IsVacant(int x, int y, int size, int[] exceptions)
		{
			foreach (var mapItemModel in _cachedItems)
			{
				if (exceptions.Contains(mapItemModel.ItemId))
				{
					continue;
				}

				if (Intersects(x, y, size, (int)mapItemModel.Coords.x, (int)mapItemModel.Coords.y, _mapItemDefs[mapItemModel.DefId].size))
				{
					return false;
				}
			}

			return true;
		}

		private bool Intersects(int x1, int y1, int s1, int x2, int y2, int s2)
		{
			// Squares are half-open, so touching edges do not count: (0,0,2) and (2,0,1) already
			// fail the first test.
			if (x1 + s1 <= x2) return false;
			if (x2 + s2 <= x1) return false;
			if (y1 + s1 <= y2) return false;
			if (y2 + s2 <= y1) return false;

			return true;
		}

		private bool Contains(int x1, int y1, int s1, int x2, int y2, int s2)
		{
			// True when either square fully encloses the other, with edges allowed to coincide;
			// equal squares match both ways.
			return (x1 <= x2 && y1 <= y2 && x1 + s1 >= x2 + s2 && y1 + s1 >= y2 + s2)
				|| (x2 <= x1 && y2 <= y1 && x2 + s2 >= x1 + s1 && y2 + s2 >= y1 + s1);
		}

		public bool IsSwapAvailable()
		{
			return _swapModel != null;
		}

		private SwapTransition _swapTransition;

		/// <summary>
		/// Call only when IsSwapAvailable is true, because _swapModel and _swapPos are read without
		/// checks. Finishing first snaps the preview to its destination before the model swap is
		/// applied.
		/// </summary>
		public void Swap()
		{
			if (_swapTransition != null)
			{
				_swapTransition.Finish();
				UnityEngine.Object.Destroy(_swapTransition);
			}
			_swapTransition = null;

			_dataCenter.MapModel.SwapMapItems(_draggingModel.ItemId, _x, _y, _swapModel.ItemId, (int) _swapPos.Value.x, (int) _swapPos.Value.y);
		}
	}
}
