/*
 * Fills a reward panel from a battle reward. Resource rows are instantiated from a prefab, but
 * only for resources the player has available. A single consumable icon is loaded asynchronously,
 * and its sprite resource is kept so it can be disposed on destroy. Sibling ordering keeps the
 * consumable row after the resource rows, and the hint last while it stays active.
 */
using System;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Locale;
using Elravan.Resources;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups
{
	public class GlobalItemPopupRewardsContainer : MonoBehaviour
	{
		[SerializeField] private Text _hint;
		[SerializeField] private RectTransform _consumablesRewards;
		[SerializeField] private Image _consumableReward;
		[SerializeField] private GameObject _resourceRewardPrefab;
		[SerializeField] private RectTransform _resourceRewardsContainer;
		[SerializeField] private int _rewardHeight;
		[SerializeField] private float _rewardIconScale;
		[SerializeField] private SpritesMap _spritesMap;

		private IResource<Sprite> _reward;

		public void Init(DataCenter dataCenter, lanvetor.rambo.gameData.BattleRewardAtStake reward)
		{
			// An empty resource list with non-null consumables still shows the panel.
			if (reward == null || ((reward.resources == null || reward.resources.Count == 0) && reward.consumables == null))
			{
				gameObject.SetActive(false);
				return;
			}

			if (reward.resources != null)
			{
				SetupReward(dataCenter, PlayerResources.Create(reward.resources));
			}

			SetupConsumablesReward(dataCenter, reward.consumables);
		}

		private void SetupReward(DataCenter dataCenter, PlayerResources resources)
		{

			var availableResources = dataCenter.PlayerModel.GetAvailableResources().ToList();

			foreach (var item in resources.GetDataSorted())
			{
				// Resources missing from the player's available list get no row.
				if (!availableResources.Contains(item.Key)) continue;
				var i = _resourceRewardPrefab.gameObject.InstantiateInParent<RewardElement>(_resourceRewardsContainer);
				var layoutElement = i.gameObject.AddComponent<LayoutElement>();
				layoutElement.preferredHeight = _rewardHeight;
				i.Init(_spritesMap.GetSprite(item.Key), item.Value, _rewardIconScale, Formatter.SplitNumber);
			}

			_consumablesRewards.SetAsLastSibling();
			_hint.gameObject.SetActive(false);
		}
		/// <summary>
		/// Runs after SetupReward, so the hint is still active here only when the reward had no
		/// resources.
		/// </summary>
		private void SetupConsumablesReward(DataCenter dataCenter, lanvetor.rambo.gameData.BattleRewardAtStake_consumables consumables)
		{
			if (consumables == null)
			{
				_consumablesRewards.gameObject.SetActive(false);
				return;
			}

			var images = _consumableReward.GetComponentsInChildren<Image>();
			// First throws when the frame has no other Image child.
			Image icon = images.First(i => i != _consumableReward);
			if (icon != null)
			{
				_reward = ResourceStorage.Instance.Get<Sprite>(dataCenter.Defs.heroBoostConsumables[consumables.id].icon);
				if (_reward != null)
				{
					// The sprite is assigned whenever the asset finishes loading.
					_reward.GetAsset(sprite => icon.sprite = sprite);
				}
			}

			_consumablesRewards.SetAsLastSibling();
			if (_hint.gameObject.activeSelf)
			{
				_hint.transform.SetAsLastSibling();
			}
		}

		/// <summary>
		/// Releases the loaded sprite handle held in _reward.
		/// </summary>
		private void OnDestroy()
		{
			if (_reward != null)
			{
				_reward.Dispose();
				_reward = null;
			}
		}
	}
}
