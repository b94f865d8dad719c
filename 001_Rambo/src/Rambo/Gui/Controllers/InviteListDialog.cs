/*
 * Lists the friends the player has invited, with a progress line, and rebuilds the rows from the
 * player's invite data on Init and on each Facebook login or logout. When the player is not logged
 * in to Facebook, only a no-connection text shows. Close and Back both hide the dialog but raise
 * different events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Elravan.Social;
using System;
using Rambo.Gui.Controllers.Elements;
using System.Linq;
using Rambo.Social;
using Elravan.SharedLogic;
using Rambo.Social.SocialButtonClickHandlers;
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.Gui.Controllers
{
	public class InviteListDialog : GuiController
	{
		
		[SerializeField]
		private GameObject _scrollItemPrefab;
		[SerializeField]
		private Transform _scrollContentRoot;

		[SerializeField]
		private Text _counterDesc;
		[SerializeField]
		private Text _counter;
		[SerializeField]
		private Text _noConnectionDesc;

		[SerializeField]
		private FacebookButton _button;

		public event Action OnClosed;
		public event Action OnBack;

		public void Init()
		{
			_button.InitInvite(_logic, new FacebookInviteHandler(_logic, _guiManager));

			// Removing the handler before adding it keeps a single subscription even if Init runs
			// more than once.
			SocialManager.Instance.LoggedIn -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedIn += OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut += OnFbLoginStatusChanged;

			InitList();
		}

		private void InitList()
		{
			// Old rows are removed before new ones are made, so a rebuild after a login change
			// does not stack duplicate rows.
			foreach (Transform child in _scrollContentRoot.transform)
			{
				Destroy(child.gameObject);
			}

			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK))
			{
				int invitedFriendsCount = 0;

				var usersDict = _logic.Data.self.invites.users;
				foreach (int state in usersDict.Values)
				{
					// Only accepted or rewarded entries are counted: with three invited users, one
					// accepted, one rewarded and one in another state, the counter reads 2/3.
					if (state == PlayerInvites.INVITE_STATE_ACCEPTED || state == PlayerInvites.INVITE_STATE_REWARDED)
						invitedFriendsCount ++;
				}

				_counterDesc.gameObject.SetActive(true);
				_counter.gameObject.SetActive(true);
				_noConnectionDesc.gameObject.SetActive(false);

				// Once the number of invited users in any state reaches the configured maximum,
				// the count is hidden and a max-reached text shows instead.
				if (usersDict.Count >= _logic.Defs.invites.maxCount)
				{
					_counterDesc.text = Locale.TryGet("invited_friends_level_max_reached_desc");
					_counter.gameObject.SetActive(false);
				}
				else
				{
					_counterDesc.text = Locale.TryGet("invited_friends_level_count_desc", _logic.Defs.invites.rewardLevel + 1);
					_counter.text = string.Format("{0}/{1}", invitedFriendsCount, usersDict.Count);
				}

				List<PlayerGameData> friendsTop = _playerInfoManager.GetFriendsTop();
				// This check uses the accepted-or-rewarded count, not the total invited count used
				// above.
				bool disableAdd = invitedFriendsCount >= _logic.Defs.invites.maxCount;
				foreach (string userId in _logic.Data.self.invites.users.Keys)
				{
					InvitedFriendItem item = _scrollItemPrefab.InstantiateInParent<InvitedFriendItem>(_scrollContentRoot);
					// A friend missing from the top list, or a null top list, gives the item null
					// data.
					PlayerGameData userFromTop = friendsTop != null ? friendsTop.FirstOrDefault(f => f.UserId == userId) : null;
					item.Init(userId, userFromTop, _logic, _playerInfoManager, _dataCenter, _guiManager, disableAdd);
				}
				InvitedFriendItem.LoadUserData();
			}
			else
			{
				_counterDesc.gameObject.SetActive(false);
				_counter.gameObject.SetActive(false);
				_noConnectionDesc.gameObject.SetActive(true);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			_button.Dispose();

			SocialManager.Instance.LoggedIn -= OnFbLoginStatusChanged;
			SocialManager.Instance.LoggedOut -= OnFbLoginStatusChanged;
		}

		protected void OnFbLoginStatusChanged(SocialPlatform p)
		{
			if(p == SocialPlatform.FACEBOOK)
				InitList();
		}

		public override void Close()
		{
			base.Close();
			if (OnClosed != null)
				OnClosed();
		}

		public void Back()
		{
			// This calls the base Close directly, so the override above is skipped and only OnBack
			// is raised.
			base.Close();
			if (OnBack != null)
				OnBack();
		}
	}
}
