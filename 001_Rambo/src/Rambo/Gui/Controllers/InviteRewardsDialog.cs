/*
 * Shows invite progress toward rewards. The invited-user count, capped at the configured maximum,
 * drives both a text counter and a progress bar, and one reward row is made per byCount entry.
 * Close and Back differ only in which event they raise.
 */
using UnityEngine;
using Rambo.Gui.Controllers.Elements;
using UnityEngine.UI;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Social.SocialButtonClickHandlers;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class InviteRewardsDialog : GuiController
	{
		[SerializeField]
		private RewardsInfoProgress _rewards;
		[SerializeField]
		private GameObject _rewardItemPrefab;
		[SerializeField]
		private Transform _scrollRoot;
		[SerializeField]
		private Text _counter;
		[SerializeField]
		private FacebookButton _button;

		public event System.Action OnClosed;
		public event System.Action OnBack;

		public void Init()
		{
			_button.InitInvite(_logic, new FacebookInviteHandler(_logic, _guiManager));

			// Capping keeps the display from going past full: seven invited users with a maximum
			// of five show 5/5.
			int count = Mathf.Min (_logic.Data.self.invites.users.Count, _logic.Defs.invites.maxCount);
			_counter.text = string.Format("{0}/{1}", count, _logic.Defs.invites.maxCount);

			_rewards.Init (_logic.Defs.invites.byCount, _rewardItemPrefab.RectTransform().rect.width);
			_rewards.SetValue (count);

			for (int i = 0; i < _logic.Defs.invites.byCount.Length; i++)
			{
				InviteRewardItem item = _rewardItemPrefab.InstantiateInParent<InviteRewardItem>(_scrollRoot, false);
				item.Init(_logic, _guiManager, _dataCenter, i);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			_button.Dispose();
		}

		public override void Close()
		{
			base.Close();
			if (OnClosed != null)
				OnClosed();
		}

		public void Back()
		{
			// This skips the override, so OnClosed is not raised.
			base.Close();
			if (OnBack != null)
				OnBack();
		}
	}
}
