/*
 * Shows the mine on the current map. Init finds the open global-map cell whose playerMapId equals
 * the map id. It then fills in the name, the one-based mine level and the hero limit from that
 * cell's mine definition, builds the hero slots, and subscribes to hero-map changes and mine
 * upgrades. Any hero-map change rebuilds every slot, and each new or upgraded defense item raises
 * its own alert. Dispose removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	public class ScreenMine : GuiController
	{
		[SerializeField] private Button _mapButton;
		[SerializeField] private Text _mineLevelText;
		[SerializeField] private Text _unitsHeader;
		[SerializeField] private RectTransform _unitsContainer;
		[SerializeField] private GameObject _unitItemPrefab;
		[SerializeField] private Text _nameText;
		[SerializeField] private SpritesMap _spritesMap;

		private string _id;
		private string _cellId;
		private int _heroLimit;
		private List<MineHeroElement> _items = new List<MineHeroElement>();

		public ScreenMine()
		{
		}

		public void Init()
		{
			_id = _logic.Data.map.id;
			foreach (var pair in _logic.Data.self.globalMap.openCells)
			{
				if (pair.Value.playerMapId == _id)
				{
					_cellId = pair.Key;
					break;
				}
			}
			// When no open cell matches, nothing is built or subscribed. Dispose still runs its
			// unsubscribes, which is a no-op for handlers that were never added.
			if (_cellId == null)
			{
				return;
			}
			var openCell = _dataCenter.GlobalMapModel.GetOpenCell(_cellId);
			var cellDef = _logic.Defs.globalMap.cells[_cellId] as GlobalMapCellMineDef;
			_nameText.text = openCell.Name;
			_heroLimit = cellDef.heroLimit;
			// The query is zero-based, so a level of 0 is shown as "1".
			_mineLevelText.text = (_logic.Queries.GetMineLevel() + 1).ToString();

			SetupUnits();

			_dataCenter.HeroesModel.HeroMapIdChanged += HeroesModelOnHeroMapIdChanged;
			_dataCenter.MapModel.MineUpgrade += OnMineUpgrade;
		}

		private void OnMineUpgrade(lanvetor.rambo.gameData.MineUpgrades upgrades)
		{
			foreach (var pair in upgrades.newItems)
			{
				// Keys are numeric strings; a non-numeric key throws a FormatException and stops
				// the remaining alerts.
				var mapItemId = int.Parse(pair.Key);
				var mapItemModel = _dataCenter.MapModel.GetMapItem(mapItemId);
				var mapItemName = Locale.TryGet(mapItemModel.MapItemDef.name);

				_guiManager.ShowAlert(Locale.TryGet("new_mine_defense_item", mapItemName));
			}
			foreach (var pair in upgrades.upgradedItems)
			{
				var mapItemId = int.Parse(pair.Key);
				var mapItemModel = _dataCenter.MapModel.GetMapItem(mapItemId);
				var mapItemName = Locale.TryGet(mapItemModel.MapItemDef.name);

				// The stored level is shown one-based too: a value of 2 appears as 3.
				_guiManager.ShowAlert(Locale.TryGet("upgraded_mine_defense_item", mapItemName, pair.Value + 1));
			}
		}

		public override void Dispose()
		{
			_dataCenter.MapModel.MineUpgrade -= OnMineUpgrade;
			_dataCenter.HeroesModel.HeroMapIdChanged -= HeroesModelOnHeroMapIdChanged;
			base.Dispose();
		}

		private void HeroesModelOnHeroMapIdChanged(HeroModel heroModel)
		{
			SetupUnits();
		}

		/// <summary>
		/// Rebuilds the row from scratch on every call: it destroys the old slots, then creates
		/// exactly _heroLimit slots left to right. Example: limit 3, slot width 100, spacing 3
		/// gives x = 0, 103, 206 and a container width of 309.
		/// </summary>
		private void SetupUnits()
		{
			const float spacing = 3;
			var offset = 0f;
			var maxHeight = 0f;
			foreach(var item in _items)
			{
				Destroy(item.gameObject);
			}
			_items = new List<MineHeroElement>();
			List<int> heroesOnMap = new List<int>();
			foreach (var pair in _dataCenter.HeroesModel.Heroes)
			{
				if (pair.Value.Data.mapId != null && pair.Value.Data.mapId == _id)
				{
					heroesOnMap.Add(pair.Key);
				}
			}
			_unitsHeader.text = string.Format(Locale.TryGet("used_heroes"), heroesOnMap.Count, _heroLimit);
			for(var i = 0; i < _heroLimit; i++)
			{
				var pass = Instantiate(_unitItemPrefab) as GameObject;
				pass.transform.SetParent(_unitsContainer);
				pass.transform.localPosition = new Vector3(offset, 0);
				pass.transform.localScale = Vector3.one;
				pass.transform.localRotation = Quaternion.identity;
				var rectTransform = pass.transform as RectTransform;
				offset += rectTransform.sizeDelta.x + spacing;
				maxHeight = Mathf.Max(maxHeight, rectTransform.sizeDelta.y);
				var mineHeroElement = pass.GetComponent<MineHeroElement>();
				mineHeroElement.ButtonClick += UnitOnButtonClick;
				_items.Add(mineHeroElement);
				// Heroes on this map fill the first slots in dictionary order. Slots beyond their
				// count stay uninitialised, and heroes beyond the limit get no slot.
				if (i < heroesOnMap.Count)
				{
					var hero = _logic.Data.self.heroes[heroesOnMap[i]];
					var heroDef = _dataCenter.Defs.heroes[hero.defId];
					var sprite = heroDef.smallIcon;
					mineHeroElement.Init(sprite, heroesOnMap[i]);
				}
			}
			_unitsContainer.sizeDelta = new Vector2(offset, maxHeight);
		}

		/// <summary>
		/// The clicked slot's hero id becomes ReplacingHeroId, so the selection screen knows which
		/// slot's occupant it is replacing.
		/// </summary>
		private void UnitOnButtonClick(int? heroId)
		{

            HeroActionData value = new HeroActionData
            {
                Type = HeroActionType.Mine
            };

            var heroActionData = value;
			heroActionData.CellId = _cellId;
			heroActionData.MapId = _id;
			heroActionData.ReplacingHeroId = heroId;
			heroActionData.ShowAddHero = false;
            _guiManager.Show<ScreenHeroSelect>().Init(heroActionData);
		}

		public void OnMapButtonClicked()
		{
			GameStateManager.OpenGlobalMap();
		}
	}
}
