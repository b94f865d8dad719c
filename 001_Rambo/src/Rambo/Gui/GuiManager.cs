/*
 * Sits between game code and the base GUI manager. Show and TryGetOrCreate log the request, clear
 * the map selection and call the base Show; ShowUi then plays the open sound, records the screen
 * name in OpenedGui and raises OnGuiStackChanged. SetEnvironment must receive the game's services
 * before controllers are shown, because the overridden SetEnvironment(controller) hands those
 * stored references to each GuiController the base creates. UpdateModal keeps the shared modal
 * backdrop one sorting step under the topmost dialog that has its own canvas. The message helpers
 * reuse or create a single ScreenMessage, and Android back falls through info panels, the global
 * map and the exit dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Audio;
using Elravan.Auth;
using Elravan.Gui;
using Elravan.Native.DeviceInfo;
using Elravan.Payments;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{

    public class GuiManager : GuiManagerBase
    {
        private DataCenter _dc;
        private ISharedLogic _logic;
        private PaymentManager _payments;
        private Social.PlayerInfoManager _playerInfoManager;
        private IAuthManager _authManager;
        private IDeviceInfoProvider _deviceInfo;

	    /// <summary>
	    /// Only the keys are read: a shown controller whose exact runtime type is listed here gets
	    /// its type name pushed onto OpenedGui, while unlisted types such as ScreenMessage are
	    /// shown without being recorded.
	    /// </summary>
	    private readonly Dictionary<Type, string> _screenLogMap = new Dictionary<Type, string>
	    {
		    {typeof(AchievementsDialog), "Gui/AchievementsDialog"},
			{typeof(ScreenMain), "Gui/ScreenMain"},
		    {typeof(ScreenLocal), "Gui/ScreenLocal"},
		    {typeof(ScreenGlobal), "Gui/ScreenGlobal"},
		    {typeof(ScreenBattle), "Gui/Battle/ScreenBattle"},
		    {typeof(ScreenMine), "Gui/ScreenMine"},
		    {typeof(ScreenCarrier), "Gui/ScreenCarrier"},
		    {typeof(ScreenMarket), "Gui/ScreenMarket"},
		    {typeof(ScreenHeroSelect), "Gui/ScreenHeroSelect"},
		    {typeof(ChestInfoDialog), "Gui/ChestInfoDialog"},
		    {typeof(UnitSelectDialog), "Gui/UnitSelectDialog/UnitSelectDialog"},
		    {typeof(BattleEndDialog), "Gui/BattleEndDialog"},
		    {typeof(InfoDialog), "Gui/InfoDialog"},
		    {typeof(InfoHeroDialog), "Gui/InfoHeroDialog"},
		    {typeof(UpgradeDialog), "Gui/UpgradeDialog"},
		    {typeof(TrainingDialog), "Gui/TrainingDialog"},
		    {typeof(BoostHeroDialog), "Gui/BoostHeroDialog"},
		    {typeof(ResearchDialog), "Gui/UnitUpgradeDialog/ResearchDialog"},
		    {typeof(ResearchItemInfoDialog), "Gui/UnitUpgradeDialog/ResearchItemInfoDialog"},
		    {typeof(ResearchItemUpgradeDialog), "Gui/UnitUpgradeDialog/ResearchItemUpgradeDialog"},
		    {typeof(StrengthenSquadsDialog), "Gui/StrengthenSquadsDialog"},
		    {typeof(OfferDialog), "Gui/OfferDialog"},
		    {typeof(InboxWindow), "Gui/InboxWindow/InboxWindow"},
		    {typeof(InviteInfoDialog), "Gui/InviteInfoDialog"},
		    {typeof(InviteListDialog), "Gui/InviteListDialog"},
		    {typeof(InviteRewardsDialog), "Gui/InviteRewardsDialog"},
		    {typeof(VideoOfferDialog), "Gui/VideoOfferDialog"},
		    {typeof(Controllers.Clans.ClanDialog), "Gui/Clans/ClanDialog"},
			{typeof(Controllers.Clans.ClanInfoDialog), "Gui/Clans/ClanInfoDialog"},
			{typeof(Controllers.Clans.ClanLogoDialog), "Gui/Clans/ClanLogoDialog"},
		    {typeof(SelectClanMemberWindow), "Gui/SelectClanMemberWindow"},
			{typeof(Controllers.ClanBankDialog.ClanBankDialog), "Gui/Clans/ClanBankDialog"},
			{typeof(LaboratoryWindow), "Gui/Laboratory/LaboratoryWindow"},
			{typeof(LaboratoryPerkWindow), "Gui/Laboratory/LaboratoryPerkWindow"},
		};

        public GuiManager(Transform root) : base(root)
        {
            // Goes through the priority gate below; priority 0 passes because the stored priority
            // starts at 0, so back-button processing starts disabled at the System level.
            DisableBackButtonProcessing(true, 0);
        }

        /// <summary>
        /// Raised with true after a controller is shown through ShowUi and with false after Close,
        /// so listeners can follow the stack.
        /// </summary>
        public event Action<GuiControllerBase, bool> OnGuiStackChanged;

        public static string LastOpenedGui
        {
            // The newest entry sits at index 0; before any listed screen has been shown this
            // returns an empty string.
            get { return OpenedGui != null && OpenedGui.Count > 0 ? OpenedGui[0] : string.Empty; }
        }

        /// <summary>
        /// Static, so the history is shared by all GuiManager instances; it is created on the first
        /// recorded screen and holds at most 10 names, newest first.
        /// </summary>
        public static List<string> OpenedGui { get; private set; }

        /// <summary>
        /// Stores the services that SetEnvironment(controller) later passes to each GuiController;
        /// if controllers are shown before this call, they receive null references.
        /// </summary>
        public void SetEnvironment(DataCenter dc, ISharedLogic logic, PaymentManager payments, Social.PlayerInfoManager playerInfoManager, IAuthManager authManager, IDeviceInfoProvider deviceInfo)
        {
            _dc = dc;
            _logic = logic;
            _payments = payments;
            _playerInfoManager = playerInfoManager;
            _authManager = authManager;
            _deviceInfo = deviceInfo;
        }

        /// <summary>
        /// Hook that the base manager calls for each controller; controllers that are not a
        /// GuiController get no environment.
        /// </summary>
        protected override void SetEnvironment(GuiControllerBase controller)
        {
            var guiController = controller as GuiController;
            if (guiController != null)
            {
                guiController.SetEnvironment(this, _dc, _logic, _payments, _playerInfoManager, _authManager, _deviceInfo);
            }
        }

        /// <summary>
        /// Passing clearSelection as false lets overlays such as ScreenMessage open without
        /// dropping the current map selection.
        /// </summary>
        public T Show<T>(DisplayMode mode = DisplayMode.VisibleWithClosedOthers, bool clearSelection = true) where T : GuiControllerBase
        {
			Debug.Log("Show GUI: " + typeof(T).Name + " with mode " + mode);

			// Reports one statistics event per controller type, stamped with the seconds since
			// startup.
			StatisticSystem.CusomEvent("Gui:Show:" + typeof(T).Name, Time.time);

		    if (clearSelection)
			    MapItemBase.ClearSelection();

            return ShowUi<T>(mode);
        }

        /// <summary>
        /// Returns an existing controller as it is, ignoring mode and clearSelection; only when
        /// none exists is a new one shown through Show.
        /// </summary>
        public T TryGetOrCreate<T>(DisplayMode mode = DisplayMode.VisibleWithClosedOthers, bool clearSelection = true) where T : GuiControllerBase
        {
            var controller = TryGet<T>();
            if (controller == null)
            {
                controller = Show<T>(mode, clearSelection);
            }

            return controller;
        }

        /// <summary>
        /// Resets the backdrop's rotation and binds its Modal component to the dialog it covers, so
        /// a click on the backdrop can close that dialog.
        /// </summary>
        protected override void InitModal(GuiControllerBase dialog)
        {
            _modal.transform.localRotation = Quaternion.identity;

            var modal = _modal.GetComponent<Modal>();
            modal.Init(this, dialog);
        }

        /// <summary>
        /// After the base update, if a modal exists, it is drawn one sorting step below the topmost
        /// stack entry that is a GuiController in its own canvas. For example, a dialog canvas at
        /// sortingOrder 20 puts the modal at 19, so it covers everything beneath while the dialog
        /// stays clickable.
        /// </summary>
        protected override void UpdateModal()
        {
            base.UpdateModal();

            if (_modal == null)
                return;
            
            var lastController =
                _guiStack.LastOrDefault(vo =>
                {
                    var controller = vo.Controller as GuiController;
                    return controller != null && controller.InOwnCanvas();
                });
            
            var lastGuiController = lastController != null ? lastController.Controller : null;

            if (lastGuiController is GuiController)
            {
                var lastCanvas = lastGuiController.GetComponent<Canvas>();

                if (lastCanvas != null)
                {
                    Canvas modalCanvas = _modal.GetComponent<Canvas>();
                    if (modalCanvas == null)
                    {
                        // A newly added nested canvas needs its own GraphicRaycaster, otherwise
                        // the modal would stop receiving clicks.
                        modalCanvas = _modal.AddComponent<Canvas>();
                        _modal.AddComponent<GraphicRaycaster>();
                    }

                    modalCanvas.overrideSorting = true;
			        modalCanvas.sortingOrder = lastCanvas.sortingOrder - 1;
                }
            }
        }

        /// <summary>
        /// Sends base-class callers through the same path, with clearSelection set to true.
        /// </summary>
        public override T Show<T>(DisplayMode mode = DisplayMode.VisibleWithClosedOthers)
        {
            return Show<T>(mode, true);
        }

        private T ShowUi<T>(DisplayMode mode = DisplayMode.VisibleWithClosedOthers) where T : GuiControllerBase
        {
            var controller = base.Show<T>(mode);
            // Zeroes the controller's rotation relative to its parent.
            controller.transform.localRotation = Quaternion.identity;
            
            // The open sound plays only in the two visible modes and only once the audio bundles
            // are loaded, so hidden overlays and early screens stay silent.
            if (mode == DisplayMode.VisibleWithClosedOthers || mode == DisplayMode.VisibleWithOthers)
            {
                if(RamboAudioBundleLoader.Instance.HasLoadedBundles())
                    AudioSystem.Instance.PlaySound(AudioLibrary.Sound_open_window);
            }

			if (_screenLogMap.ContainsKey(controller.GetType()))
			{
				if (OpenedGui == null)
					OpenedGui = new List<string>();

				// The newest name goes first; an 11th entry pushes the oldest off the end, so 10
				// remain.
				OpenedGui.Insert(0, controller.GetType().Name);
				if (OpenedGui.Count > 10)
					OpenedGui.RemoveAt(OpenedGui.Count - 1);
			}

            if (OnGuiStackChanged != null)
                OnGuiStackChanged(controller, true);

            return controller;
        }

        /// <summary>
        /// The base close runs first, then listeners are notified with false.
        /// </summary>
        public override void Close(GuiControllerBase controller)
        {
            base.Close(controller);

            if (OnGuiStackChanged != null)
                OnGuiStackChanged(controller, false);  
        }

        /// <summary>
        /// Each of the three message helpers reuses the single ScreenMessage if one exists.
        /// Otherwise it creates one in HiddenWithClosedOthers mode without clearing the selection,
        /// so ShowUi plays no open sound.
        /// </summary>
        public void ShowAlert(string message)
        {
            var screenMessage = TryGet<ScreenMessage>();
            if (screenMessage == null)
            {
                screenMessage = Show<ScreenMessage>(DisplayMode.HiddenWithClosedOthers, false);
            }
            screenMessage.ShowAlert(message);
        }

        public void ShowWarning(string message)
        {
            var screenMessage = TryGet<ScreenMessage>();
            if (screenMessage == null)
            {
                screenMessage = Show<ScreenMessage>(DisplayMode.HiddenWithClosedOthers, false);
            }
            screenMessage.ShowWarning(message);
        }

        public void ShowMessage(string message)
        {
            var screenMessage = TryGet<ScreenMessage>();
            if (screenMessage == null)
            {
                screenMessage = Show<ScreenMessage>(DisplayMode.HiddenWithClosedOthers, false);
            }
            screenMessage.ShowMessage(message);
        }

        /// <summary>
        /// Fallback when nothing else handled Android back: close ScreenMain's info panels first,
        /// otherwise return home from the global map, otherwise open the exit dialog.
        /// </summary>
        protected override void OnAndroidBackButtonPressedAndNobodyCares()
        {
            var screenMain = TryGet<ScreenMain>();
            if (screenMain != null && screenMain.IsInfoPanelsOpen())
            {
                screenMain.CloseInfoPanels();
            }
            else if (GameStateManager.GameState.IsGlobalMap)
            {
                GameStateManager.ReturnHome();
            }
            else
            {
                GameStateManager.ExitDialog();
            }
        }

        /// <summary>
        /// Named priorities for DisableBackButtonProcessing; System is the manager's own level, 0.
        /// </summary>
        public enum CommonNames
        {
            System = 0
        }

        /// <summary>
        /// Priority of the last call that passed the gate; it starts at 0 and is never lowered.
        /// </summary>
        private int _priorityOfDisableBackButtonProcessing;

        /// <summary>
        /// A call takes effect only if its priority is at least the stored one, and its priority
        /// then becomes the new floor. For example, after a call with priority 5, a later call with
        /// 0 is ignored, while one with 5 or more applies.
        /// </summary>
        public void DisableBackButtonProcessing(bool value, int priority)
        {
            if (priority >= _priorityOfDisableBackButtonProcessing)
            {
                DisableBackButtonProcessing(value);
                _priorityOfDisableBackButtonProcessing = priority;
            }
        }

        /// <summary>
        /// True when any stack entry is a GuiController in its own canvas, the same test
        /// UpdateModal uses to pick the dialog the modal sits under.
        /// </summary>
        public bool HasOpenWindows()
        {
            foreach (var vo in _guiStack)
            {
                if (vo.Controller is GuiController && ((GuiController)vo.Controller).InOwnCanvas())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Highest SortingOrder among the GuiController entries, with 0 as the floor: an empty
        /// stack, or one with only negative orders, yields 0.
        /// </summary>
        public int GetCurrentMaxSortingOrder()
        {
            int sortingOrder = 0;
            foreach (var vo in _guiStack)
            {
                if(vo.Controller is GuiController)
                    sortingOrder = Math.Max(sortingOrder, ((GuiController)vo.Controller).SortingOrder);
            }

            return sortingOrder;
        }
    }

}
