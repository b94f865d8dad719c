/*
 * Keeps the 3D global map in step with the game's map and player models: it takes a loaded map
 * GameObject, paints a fog-of-war state for each grid cell, shows price bubbles on buyable cells
 * and keeps one item view per cell id in _views. Model and player events (item created, destroyed
 * or changing owner, resource and headquarters level changes, finished missions) lead into
 * HandleCell and HandleAllCells, which work out each cell's state and then call FogOfWar.Apply.
 * Init must run first. The cells are only processed once the model has raised GlobalMapInitialized
 * and the FogOfWar component is present, and whichever of the two comes last starts that pass.
 * Clicks from item views, from the placement component or from OnClick(Vector2) end in a fog
 * selection, an alert or a purchase popup. Item views are built in a callback after the prefab
 * asset loads, so _views can lag behind AddGlobalMapItem calls.
 */
using System;
using System.Collections.Generic;
using Elravan.Audio;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Battle;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Elravan.Server;
using lanvetor.rambo.defData;
using lanvetor.rambo.vector;
using UnityEngine;
using Rambo.Views;
using Object = UnityEngine.Object;
using CameraType = Rambo.Common.CameraType;
using System.Linq;
using Assets.Scripts.Rambo.Common;
using Elravan.Common.Resources;
using Elravan.Resources;
using Rambo.Views.Common;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// InitGlobalMap registers this instance as the listener of the map's LevelEventHandler.
	/// </summary>
	public class GlobalMapView : IDisposable, IClickEventListener
	{
		/// <summary>
		/// Resource path of the template that AddGlobalMapItem instantiates for every item view,
		/// whatever the cell type.
		/// </summary>
		private const string _mainPrefabName = "Common/GlobalItemBase";

		/// <summary>
		/// When not null, OnClick returns before raising OnCellClick for any other cell id; null
		/// lets every cell through.
		/// </summary>
		public string ClickableCell { get; set; }

		/// <summary>
		/// Raised at the end of InitGlobalMap, after the map has been disabled and the cells have
		/// possibly been initialized.
		/// </summary>
		public event Action Initialized;
		/// <summary>
		/// Each item view is subscribed with this event's handlers as they stand when the view is
		/// created, because the delegate value is combined into the view's event at that moment.
		/// </summary>
		public event Action<string, bool> MenuStatusChanged;
		/// <summary>
		/// Raised for every click that passes the ClickableCell filter, even when no cell exists at
		/// the clicked coordinates and the id is null or empty.
		/// </summary>
		public event Action<string> OnCellClick;

		private readonly GlobalMapModel _mapModel;
		private readonly DataCenter _dataCenter;
		private readonly GuiManager _guiManager;
		private readonly GlobalViewFactory _viewFactory;

		/// <summary>
		/// Re-initialized each time SetEnabled switches the map on; null when the map object lacks
		/// the component.
		/// </summary>
		private SetLightmapPerPrefab _lightMapSettings;

		private GameObject _globalMap;
		private FogOfWar _fogOfWar;
		private GlobalMapItemPlacement _cellPlacement;
		/// <summary>
		/// Grid coordinates of the selected cell, or null; SetSelectedCell compares against it to
		/// skip fog work when the selection is unchanged.
		/// </summary>
		private Vector2? _selectedCell;
		/// <summary>
		/// One view per cell id; AddGlobalMapItem replaces an existing entry, and
		/// DestroyMapItemView removes it or defers removal while an effect is queued.
		/// </summary>
		private readonly Dictionary<string, GlobalMapItemView> _views = new Dictionary<string, GlobalMapItemView>();
		/// <summary>
		/// Cells painted Selected as openable from the current selection; drained and set back to
		/// Unavailable (unless Open) on the next selection change.
		/// </summary>
		private Queue<Vector2> _higlitedCells = new Queue<Vector2>();
		private readonly EffectsController _effectsController;
		/// <summary>
		/// Grid coordinates of cells that currently show a price bubble, kept free of duplicates by
		/// AddPriceCell so a zoom change can refade each bubble.
		/// </summary>
		private readonly List<Pair<int, int>> _priceCells = new List<Pair<int, int>>();

		/// <summary>
		/// Set only by the model's GlobalMapInitialized event; gates full cell passes, neighbour
		/// updates and the price refresh on resource changes.
		/// </summary>
		private bool _globalMapInitialized;
		/// <summary>
		/// Set by clicks on item views or cells; the placement Click handler clears the selection
		/// unless the flag was set, then resets it for the next click.
		/// </summary>
		private bool _isValidClick;

		private GameCamera _globalMapCamera;

		/// <summary>
		/// FogData component of the map object, re-initialized when the map is enabled; null if the
		/// object has none.
		/// </summary>
		public FogData FogData { get; private set; }

		/// <summary>
		/// Subscribes to player and mission events here; Init adds the map model subscriptions and
		/// Dispose removes these three.
		/// </summary>
		public GlobalMapView(DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
		{
			_mapModel = dataCenter.GlobalMapModel;
			_dataCenter = dataCenter;
			_guiManager = guiManager;

			_dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
			_dataCenter.PlayerModel.HeadquarterLevelChanged += HandleAllCells;
			_dataCenter.Missions.ProcessedMissionComplete += OnProcessedMissionComplete;

			_viewFactory = new GlobalViewFactory(dataCenter, _guiManager, tickScheduler);
			_effectsController = new EffectsController();
		}

		/// <summary>
		/// Returns null when no view exists for the id.
		/// </summary>
		public GlobalMapItemView GetItem(string cellId)
		{
			GlobalMapItemView item;
			_views.TryGetValue(cellId, out item);
			return item;
		}

		/// <summary>
		/// Call once with the loaded map; a second call would add every model handler again. The
		/// model events are hooked before InitGlobalMap so item events raised during it are
		/// handled.
		/// </summary>
		public void Init(GameObject globalMap)
		{
			_mapModel.MapItemCreated += CreateMapItemView;
			_mapModel.MapItemDestroyed += DestroyMapItemView;
			_mapModel.GlobalMapInitialized += OnGlobalMapInitialized;
			_mapModel.MapItemOwnerChanged += OnGlobalMapItemOwnerChanged;

			InitGlobalMap(globalMap);

			SetupCamera();
		}

		/// <summary>
		/// Clears the fog selection and also the selection shared through MapItemBase.
		/// </summary>
		public void ClearSelection()
		{
			SetSelectedCell(null);
			MapItemBase.ClearSelection();
		}

		public void SetEnabled(bool enabled)
		{
			// Exits when the parent's active state already matches, so FogData and lightmaps are
			// re-initialized only on a real switch from off to on; the map object must have a
			// parent.
			if (_globalMap == null || _globalMap.transform.parent.gameObject.activeSelf == enabled)
			{
				return;
			}

			if (enabled)
			{
				if (FogData != null)
				{
					FogData.Initialize();
				}

				if (_lightMapSettings != null)
				{
					_lightMapSettings.Initialize();
				}
			}

			_globalMap.transform.parent.gameObject.SetActive(enabled);
		}

		/// <summary>
		/// Destroys the map object only; event subscriptions are removed in Dispose.
		/// </summary>
		public void Uninit()
		{
			if (_globalMap != null)
			{
				Object.Destroy(_globalMap);
			}
		}

		private void SetupCamera()
		{
			var camera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
			// Any drag of the global map camera clears the fog selection, without touching the
			// MapItemBase selection.
			camera.DragStarted += () => SetSelectedCell(null);
		}

		private void InitGlobalMap(GameObject globalMap)
		{
			_globalMap = globalMap;
			if (_globalMap == null)
			{
				throw new Exception("Error initializing global map. Object is null");
			}

			// Components are read before TryInitializeCells because the cell pass needs both
			// _cellPlacement and _fogOfWar.
			GameObjectManager.Instance.MoveToParent(GoType.GlobalMap, _globalMap.transform);
			FogData = _globalMap.GetComponent<FogData>();
			_lightMapSettings = _globalMap.GetComponent<SetLightmapPerPrefab>();

			_globalMapCamera = CameraManager.Instance.GetCamera(CameraType.GlobalMap);
			_globalMapCamera.ZoomChanged += OnCameraZoomChanged;

			_cellPlacement = _globalMap.GetComponent<GlobalMapItemPlacement>();
			// Handles clicks that reach the placement component: when no item view or cell click
			// marked the click as valid, the selection is cleared; the flag is always reset
			// afterwards.
			_cellPlacement.Click += () =>
			{
				if (!_isValidClick)
				{
					ClearSelection();
				}

				_isValidClick = false;
			};
			_fogOfWar = _globalMap.GetComponent<FogOfWar>();

			// Does nothing if the model has not signalled initialization yet;
			// OnGlobalMapInitialized repeats the attempt later.
			TryInitializeCells();

			_globalMap.GetComponentInChildren<LevelEventHandler>().SetListener(this);

			// Global map loads level before we have all initial data
			SetEnabled(false);

			if (Initialized != null)
			{
				Initialized();
			}
		}

		/// <summary>
		/// Works out one cell's fog state: Open hides its price, Locked leaves it alone, anything
		/// else is Unavailable and may get a clan base check, a price bubble and an item view. Only
		/// SetCellState is called here, so callers must call FogOfWar.Apply afterwards.
		/// </summary>
		private void HandleCell(string cellId)
		{
			var cell = _dataCenter.Defs.globalMap.cells[cellId];
			var x = cell.coords.x;
			var y = cell.coords.y;
			if (!_cellPlacement.InBounds(x, y))
			{
				return;
			}

			CellState cellState;
			if (_mapModel.IsCellOpen(cellId))
			{
				cellState = CellState.Open;
				_cellPlacement.HideCellPrice(x, y);
				RemovePriceCell(cellId);
			}
			else if (_mapModel.IsCellLocked(cellId))
			{
				cellState = CellState.Locked;
			}
			else
			{
				cellState = CellState.Unavailable;

				// A clan base cell may be opened through the model right here when the
				// headquarters level is high enough; this pass still marks it Unavailable.
				if (cell.IsClanBase())
				{
					checkClanBaseRestriction(new KeyValuePair<string, GlobalMapCellDef>(cellId, cell));
				}

				if (_mapModel.IsCellBuyable(cellId) && cell.cost != null)
				{
					var cost = PlayerResources.Create(cell.cost);
					_cellPlacement.ShowCellPrice(x, y, cost, _dataCenter.PlayerModel.IsResourcesEnough(cost));
					AddPriceCell(cellId);
				}

				// A view is created only once per cell; story cells also need their mission
				// condition met, and cells that already have a view refresh their bubble unless
				// the cell is a mine.
				if (cell.IsAlwaysDisplayable() || (cell.IsStory()) || cell.IsEquip())
				{
					if (!_views.ContainsKey(cellId))
					{
						var allow = true;
						if (cell.IsStory())
						{
							allow = _dataCenter.Missions.CheckCompleteMissionConditionForStoryCell(cell);
						}

						if (allow)
						{
							AddGlobalMapItem(cellId, cell, null);
						}
					}
					else if (!cell.IsMine())
					{
						_views[cellId].UpdateBubble();
					}
				}
			}

			_fogOfWar.SetCellState(x, y, cellState);
		}

		/// <summary>
		/// Grid overload used for the neighbours of a new item and for restoring selections;
		/// out-of-bounds coordinates and grid positions without a cell id are ignored.
		/// </summary>
		private void HandleCell(int x, int y)
		{
			if (!_cellPlacement.InBounds(x, y))
			{
				return;
			}

			var cellId = _mapModel.GetCellId(x, y);
			if (string.IsNullOrEmpty(cellId))
			{
				return;
			}

			HandleCell(cellId);
		}

		/// <summary>
		/// Called from InitGlobalMap and from OnGlobalMapInitialized, so whichever comes second
		/// sizes the fog to the placement grid and runs the first full pass.
		/// </summary>
		private void TryInitializeCells()
		{
			if (_globalMapInitialized && _fogOfWar != null)
			{
				_fogOfWar.Init(_mapModel, _cellPlacement.Width, _cellPlacement.Height);
				HandleAllCells();
			}
		}

		public EffectsController GetEffectsController()
		{
			return _effectsController;
		}

		/// <summary>
		/// Also the HeadquarterLevelChanged handler: each defined cell is processed, then the equip
		/// cells, then the fog is applied once.
		/// </summary>
		private void HandleAllCells()
		{
			if (_globalMapInitialized && _fogOfWar != null)
			{
				foreach (var cellKey in _dataCenter.Defs.globalMap.cells.Keys)
				{
					HandleCell(cellKey);
				}

				UpdateEquipCells();

				_fogOfWar.Apply();
			}
		}

		/// <summary>
		/// DeployEffects runs before the view is destroyed. When the player takes a cell that
		/// already has a view, the view is flagged for an effect, so DestroyMapItemView only marks
		/// it waiting and PlayEffects removes it later.
		/// </summary>
		private void OnGlobalMapItemOwnerChanged(string cellId, string playerId)
		{
			var cellItem = _mapModel.GetOpenCell(cellId);
			if (cellItem != null)
			{
				DeployEffects(cellId, cellItem);

				if (!cellItem.Def.IsAlwaysDisplayable() && cellItem.PlayerId == _dataCenter.PlayerModel.PlayerId)
				{
					DestroyMapItemView(cellId);
				}

				// A zone or mission held by someone else gets a view if it has none, then the
				// story cells are checked again because they can depend on these cells.
				if (cellItem.Def.IsZone() || cellItem.Def.IsMission())
				{
					if (cellItem.PlayerId != _dataCenter.PlayerModel.PlayerId)
					{
						if (!_views.ContainsKey(cellId))
						{
							AddGlobalMapItem(cellId, cellItem.Def, cellItem);
						}
					}

					UpdateStories();
				}
				else if (cellItem.Def.IsStory() || cellItem.Def.IsEquip())
				{
					// A change on a story or equip cell can affect other cells, so every cell is
					// processed again.
					HandleAllCells();
				}
			}
		}

		private void DeployEffects(string cellId, GlobalMapItem cellItem)
		{
			if (cellItem.PlayerId == _dataCenter.PlayerModel.PlayerId && _views.ContainsKey(cellId))
			{
				var view = GetItem(cellId);
				view.IsQueuedToPlayEffect = true;
			}
		}

		/// <summary>
		/// For each story cell, updates its fog state and, if the cell is open, builds its view
		/// again; AddGlobalMapItem replaces any existing view for that id.
		/// </summary>
		private void UpdateStories()
		{
			foreach (var cell in _dataCenter.Defs.globalMap.cells)
			{
				var def = cell.Value;
				if (def is GlobalMapCellStoryDef)
				{
					HandleCell(cell.Key);
					if (_mapModel.IsCellOpen(cell.Key))
					{
						var item = _mapModel.GetOpenCell(cell.Key);
						AddGlobalMapItem(cell.Key, def, item);
					}
				}
			}
		}

		/// <summary>
		/// Orders by the fog restriction's headquarters level, and a cell without a restriction
		/// counts as 0. Example: x needs level 3 and y has no restriction, so the result is 1 and x
		/// sorts after y.
		/// </summary>
		private int CompareEquipCells(string x, string y)
		{
			var xCell = _dataCenter.Defs.globalMap.cells[x];
			var yCell = _dataCenter.Defs.globalMap.cells[y];

			var xFogDef = 0;
			if (xCell.fogRestriction != null)
			{
				xFogDef = (int) xCell.fogRestriction.headquarterLevel;
			}

			var yFogDef = 0;
			if (yCell.fogRestriction != null)
			{
				yFogDef = (int) yCell.fogRestriction.headquarterLevel;
			}

			if (xFogDef > yFogDef) 
			{
				return 1;
			}

			if (xFogDef == yFogDef) 
			{
				return 0;
			}

			return -1;
		}

		/// <summary>
		/// Sorts the equip cells into open, buyable and locked. Open cells never taken over and all
		/// buyable cells get HandleCell. Only when none of these exist does the locked equip cell
		/// with the lowest headquarters level get a view or a bubble refresh. Example: locked cells
		/// at levels 5 and 2 leave only the level-2 cell shown.
		/// </summary>
		private void UpdateEquipCells()
		{
			var openCells = new List<string>();
			var buyableCells = new List<string>();
			var lockedCells = new List<string>();

			var hasUpdated = false;
			foreach (var cell in _dataCenter.Defs.globalMap.cells)
			{
				var def = cell.Value;

				if (def.IsEquip())
				{
					if (_mapModel.IsCellOpen(cell.Key))
					{
						openCells.Add(cell.Key);
					}
					else if (_mapModel.IsCellBuyable(cell.Key)) 
					{
						buyableCells.Add(cell.Key);
					}
					else if ( _mapModel.IsCellLocked(cell.Key) ) 
					{
						lockedCells.Add(cell.Key);
					}
				}
			}

			foreach (var cell in openCells)
			{
				var item = _dataCenter.GlobalMapModel.GetOpenCell(cell);
				if (item != null)
				{
					if (!item.IsEverTakeover)
					{
						HandleCell(cell);
						hasUpdated = true;
					}
				}
			}

			foreach (var cell in buyableCells)
			{
				HandleCell(cell);
				hasUpdated = true;
			}

			if (!hasUpdated && lockedCells.Count > 0)
			{
				// List.Sort is not stable, so among locked cells with equal levels the one picked
				// first is not fixed.
				lockedCells.Sort((x, y) => CompareEquipCells(x, y));
				var cell_id = lockedCells.First();
				var def = _dataCenter.Defs.globalMap.cells[cell_id];
				if( !_views.ContainsKey( cell_id ) )
				{
					AddGlobalMapItem(cell_id, def, null);
				}
				else
				{
					_views[cell_id].UpdateBubble();
				}
			}
		}

		private void OnGlobalMapInitialized()
		{
			_globalMapInitialized = true;
			TryInitializeCells();
		}

		/// <summary>
		/// While an effect is queued the view is only marked, and PlayEffects destroys it after the
		/// effect; otherwise it is disposed, destroyed and removed at once.
		/// </summary>
		private void DestroyMapItemView(string cellId)
		{
			if (!_views.ContainsKey(cellId))
			{
				return;
			}

			var view = _views[cellId];
			if (view.IsQueuedToPlayEffect)
			{
				view.IsWaitingForDisposal = true;
			}
			else
			{
				view.Dispose();
				Object.Destroy(view.gameObject);
				_views.Remove(cellId);
			}
		}

		/// <summary>
		/// Returns without a view when the cell has no prefab id, when a zone or mission item has
		/// neither an NPC map id nor a player map id, when the player owns the item and the cell is
		/// not always displayable, or when a clan base cell has no item.
		/// </summary>
		private void AddGlobalMapItem(string cellId, GlobalMapCellDef cellDef, GlobalMapItem item)
		{
			if (string.IsNullOrEmpty(cellDef.prefabId))
			{
				return;
			}

			if( item != null ) 
			{
				if (string.IsNullOrEmpty(item.NpcMapId) && item.PlayerMapId == null)
				{
					if (cellDef.IsZone() || cellDef.IsMission())
					{
						return;
					}
				}

				if (item.PlayerId == _dataCenter.PlayerModel.PlayerId && !cellDef.IsAlwaysDisplayable())
				{
					return;
				}
			}
			else 
			{
				if (cellDef.IsClanBase())
				{
					return;
				}
			}


			IResource<Object> goTemplate = ResourceStorage.Instance.Get<Object>(_mainPrefabName);
			// The asset arrives in a callback, so two requests for the same cell finish in load
			// order and the last one to finish replaces the earlier view.
			goTemplate.GetAsset( o =>
			{
				var gameObj = Object.Instantiate(o,
						_cellPlacement.GetCoords(cellDef.coords.x, cellDef.coords.y), Quaternion.identity) as GameObject;
				if( gameObj == null ) 
					return;
				GameObjectManager.Instance.MoveToParent(GoType.GlobalMap, gameObj.transform);
				gameObj.name = cellId;

				// If a view is still present after DestroyMapItemView (deferred for an effect),
				// the check below disposes and destroys it before the new view takes its slot.
				if (_views.ContainsKey(cellId))
				{
					DestroyMapItemView(cellId);
				}

				var view = _viewFactory.Create(gameObj, cellDef, item);
				// A view click with coordinates goes through the grid OnClick; a click without
				// coordinates counts as valid and only clears the fog selection.
				view.Clicked += coords =>
				{
					if (coords != null)
					{
						OnClick((int) coords.Value.x, (int) coords.Value.y);
					}
					else
					{
						_isValidClick = true;
						SetSelectedCell(null);
					}
				};
				view.MenuStatusChanged += MenuStatusChanged;
				if (_views.ContainsKey(cellId))
				{
					_views[cellId].Dispose();
					Object.Destroy(_views[cellId].gameObject);
					_views[cellId] = view;
				}
				else
				{
					_views.Add(cellId, view);
				}
			});
		}

		/// <summary>
		/// A new item opens its cell and clears its price bubble. Outside clan bases, the four
		/// neighbours are checked again: an item at (4,7) updates (5,7), (3,7), (4,8) and (4,6). A
		/// zone held by someone else then triggers the story checks.
		/// </summary>
		private void CreateMapItemView(GlobalMapItem item)
		{
			var x = item.Def.coords.x;
			var y = item.Def.coords.y;

			AddGlobalMapItem(item.CellId, item.Def, item);

			_cellPlacement.HideCellPrice(x, y);
			RemovePriceCell(item.CellId);
			_fogOfWar.SetCellState(x, y, CellState.Open);
			if (_globalMapInitialized && !(item is ClanBaseMapItem))
			{
				HandleCell(x + 1, y);
				HandleCell(x - 1, y);
				HandleCell(x, y + 1);
				HandleCell(x, y - 1);
			}

			_fogOfWar.Apply();

			if (_globalMapInitialized && item.Def.IsZone() && (item.PlayerId != _dataCenter.PlayerModel.PlayerId))
			{
				UpdateStories();
			}
		}

		/// <summary>
		/// On a real change, the cells highlighted earlier are restored, the previous cell's state
		/// is worked out again, and the new cell plus every not-yet-open cell the model marks as
		/// openable from it are painted Selected and queued. The popup is hidden and the value
		/// stored in every case.
		/// </summary>
		private void SetSelectedCell(Vector2? cell)
		{
			if (_selectedCell != cell)
			{
				while (_higlitedCells.Count > 0)
				{
					var item = _higlitedCells.Dequeue();
					// Cells opened while highlighted keep their Open state instead of going back
					// to Unavailable.
					if (_fogOfWar.GetCellState((int) item.x, (int) item.y) != CellState.Open)
					{
						_fogOfWar.SetCellState((int) item.x, (int) item.y, CellState.Unavailable);
					}
				}

				if (_selectedCell != null)
				{
					HandleCell((int) _selectedCell.Value.x, (int) _selectedCell.Value.y);
				}

				if (_fogOfWar != null)
				{
					if (cell != null)
					{
						_fogOfWar.SetCellState((int) cell.Value.x, (int) cell.Value.y, CellState.Selected);


						var cellid = _mapModel.GetCellId((int)cell.Value.x, (int)cell.Value.y);
						var toOpenCells = _mapModel.GetAvailableToOpenCells(cellid);
						if (toOpenCells != null)
						{
							foreach (var toOpenCell in toOpenCells)
							{
								var x = _dataCenter.Defs.globalMap.cells[toOpenCell].coords.x;
								var y = _dataCenter.Defs.globalMap.cells[toOpenCell].coords.y;
								if (!_mapModel.IsCellOpen(toOpenCell))
								{
									_fogOfWar.SetCellState((int)x, (int)y, CellState.Selected);
									_higlitedCells.Enqueue(new Vector2((int)x, (int)y));
								}
							}
						}
					}

					_fogOfWar.Apply();
				}
			}

			_selectedCell = cell;

			_cellPlacement.HideCellPopup();
		}

		/// <summary>
		/// World coordinates become grid coordinates through the placement component, truncated
		/// toward zero by the int casts.
		/// </summary>
		public void OnClick(Vector2 coords)
		{
			var cellCoords = _cellPlacement.GetCell(coords);
			var cellX = (int) cellCoords.x;
			var cellY = (int) cellCoords.y;
			OnClick(cellX, cellY);
		}

		/// <summary>
		/// The click is marked valid and the selection cleared first; then the cell id decides
		/// between nothing, an alert, or SelectCell for a buyable cell.
		/// </summary>
		private void OnClick(int cellX, int cellY)
		{
			_isValidClick = true;
			SetSelectedCell(null);

			var cellId = _mapModel.GetCellId(cellX, cellY);

			if (ClickableCell != null && ClickableCell != cellId)
			{
				return;
			}
				
			if (OnCellClick != null)
			{
				OnCellClick(cellId);
			}

			if (string.IsNullOrEmpty(cellId))
			{
				Debug.Log("No cell at coords (" + cellX + ", " + cellY + ")");
				return;
			}

			if (_mapModel.IsCellOpen(cellId))
			{
				Debug.Log("Cell (" + cellX + ", " + cellY + ") is already open");
				return;
			}
			if (_mapModel.IsCellLocked(cellId))
			{
				Debug.Log("Cell (" + cellX + ", " + cellY + ") is under hard fog");
				if (_views.ContainsKey(cellId))
				{
					var cell = _dataCenter.Defs.globalMap.cells[cellId];
					if (cell.fogRestriction.headquarterLevel != null)
					{
						// The alert receives the stored headquarters level plus one; for example a
						// stored 4 shows as 5.
						_guiManager.ShowAlert(Locale.TryGet("cell_locked_by_headquarters", cell.fogRestriction.headquarterLevel.Value + 1));
					}
				}
				return;
			}
			// Decor cells ignore clicks. Next to an open cell that is not a clan base, the alert
			// names the cell required by the buy restriction (if any); otherwise it reports that
			// the cell is not adjacent.
			if (!_mapModel.IsCellBuyable(cellId))
			{
				var cell = _dataCenter.Defs.globalMap.cells[cellId];
				if (cell.type == "decor")
				{
					return;
				}

				if (IsOpenNeighbour(cellX + 1, cellY) || IsOpenNeighbour(cellX - 1, cellY) ||
				    IsOpenNeighbour(cellX, cellY + 1) || IsOpenNeighbour(cellX, cellY - 1))
				{
					var restrictions = cell.buyRestriction;
					if (restrictions != null)
					{
						if (restrictions.openCell != null && !string.IsNullOrEmpty(restrictions.openCell.id))
						{
							_guiManager.ShowAlert(Locale.TryGet("cell_unavailable", restrictions.openCell.id));
						}
					}
				}
				else
				{
					_guiManager.ShowAlert(Locale.TryGet("cell_not_nearest"));
				}

				Debug.Log("Cell (" + cellX + ", " + cellY +
				          ") is not buyable (either neighbour cell is not open or restriction is not met)");
				return;
			}

			SelectCell(cellId);
		}

		/// <summary>
		/// Counts only in-bounds open cells, and a ClanBaseMapItem never counts as a neighbour.
		/// </summary>
		private bool IsOpenNeighbour(int x, int y)
		{
			if (_cellPlacement.InBounds(x, y))
			{
				var item = _mapModel.GetOpenCell(x, y);

				return item != null && !(item is ClanBaseMapItem);
			}

			return false;
		}

		/// <summary>
		/// Selects the cell and shows its cost popup. Confirming runs ResourceSpendTool, and its
		/// callback opens the cell through the model, passing the negation of whether resources
		/// were enough, plays the sound and shows an overlay over the returned task.
		/// </summary>
		public void SelectCell(string cellId, bool setValidClick = true)
		{
			if (setValidClick)
			{
				_isValidClick = true;
			}

			var vector = _dataCenter.Defs.globalMap.cells[cellId].coords;
			SetSelectedCell(new Vector2(vector.x, vector.y));
			var cost = PlayerResources.Create(_dataCenter.Defs.globalMap.cells[cellId].cost);
			_cellPlacement.ShowCellPopup(vector.x, vector.y, cost, () =>
			{
				ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost,
					_dataCenter.PlayerModel.Resources, (enough, builders) =>
					{
						var overlay = new BatchOverlayPresenter(_guiManager);
						var task = _mapModel.OpenCell(cellId, !enough);
						AudioSystem.Instance.PlaySound(AudioLibrary.Sound_open_map);
						overlay.ShowOverlay(task, null, null);
					});

			});
		}

		/// <summary>
		/// Does nothing when no view exists for the id; otherwise the view selects itself.
		/// </summary>
		public void SelectItem(string cellId, bool setValidClick = true)
		{
			var view = GetItem(cellId);
			if (view == null)
			{
				return;
			}

			if (setValidClick)
			{
				_isValidClick = true;
			}

			view.SetSelected();
		}

		/// <summary>
		/// Refreshes the affordability colour of every price bubble on closed, unlocked, buyable
		/// cells that have a cost, then HandleAllCells processes every cell again and applies the
		/// fog.
		/// </summary>
		private void OnResourceChanged(string resType, int value)
		{
			if (_globalMapInitialized && _fogOfWar != null)
			{
				foreach (var item in _dataCenter.Defs.globalMap.cells)
				{
					var x = item.Value.coords.x;
					var y = item.Value.coords.y;
					if (!_cellPlacement.InBounds(x, y))
					{
						continue;
					}

					if (_mapModel.IsCellOpen(item.Key) || _mapModel.IsCellLocked(item.Key) ||
					    !_mapModel.IsCellBuyable(item.Key) || item.Value.cost == null)
					{
						continue;
					}

					var cost = PlayerResources.Create(item.Value.cost);
					_cellPlacement.ShowCellPrice(x, y, cost, _dataCenter.PlayerModel.IsResourcesEnough(cost));
					AddPriceCell(item.Key);
					HandleCell(item.Key);
				}

				HandleAllCells();
			}
		}

		/// <summary>
		/// Opens a closed clan base cell through the model once the headquarters level reaches the
		/// requirement; without a headquarters model the level is -1, so any requirement of 0 or
		/// more fails. Example: level 3 and requirement 3 open it.
		/// </summary>
		private void checkClanBaseRestriction(KeyValuePair<string, GlobalMapCellDef> cell)
		{
			if (!_mapModel.IsCellOpen(cell.Key))
			{
				if (cell.Value.fogRestriction != null)
				{
					var needClanLevel = cell.Value.fogRestriction.headquarterLevel.Value;
					var cl = _dataCenter.MapModel.HeadquartersModel != null
						? _dataCenter.MapModel.HeadquartersModel.Level
						: -1;
					if ( cl >= needClanLevel )
					{
						_mapModel.OpenCell(cell.Key, false);
					}
				}
			}
		}

		private void OnProcessedMissionComplete(string missionId)
		{
			UpdateStories();
		}


		/// <summary>
		/// Removes the zoom handler and the three constructor subscriptions; the model handlers
		/// added in Init stay attached.
		/// </summary>
		public void Dispose()
		{
			if (_globalMapCamera != null)
			{
				_globalMapCamera.ZoomChanged -= OnCameraZoomChanged;
			}

			_dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
			_dataCenter.PlayerModel.HeadquarterLevelChanged -= HandleAllCells;
			_dataCenter.Missions.ProcessedMissionComplete -= OnProcessedMissionComplete;
		}

		/// If cellId is not empty - jump to this id
		/// Else - jump to the first open cell not owned by the player that has an item view
		///		If isPlayerBase is set - only player bases (true) or only other cells (false)
		public void GotoCell(string cellId = null, bool? isPlayerBase = null, bool showAlert = false)
		{
			// Starts as the requested id, so when the loop finds no matching open cell with a
			// view, a given id is still used below through OnClick.
			var clanBaseCellId = cellId;

			GlobalMapItemView item = null;

			foreach( var mapItem in _mapModel.GetOpenCells() )
			{
				if (string.IsNullOrEmpty(cellId))
				{
					if( mapItem.IsOwn )
						continue;
					// Clan bases are skipped only when cellId is null; an empty string searches
					// them too.
					if (cellId == null && mapItem.Def.type == "clanBase")
						continue;
					if (isPlayerBase.HasValue)
					{
						var goPlayerBase = isPlayerBase.Value;
						var foundPlayerBase = mapItem.PlayerMapId != null;
						if( goPlayerBase != foundPlayerBase ) 
							continue;
					}
				}
				else if (mapItem.CellId != cellId)
				{
					continue;
				}

				item = GetItem(mapItem.CellId);

				if (item == null)
				{
					continue;
				}

				clanBaseCellId = mapItem.CellId;
				break;
			}

			var isOnMap = GameStateManager.GameState.IsGlobalMap;
			// Opens the global map unless we are already on it, or when an alert is requested but
			// nothing was found.
			if (!isOnMap && (!showAlert || !string.IsNullOrEmpty(clanBaseCellId)))
			{
				GameStateManager.OpenGlobalMap();
			}

			if (!string.IsNullOrEmpty(clanBaseCellId))
			{
				var mapitem = _mapModel.GetOpenCell(clanBaseCellId);
				var isOwn = (mapitem != null && mapitem.PlayerId == _dataCenter.PlayerModel.PlayerId);
				// The player's own cells only move the camera; other cells with a view are
				// selected, the rest are clicked by grid coordinates. The click counts as valid
				// only when we were already on the map.
				if (!isOwn)
				{
					if (item != null)
					{
						SelectItem(clanBaseCellId, isOnMap);
					}
					else
					{
						var cell = _dataCenter.Defs.globalMap.cells[clanBaseCellId];
						OnClick(cell.coords.x, cell.coords.y);
					}
				}

				CameraManager.Instance.SetLookPoint(GetCellPosition(clanBaseCellId));
			}
			else if (showAlert)
			{
				_guiManager.ShowAlert(Locale.TryGet("no_needed_cell"));
			}
		}

		public Vector3 GetCellPosition(string cellId)
		{
			var coords = _dataCenter.Defs.globalMap.cells[cellId].coords;
			return _cellPlacement.GetCoords(coords.x, coords.y);
		}

		/// <summary>
		/// Falls back to the world origin and logs an error when no view exists.
		/// </summary>
		public Vector3 GetItemPosition(string cellId)
		{
			if (_views.ContainsKey(cellId))
			{
				return _views[cellId].transform.position;
			}

			Debug.LogError(string.Format("GetItemPosition error. No item view with id = {0}", cellId));
			return Vector3.zero;
		}

		/// <summary>
		/// Returns the first HomeView in the dictionary's enumeration order, or null.
		/// </summary>
		public string GetHomeViewCellId()
		{
			foreach (var item in _views)
			{
				if (item.Value is HomeView)
				{
					return item.Key;
				}
			}

			return null;
		}

		public void ShowMapItemArrow(string id)
		{
			if (!_views.ContainsKey(id))
			{
				Debug.LogError(string.Format("ShowMapItemArrow error. No item view with id = {0}", id));
				return;
			}

			var view = _views[id];
			view.ShowArrow(0f);
		}

		public void HideMapItemArrow(string id)
		{
			if (!_views.ContainsKey(id))
			{
				Debug.LogError(string.Format("HideMapItemArrow error. No item view with id = {0}", id));
				return;
			}

			var view = _views[id];
			view.HideArrow();
		}

		/// <summary>
		/// Highlights the view and paints Selected every cell whose buy restriction needs this
		/// item; turning it off restores those cells through HandleCell. The fog is applied in both
		/// cases.
		/// </summary>
		public void HighlightMapItem(string id, bool highlight)
		{
			if (_views.ContainsKey(id))
			{
				IHighlightable view = _views[id];
				view.Highlight(highlight);
			}
			else
			{
				Debug.LogError(string.Format("HighlightMapItem error. No item view with id = {0}", id));
			}

			Action<GlobalMapCellDef> cellAction = item => HandleCell(item.coords.x, item.coords.y);
			if (highlight)
			{
				cellAction = item => _fogOfWar.SetCellState(item.coords.x, item.coords.y, CellState.Selected);
			}

			DoForAllRestrictedCells(id, cellAction);

			_fogOfWar.Apply();
		}

		/// <summary>
		/// Compares the restriction's open cell id with mapItemId, so item ids and cell ids must
		/// share one id space.
		/// </summary>
		public void DoForAllRestrictedCells(string mapItemId, Action<GlobalMapCellDef> action)
		{
			foreach (var cell in _dataCenter.Defs.globalMap.cells)
			{
				if (cell.Value.buyRestriction == null || cell.Value.buyRestriction.openCell == null)
				{
					continue;
				}

				if (cell.Value.buyRestriction.openCell.id == mapItemId)
				{
					action(cell.Value);
				}
			}
		}

		/// <summary>
		/// Applies to every current view and, when present, to the placement component's cell
		/// clicks.
		/// </summary>
		public void SetBubblesInteractable(bool value)
		{
			foreach (var item in _views.Values)
			{
				item.SetBubbleInteractable(value);
			}

			if (_cellPlacement != null)
			{
				_cellPlacement.SetInteractable(value);
			}
		}

		/// <summary>
		/// Expects a view for cellId; GetItem returns null otherwise and this call would throw.
		/// </summary>
		public void SetBubbleInteractable(string cellId)
		{
			var item = GetItem(cellId);
			item.SetBubbleInteractable(true);
		}

		#region Cell price bubbles

		private void OnCameraZoomChanged()
		{
			var opacity = GetCellPriceOpacity();
			foreach (var value in _priceCells)
			{
				UpdateCellPriceOpacity(value.Key, value.Value, opacity);
			}
		}

		/// <summary>
		/// Maps the camera's normalized distance to 1 at MinPriceDistance or closer and 0 at
		/// MaxPriceDistance or farther. Example: min 0.2, max 0.6, distance 0.4 gives 1 - 0.2/0.4 =
		/// 0.5.
		/// </summary>
		private float GetCellPriceOpacity()
		{
			var minDistance = _cellPlacement.MinPriceDistance;
			var maxDistance = _cellPlacement.MaxPriceDistance;
			var value = _globalMapCamera.GetDistanceNormalized();
			return 1f - (Mathf.Clamp(value, minDistance, maxDistance) - minDistance) / 
				(maxDistance - minDistance);
		}

		private void UpdateCellPriceOpacity(int x, int y, float opacity)
		{
			_cellPlacement.FadeCellPrice(x, y, opacity);
		}

		/// <summary>
		/// Adds the cell's coordinates once and fades the bubble to the current zoom opacity right
		/// away.
		/// </summary>
		private void AddPriceCell(string cellId)
		{
			var cell = _dataCenter.Defs.globalMap.cells[cellId];
			var pair = new Pair<int, int>(cell.coords.x, cell.coords.y);

			if (_priceCells.Contains(pair))
			{
				return;
			}

			_priceCells.Add(pair);
			UpdateCellPriceOpacity(pair.Key, pair.Value, GetCellPriceOpacity());
		}

		private void RemovePriceCell(string cellId)
		{
			var cell = _dataCenter.Defs.globalMap.cells[cellId];
			var pair = new Pair<int, int>(cell.coords.x, cell.coords.y);

			if (!_priceCells.Contains(pair))
			{
				return;
			}

			_priceCells.Remove(pair);
		}

		#endregion

		public void PlayEffects()
		{
			// Keys are copied first because the effect callbacks can remove entries through
			// DestroyMapItemView.
			var keys = _views.Keys.ToArray();	
			foreach (var key in keys)
			{
				_views[key].PlayEffect(fx =>
				{
					fx.transform.SetParent(null);

					// The view is looked up by key when the effect ends; a view still marked for
					// disposal is hidden, its bubble faded and it is destroyed after two seconds.
					var view = _views[key];
					if (view.IsWaitingForDisposal)
					{
						view.gameObject.SetActive(false);
						view.SetBubbleVisibleWithFade(false);

						Timer.Create(2f, () => DestroyMapItemView(key));
					}
				});
			}
		}
	}
}
