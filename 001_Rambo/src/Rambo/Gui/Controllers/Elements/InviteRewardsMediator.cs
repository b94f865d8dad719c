/*
 * Chooses what the invite task slot shows, in priority order. First comes a claimable invite-count
 * reward, then a claimable per-user level reward. After that it shows the next invite-count goal,
 * and last either a max-reached message or a wait-for-level prompt. Claimable states show the take
 * item and store a claim action. ClaimReward runs that action, rebuilds the slot through Init and
 * refreshes the task list count. The tooltip is initialized on each Init and disposed with the
 * mediator.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Rambo.Gui.Canvases;
using Rambo.SharedLogic;
using Rambo.Social;
using UnityEngine;
using lanvetor.rambo.defData;
using Elravan.Gui;

namespace Rambo.Gui.Controllers.Elements
{
	public class InviteRewardsMediator : MonoBehaviour, IDisposable
	{
		[SerializeField] private InviteRewardTaskItem _rewardItem;
		[SerializeField] private InviteRewardTaskItem _takeItem;
		[SerializeField] private InviteRewardsTooltip _tooltip;

		public InviteRewardsTooltip Tooltip { get { return _tooltip; } } 

		/// <summary>
		/// Set by SetupTakeReward and invoked by ClaimReward before the slot is rebuilt.
		/// </summary>
		private Action _claimCallback;
		
		private DataCenter _dataCenter;
		private SharedLogic.ISharedLogic _logic;
		private GuiManager _guiManager;
		private ScreenMain _screenMain;
		private TaskListMediator _taskList;

		public void Init(DataCenter dataCenter, SharedLogic.ISharedLogic logic, GuiManager guiManager, TaskListMediator taskList, ScreenMain screenMain)
		{
			_dataCenter = dataCenter;
			_logic = logic;
			_guiManager = guiManager;
			_taskList = taskList;
			_screenMain = screenMain;
			
			_tooltip.Init(_logic, _guiManager);
			
			InviteCountDef[] inviteDefs = logic.Defs.invites.byCount;
			int userCount = logic.Data.self.invites.users.Count;
			int idx = -1;

			// reached invited friends, but unclaimed invite reward
			Action handleNotComplyTaskActions = null;
			// Scans the tiers only when claimable register rewards are reported, and takes the
			// lowest-index tier that is both unclaimed and reached.
			if (_logic.Queries.GetRegisterRewardCount() > 0)
			{
				for (int i = 0; i < inviteDefs.Length; i++)
				{
					// start from first unclaimed reward
					var claimed = logic.Data.self.invites.claimedRewards.Contains(i);
					var isClaim = !claimed && !(userCount < inviteDefs[i].userCount);

					if (isClaim)
					{
						idx = i;
						break;
					}
				}

				if (idx != -1)
				{
					var inviteDef = inviteDefs[idx];
					// The lambda captures idx; the return below means the later reset of idx to -1
					// is never reached on this path.
					handleNotComplyTaskActions = () => { _logic.Commands.ClaimRegisterReward(idx); };
					// For chest tiers, the default claim action is replaced by one that also opens
					// the chest.
					if (inviteDef.reward.chest != null)
					{
						handleNotComplyTaskActions = () =>
						{
							_logic.Commands.ClaimRegisterReward(idx);
							var openChestTask = new OpenChestTask(_logic, _guiManager, _dataCenter);
							openChestTask.InitOpenChest(inviteDef.reward.chest.id);
							openChestTask.Start();
						};
					}
					
					
					SetupTakeReward(inviteDef.reward, Locale.TryGet("invite_tasks_take_reward_label"), handleNotComplyTaskActions);
					return;
				}
			}
			
			// reached invited friends level, but unclaimed invite reward
			if (_logic.Queries.GetLevelRewardCount() > 0)
			{
				// Takes the first invited user whose stored value is 1; if no user has that value,
				// control falls through to the goal display.
				foreach (var kvp in logic.Data.self.invites.users)
				{
					string userId = kvp.Key;
					int userLevel = kvp.Value;
					if (userLevel != 1)
					{
						continue;
					}
					
					handleNotComplyTaskActions = () => { _logic.Commands.ClaimLevelReward(userId); };
					
					if (_logic.Defs.invites.byLevel.chest != null)
					{
						handleNotComplyTaskActions = () =>
						{
							_logic.Commands.ClaimLevelReward(userId);
							var openChestTask = new OpenChestTask(_logic, _guiManager, _dataCenter);
							openChestTask.InitOpenChest(_logic.Defs.invites.byLevel.chest.id);
							openChestTask.Start();
						};
					}
					SetupTakeReward(_logic.Defs.invites.byLevel, Locale.TryGet("invite_tasks_take_reward_label"), handleNotComplyTaskActions);
					return;
				}
			}
			
			// Fallback: the first tier the player has not reached. With 2 users and the next tier
			// needing 5, the text is built from 3.
			idx = -1;
			// just reward item (= invite more friends) until reached max invited friends count
			for (int i = 0; i < logic.Defs.invites.byCount.Length; i++)
			{
				if (userCount < inviteDefs[i].userCount)
				{
					idx = i;
					break;
				}
			}

			if (idx != -1)
			{
				SetupShowReward(inviteDefs[idx].reward, Locale.TryGet("invite_tasks_invite_more", inviteDefs[idx].userCount - userCount));
			}
			else
			{
				// if we reach maximum invited level, show msg to reach it
				int userList = 0;
				var users = _logic.Data.self.invites.users;
				foreach (var user in users.Values)
				{
					if (user == 2)
					{
						userList++;
					}
				}

				if (userList >= _logic.Defs.invites.maxCount)
				{
					// A null reward makes the task item show only this message.
					SetupShowReward(null, Locale.TryGet("invited_friends_level_max_reached_desc"));
				}
				else
				{
					SetupShowReward(_logic.Defs.invites.byLevel, Locale.TryGet("invite_tasks_wait_for_level", _logic.Defs.invites.rewardLevel + 1));
				}
			}
		}

		public void Dispose()
		{
			_tooltip.Dispose();
		}

		/// <summary>
		/// Total pending invite rewards of both kinds.
		/// </summary>
		public int GetCount()
		{
			
			return _logic.Queries.GetRegisterRewardCount() + _logic.Queries.GetLevelRewardCount();
		}

		private void SetupShowReward(InviteRewardDef reward, string desc)
		{
			_takeItem.gameObject.SetActive(false);
			_rewardItem.gameObject.SetActive(true);
			_rewardItem.Init(reward, _logic, desc);
		}

		private void SetupTakeReward(InviteRewardDef reward, string desc, Action callback)
		{
			_takeItem.gameObject.SetActive(true);
			_rewardItem.gameObject.SetActive(false);
			_takeItem.Init(reward, _logic, desc);
			_claimCallback = callback;
		}

		public void ClaimReward()
		{
			if (_claimCallback != null)
			{
				_claimCallback();
			}

			// Rebuilding after the claim moves the slot on to the next state in the priority
			// order.
			Init(_dataCenter, _logic, _guiManager, _taskList, _screenMain);
			_taskList.UpdateCount();
		}

		public void ToggleHandler(bool on)
		{
			if (on)
			{
				// Toggling on shows the tooltip; toggling off hides it.
				_tooltip.Show(_rewardItem.transform);
			}
			else
			{
				_tooltip.Hide();
			}
		}

		public void ShowRewardsInfo()
		{
			var dialog = _guiManager.Show<InviteInfoDialog>(DisplayMode.Cached);
			dialog.Init();
			// The tasks panel closes once the info dialog is shown.
			_screenMain.CloseTasks();
		}
	}
}
