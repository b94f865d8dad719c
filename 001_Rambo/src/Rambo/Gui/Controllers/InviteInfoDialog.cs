/*
 * Shows an overview of friend invites: a Facebook invite button, a description built from the
 * invite reward level, and two counters read from queries. The two buttons open the rewards or
 * friends dialog. Going back from either refreshes the counters, and closing either also closes
 * this dialog.
 */
using Rambo.Gui.Controllers.Elements;
using Rambo.Social;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;

namespace Rambo.Gui.Controllers {
	public class InviteInfoDialog : GuiController {
		[SerializeField]
		private Text _friendListDesc;
		
		[SerializeField]
		private Counter _rewardsCounter;
		
		[SerializeField]
		private Counter _friendsCounter;
		
		[SerializeField]
		private FacebookButton _button;
		
		public void Init() {
			_button.InitInvite(_logic, new Social.SocialButtonClickHandlers.FacebookInviteHandler(_logic, _guiManager));
			
			// The reward level is shown plus one, so 4 appears as 5.
			_friendListDesc.text = Locale.TryGet("invite_info_friend_list_desc", (_logic.Defs.invites.rewardLevel + 1));
			SetCounters();
		}
		
		public override void Dispose() {
			base.Dispose();
			_button.Dispose();
		}
		
		private void SetCounters() {
			_rewardsCounter.SetValue(_logic.Queries.GetRegisterRewardCount());
			_friendsCounter.SetValue(_logic.Queries.GetLevelRewardCount());
		}

		public void RewardsClicked() {
			var dialog = _guiManager.Show<InviteRewardsDialog>(Elravan.Gui.DisplayMode.Dialog, true);
			// Closing the child dialog closes this one too, while going back only refreshes the
			// counters.
			dialog.OnClosed += Close;
			dialog.OnBack += SetCounters;
			dialog.Init();
		}

		public void FriendsClicked() {
			var dialog = _guiManager.Show<InviteListDialog>(Elravan.Gui.DisplayMode.Dialog, true);
			dialog.OnClosed += Close;
			dialog.OnBack += SetCounters;
			dialog.Init();
		}
	}
}
