using System.Collections.Generic;
using Elravan.Locale;
using Rambo.GlobalMap;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements.GlobalItemPopups
{
	/// <summary>
	/// Popup of an enemy cell of the world map: its name and level, the reward at stake, the attack
	/// price, and a button for each action given a callback (the player's base gives only its way
	/// home).
	/// </summary>
	public class GlobalItemPopup : GlobalItemPopupBase
	{
		[SerializeField]
		protected Text _titleText;
		[SerializeField]
		protected Text _levelText;
		[SerializeField]
		protected Text _attackPriceButtonText;
		[SerializeField]
		protected GlobalItemPopupRewardsContainer _rewards;

		protected GlobalMapItem _item;
		protected DataCenter _dataCenter;

		public virtual void Init(GlobalMapItem item, DataCenter dataCenter, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_item = item;
			_dataCenter = dataCenter;
			_callbacks = callbacks;

			OnNameChanged(_item.Name);
			OnLevelChanged(_item.Level);
			// Unsubscribed in Destroy.
			_item.NameChanged += OnNameChanged;
			_item.LevelChanged += OnLevelChanged;

			_rewards.Init(dataCenter, _item.Reward);
			_attackPriceButtonText.text = Formatter.SplitNumber(dataCenter.PlayerModel.AttackCost);

			foreach (var buttonEntry in _buttons)
			{
				// A button shows only when its action was given a callback.
				buttonEntry.Button.gameObject.SetActive(_callbacks.ContainsKey(buttonEntry.ButtonType));
			}
		}

		public override void Destroy()
		{
			if (_item != null)
			{
				_item.NameChanged -= OnNameChanged;
				_item.LevelChanged -= OnLevelChanged;
			}
			base.Destroy();
		}

		public void OnPreviewClicked()
		{
			InvokeCallback(CanvasButtonType.PreviewBase);
		}

		public void OnAttackClicked()
		{
			InvokeCallback(CanvasButtonType.StartBattle);
		}

		public void OnChangeEnemyClicked()
		{
			InvokeCallback(CanvasButtonType.ChangeEnemy);
		}

		public void OnGoHomeClicked()
		{
			InvokeCallback(CanvasButtonType.GoHome);
		}

		private void OnNameChanged(string name)
		{
			_titleText.text = name;
		}

		/// <summary>
		/// Levels are shown one-based; a cell without a level hides the line.
		/// </summary>
		private void OnLevelChanged(int? level)
		{
			_levelText.gameObject.SetActive(level.HasValue);
			if (level.HasValue)
			{
				_levelText.text = Locale.TryGet("formated_level", level.Value + 1);
			}
		}
	}
}
