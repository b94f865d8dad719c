/*
 * Coordinates the tasks panel. It sets up the invite-rewards, missions, advice and free-chest
 * mediators and keeps the inbox button current. It also totals their pending counts into one
 * badge. Init has to run before UpdateCount, UpdateInbox, OnClose and the inbox or settings
 * buttons, because those read the stored data center, logic or GUI manager. Opening enables
 * scrolling and a touch-outside handler whose outside clicks ask the main screen to close the
 * tasks. Closing marks missions as seen through the logic commands and switches off active
 * toggles. Event subscriptions taken in Init are dropped in Dispose, which OnDestroy also calls.
 */
using Rambo.SharedLogic;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Behaviours;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	public class TaskListMediator : MonoBehaviour, IDisposable
	{
		[SerializeField]
		ScrollRect _scroll;
		[SerializeField]
		MissionsMediator _missions;
		[SerializeField]
		InviteRewardsMediator _inviteRewards;
		[SerializeField]
		AdviceMediator _advice;
		[SerializeField]
		FreeChestMediator _freeChest;
		[SerializeField]
		Counter _counter;
		[SerializeField]
		Image _openButton;
		[SerializeField]
		ToggleGroup _toggles;
		[SerializeField]
		Button _inboxButton;
		[SerializeField]
		StretchCounter _inboxCounter;

		TouchOutsideHandler _touchOutsideHandler;
		ScreenMain _screenMain;
		GuiManager _guiManager;
		DataCenter _dataCenter;
		ISharedLogic _logic;

		public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager, ScreenMain screenMain)
		{
			// Scrolling stays off and the free chest closed until the panel is opened.
			_scroll.enabled = false;
			
			_freeChest.OnClose();

			_screenMain = screenMain;
			_guiManager = guiManager;
			_logic = logic;
			_dataCenter = dataCenter;

			if (dataCenter.Tutorial != null)
			{
				// Removing before adding keeps a single subscription when Init runs more than
				// once; the inbox event below follows the same pattern.
				dataCenter.Tutorial.TutorEnded -= OnTutorEnded;
				dataCenter.Tutorial.TutorEnded += OnTutorEnded;
			}

			_inviteRewards.Init(dataCenter, logic, guiManager, this, _screenMain);
			_missions.Init(dataCenter, logic, guiManager, this);
			_advice.Init(dataCenter, logic, guiManager);
			_freeChest.Init(logic, guiManager, this);

			UpdateInbox();
			_dataCenter.InboxModel.OnMessagesChanged -= OnInboxMessagesChanged;
			_dataCenter.InboxModel.OnMessagesChanged += OnInboxMessagesChanged;
		}

		void OnTutorEnded()
		{
			// When the tutorial ends, a button under the invite-rewards tooltip is shown again;
			// the true argument makes the search include inactive children.
			FacebookButton button = _inviteRewards.Tooltip.gameObject.GetComponentInChildren<FacebookButton>(true);
			if (button != null)
			{
				button.gameObject.SetActive(true);
			}
		}

		public void OnClose()
		{
			_logic.Commands.MarkMissionAsSeen();

			HiglightAdvice(false);
			if (_touchOutsideHandler != null)
				_touchOutsideHandler.enabled = false;
			_scroll.enabled = false;
			_freeChest.OnClose();
			foreach (var item in _toggles.ActiveToggles())
			{
				item.isOn = false;
			}
		}

		public void OnOpen()
		{
			// Start normally adds the handler; this covers OnOpen arriving before Start.
			if (_touchOutsideHandler == null)
				AddTouchOutsideHandler();
			_touchOutsideHandler.enabled = true;
			_scroll.StopMovement();
			// Resets the scroll to normalized zero, the bottom-left, before enabling it.
			_scroll.normalizedPosition = Vector2.zero;
			_scroll.enabled = true;
			_freeChest.OnOpen();
			MarkSeen();
			_missions.HideMissionMarker();
		}

		public void HiglightAdvice(bool on)
		{
			_advice.Higlight(on);
		}

		public void MarkSeen()
		{
			_missions.MarkSeen();
		}

		void Start()
		{
			AddTouchOutsideHandler();
		}

		void AddTouchOutsideHandler()
		{
			// Only a newly added handler is subscribed, given this object as its host and left
			// disabled until OnOpen.
			_touchOutsideHandler = gameObject.GetComponent<TouchOutsideHandler>();
			if (_touchOutsideHandler == null)
			{
				_touchOutsideHandler = gameObject.AddComponent<TouchOutsideHandler>();
				_touchOutsideHandler.OnPointerOutsideClick += OnPointerOutside;
				_touchOutsideHandler.AddHost(gameObject);
				_touchOutsideHandler.enabled = false;
			}
		}

		private void OnPointerOutside(GameObject p)
		{
			if (_screenMain != null) _screenMain.CloseTasks();
		}

		public void UpdateCount()
		{
			// A positive total puts the glow material on the open button unless all counters are
			// hidden; otherwise the material is cleared.
			int total = _inviteRewards.GetCount() + _missions.GetCount() + _freeChest.GetCount() + _dataCenter.InboxModel.GetNewCount();
			_counter.SetValue(total);
			Material material = null;
			if (total > 0 && !Counter.HideAllCounters)
			{
				material = Resources.Load<Material>("Materials/TutorialButtonGlow");
			}
			_openButton.material = material;
		}

		public void Dispose()
		{
			if (_touchOutsideHandler != null)
				_touchOutsideHandler.OnPointerOutsideClick -= OnPointerOutside;
			_touchOutsideHandler = null;
			_screenMain = null;
			_inviteRewards.Dispose();
			_freeChest.Dispose();
			// Guarded because Dispose also runs from OnDestroy, even if Init never ran.
			if (_dataCenter != null)
			{
				if (_dataCenter.Tutorial != null)
				{
					_dataCenter.Tutorial.TutorEnded -= OnTutorEnded;
				}
				if (_dataCenter.InboxModel != null)
				{
					_dataCenter.InboxModel.OnMessagesChanged -= OnInboxMessagesChanged;
				}
			}
		}

		public void OnInbox()
		{
			_guiManager.Show<InboxWindow>(Elravan.Gui.DisplayMode.Single).Init();
		}

		public void OnSettings()
		{
			_guiManager.Show<OptionsDialog>(Elravan.Gui.DisplayMode.Single).Init();
		}

		public void UpdateInbox()
		{
			_inboxButton.interactable = _dataCenter.InboxModel.HasMessages();
			// With no messages the inbox button is disabled and desaturated; its counter shows
			// only new messages.
			GuiEffect.DesaturateEnable(_inboxButton.gameObject, !_inboxButton.interactable);
			_inboxCounter.SetValue(_dataCenter.InboxModel.GetNewCount());
		}

		protected void OnInboxMessagesChanged()
		{
			// Inbox changes also refresh the main screen's gift display when a screen has been
			// set.
			if (_screenMain != null)
			{
				_screenMain.UpdateGift();
			}
			UpdateInbox();
		}

		void OnDestroy()
		{
			Dispose();
		}
	}
}
