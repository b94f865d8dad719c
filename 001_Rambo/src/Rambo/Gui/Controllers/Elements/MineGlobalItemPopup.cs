/*
 * Fills the popup for a mine cell on the global map and keeps its title in sync through
 * NameChanged. For the player's own mine, it shows the production rate boosted by heroes and
 * perks. Otherwise it shows the enemy layout: attack cost refreshed on level changes, buttons
 * matching the supplied callbacks, reward rows, and the base rate text. Destroy unsubscribes both
 * events before destroying the object; removing a handler that was never added does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Configuration;
using Elravan.Locale;
using Rambo.GlobalMap;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class MineGlobalItemPopup : GlobalItemPopupBase
	{
		[SerializeField]
		private Text _titleText;

		[SerializeField]
		private VerticalLayoutGroup _enemyStateLayout;
		[SerializeField]
		private VerticalLayoutGroup _ownedStateLayout;

		[SerializeField]
		private Text _upperText;

		[SerializeField]
		private Text _descText;

		[SerializeField]
		private Text _ownedText;

		[SerializeField]
		private GameObject _groupObject;

		[SerializeField]
		private GameObject _lowerText;

		[SerializeField]
		private GameObject _rewardsObject;
		[SerializeField]
		private Transform _rewardsContainer;
		[SerializeField]
		private GameObject _rewardPrefab;

		[SerializeField]
		private Text _attackPriceButtonText;

		[SerializeField]
		private int _rewardHeight;
		[SerializeField]
		private float _resourceIconScale;

		[SerializeField]
		private SpritesMap _spritesMap;

		private DataCenter _dataCenter;
		private GlobalMapItem _item;

		public void Init(GlobalMapItem item, DataCenter dataCenter, Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> callbacks)
		{
			_dataCenter = dataCenter;
			_callbacks = callbacks;
			_item = item;
			System.Collections.Generic.KeyValuePair<string, int> rate = default(System.Collections.Generic.KeyValuePair<string, int>);
			lanvetor.rambo.defData.GlobalMapCellMineDef vdef = (lanvetor.rambo.defData.GlobalMapCellMineDef)(this._item.Def);
			OnNameChanged(_item.Name);
			_item.NameChanged += OnNameChanged;

			if (_item.PlayerId == dataCenter.PlayerModel.PlayerId)
			{
				_ownedStateLayout.gameObject.SetActive(true);
				_enemyStateLayout.gameObject.SetActive(false);
				// Only the first rate entry is used; First throws when the rate collection is
				// empty.
				rate = vdef.rate.First(p => true);
				// Starts at 1 and adds skill power for each effect that boosts this resource's
				// generation, counting only heroes whose mapId equals the item's PlayerMapId, plus
				// perk bonuses. Rate 100 with skill 0.2 and perks 0.1 gives 1.3, shown as 130
				// after flooring.
				float multiplier = 1;
				foreach (var h in _dataCenter.HeroesModel.Heroes.Values)
				{
					if (h.Data.mapId != _item.PlayerMapId) continue;
					var effects = _dataCenter.Defs.heroSkills[h.Def.skillId].effects;
					for (int k = 0; k < effects.Length; k++)
					{
						var effect = effects[k];
						var resGenIncrease = effect.resGenIncrease;
						if (resGenIncrease != null && resGenIncrease.resourceId == rate.Key)
						{
							multiplier += h.CalculateSkillPower(k);
						}
					}
				}

				multiplier += _dataCenter.GlobalMapModel.GetMineProducePerksValue(rate.Key);

				_ownedText.text = Locale.TryGet("mine_capture_text", Mathf.FloorToInt(rate.Value * multiplier), Locale.TryGet(rate.Key + "2"));
			}
			else
			{
				_ownedStateLayout.gameObject.SetActive(false);
				_enemyStateLayout.gameObject.SetActive(true);

				// Sets the price once now, then follows later level changes.
				OnPlayerLevelChanged(_dataCenter.PlayerModel.Level);
				_dataCenter.PlayerModel.LevelChanged += OnPlayerLevelChanged;

				SetupButtons();

				if (_item.Reward == null || _item.Reward.resources == null)
				{
					_rewardsObject.SetActive(false);
				}
				else
				{
					_rewardsObject.SetActive(true);
					SetupReward(PlayerResources.Create(_item.Reward.resources));
				}

				// Each pass overwrites the text, so the last rate entry is what shows.
				if (_item.LastTributeTime != 0)
				{
					_upperText.gameObject.SetActive(false);
				}
				else
				{
					foreach (var rateEntry in vdef.rate)
					{
						_upperText.text = Locale.TryGet("mine_capture_text", rateEntry.Value, Locale.TryGet(rateEntry.Key + "2"));
					}
				}
			}
		}

		private void OnNameChanged(string name)
		{
			_titleText.text = name;
		}

		public override void Destroy()
		{
			_dataCenter.PlayerModel.LevelChanged -= OnPlayerLevelChanged;
			_item.NameChanged -= OnNameChanged;
			base.Destroy();
		}

		private void SetupReward(PlayerResources resources)
		{
			foreach (var item in resources.GetDataSorted())
			{
				var i = _rewardPrefab.gameObject.InstantiateInParent<RewardElement>(_rewardsContainer);
				var layoutElements = i.gameObject.AddComponent<LayoutElement>();
				// Setting both heights keeps the layout from shrinking rows below _rewardHeight.
				layoutElements.minHeight = layoutElements.preferredHeight = _rewardHeight;
				i.Init(_spritesMap.GetSprite(item.Key), item.Value, _resourceIconScale, Formatter.SplitNumber);
			}
		}

		private void SetupButtons()
		{
			// Buttons without a callback are hidden; _callbacks must be non-null here.
			foreach (var buttonEntry in _buttons)
			{
				var hasCallback = _callbacks.ContainsKey(buttonEntry.ButtonType);
				buttonEntry.Button.gameObject.SetActive(hasCallback);
			}
		}

		public void OnPreviewClicked()
		{
			InvokeCallback(CanvasButtonType.PreviewBase);
		}

		public void OnBaseClicked()
		{
			InvokeCallback(CanvasButtonType.GoHome);
		}

		public void OnAttackClicked()
		{
			InvokeCallback(CanvasButtonType.StartBattle);
		}

		public void OnChangeEnemyClicked()
		{
			if (_callbacks != null && _callbacks.ContainsKey(CanvasButtonType.ChangeEnemy))
			{
				_callbacks[CanvasButtonType.ChangeEnemy]();
			}
		}

		private void OnPlayerLevelChanged(int level)
		{
			// The level argument is ignored; the cost is read from the player model.
			_attackPriceButtonText.text = Formatter.SplitNumber(_dataCenter.PlayerModel.AttackCost);
		}
	}
}
