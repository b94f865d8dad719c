/*
 * Runs the tutorial's GUI-side steps. Methods tagged ActionHandler take a string value plus a
 * parameter dictionary and lock, show, close or configure screens, buttons and static UI flags.
 * Methods tagged SkipHandler wait for a condition: a button tap, a modal being disposed, every
 * window closing, or a location mode. When the condition is met, they call FireSkipAction. Each
 * pending wait keeps state in a field so that ClearSkipEvents can detach its listener if the step
 * ends first. Once a wait fires, it detaches itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Rambo.Fx.Chest;

using Elravan.Common;
using Elravan.Locale;
using Elravan.Gui;
using Rambo.Input;
using Rambo.Gui;
using Rambo.SharedLogic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Views.Common;

using lanvetor;
using lanvetor.rambo.gameData;

using UnityEngine;
using UnityEngine.Events;

namespace Rambo.Tutorial.Helpers
{
	

	public class GuiHelper : BaseHelper
	{
		private readonly ISharedLogic _sharedLogic;
		private readonly GuiManager _guiManager;

		/// <summary>
		/// Button names from the latest ButtonTap skip step; null means no button listeners are
		/// registered.
		/// </summary>
		private string[] _skipButtonNames;
		/// <summary>
		/// Modal whose Disposed event is subscribed while a CloseChest skip is pending.
		/// </summary>
		private UiEffectModal _modal;
		/// <summary>
		/// True while OnGuiStackChanged is subscribed, so ClearSkipEvents knows to unsubscribe it.
		/// </summary>
		private bool _awatingAllWindowClosed;
		/// <summary>
		/// Mode being waited for; non-null means OnLocationModeChanged is subscribed.
		/// </summary>
		private LocationMode? _awatingLocationMode;

		public GuiHelper(GuiManager guiManager, DataCenter dataCenter, ISharedLogic sharedLogic) : base(dataCenter)
		{
			_guiManager = guiManager;
			_sharedLogic = sharedLogic;
		}

		[ActionHandler(TutorStartActionType.LockAllButtons)]
		protected void LockAllButtons(string value, Dictionary<string, string> additionalParams)
		{
			// bool.Parse accepts only "true"/"false" (case-insensitive) and throws otherwise.
			// Locking disables all buttons, new buttons and back-button handling together; "false"
			// reverses all three.
			var isLocked = bool.Parse(value);
			ButtonsController.Instance.SetAllButtonsEnabled(!isLocked);
			ButtonsController.Instance.SetNewButtonEnableStatus(!isLocked);
			_guiManager.DisableBackButtonProcessing(isLocked);
		}

		[ActionHandler(TutorStartActionType.LockSwipe)]
		protected void LockSwipe(string value, Dictionary<string, string> additionalParams)
		{
			_guiManager.TryGet<ScreenBattle>(delegate(ScreenBattle heroes)
			{
				heroes.SquadSwipeEnabled = !bool.Parse(value);
			});
		}

		[ActionHandler(TutorStartActionType.ClearBattleSelection)]
		protected void ClearBattleSelection(string value, Dictionary<string, string> additionalParams)
		{
			_guiManager.TryGet<ScreenBattle>(delegate(ScreenBattle heroes)
			{
				heroes.DeselectGroup();
			});
		}

		[ActionHandler(TutorStartActionType.SetHeroToBoost)]
		protected void SetHeroToBoost(string value, Dictionary<string, string> additionalParams)
		{
			// Picks the first owned hero whose defId equals value, in dictionary enumeration
			// order.
			int? heroId = null;
			foreach (var hero in _sharedLogic.Data.self.heroes)
			{
				if (hero.Value.defId == value)
				{
					heroId = hero.Key;
					break;
				}
			}

			if (heroId == null)
			{
				// Falls back to a random owned hero. Range(int, int) excludes its maximum, so with
				// 3 heroes the index is 0, 1 or 2. This fallback needs at least one hero.
				var ids = _sharedLogic.Data.self.heroes.Keys.ToArray();
				heroId = ids[UnityEngine.Random.Range(0, ids.Length)];
			}

			_guiManager.TryGet<BoostHeroDialog>(delegate(BoostHeroDialog heroesDialog)
			{
				heroesDialog.Init(heroId, 0);
			});
		}

		[ActionHandler(TutorStartActionType.HighlightAdvice)]
		protected void HighlightAdvice(string value, Dictionary<string, string> additionalParams)
		{
			_guiManager.TryGet<ScreenMain>(delegate(ScreenMain main)
			{
				main.TaskList.HiglightAdvice(bool.Parse(value));
			});
		}

		[ActionHandler(TutorStartActionType.CloseChect)]
		protected void CloseChect(string value, Dictionary<string, string> additionalParams)
		{
			ChestController chest = GameObject.FindObjectOfType<ChestController>();
			if (chest != null)
			{
				GameObject.Destroy(chest.gameObject);
			}
		}

		[ActionHandler(TutorStartActionType.CloseGui)]
		protected void CloseGui(string value, Dictionary<string, string> additionalParams)
		{
			// Type.GetType needs an assembly-qualified name unless the type lives in the calling
			// assembly or mscorlib; otherwise it returns null.
			Type type = Type.GetType(value);
			GuiControllerBase controller = _guiManager.TryGet(type);
			if (controller != null)
			{
				_guiManager.Close(controller);
			}
		}

		[ActionHandler(TutorStartActionType.CloseGuiExcept)]
		protected void CloseGuiExcept(string value, Dictionary<string, string> additionalParams)
		{
			// Value is a comma-separated list of type names. Entries are not trimmed, and an
			// unresolved name adds a null entry.
			string[] controllers = value.Split(',');
			
			List<Type> except = new List<Type>();
			foreach(string c in controllers) {
				
				except.Add(Type.GetType(c));
			}

			_guiManager.CloseAllExcept(except);
		}

		[ActionHandler(TutorStartActionType.SureGui)]
		protected void SureGui(string value, Dictionary<string, string> additionalParams)
		{
			// Only acts when the GUI is not already open, so repeating this step does not reopen
			// or re-run the method.
			Type type = Type.GetType(value);
			GuiControllerBase controller = _guiManager.TryGet(type);
			if (controller == null)
			{
				// DisplayMode defaults to FullScreen; the parameter is parsed case-insensitively
				// and an unknown name throws.
				var mode = DisplayMode.FullScreen;
				string modeParam;
				if (additionalParams.TryGetValue("DisplayMode", out modeParam))
				{
					mode = (DisplayMode) Enum.Parse(typeof (DisplayMode), modeParam, true);
				}
				controller = _guiManager.Show(type, mode);
				if (controller != null)
				{
					string methodName;
					if (additionalParams.TryGetValue("Method", out methodName))
					{
						// Looks only for non-public instance methods, and invokes with no
						// arguments, so the target must be parameterless.
						MethodInfo method = controller.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
						if (method != null)
						{
							method.Invoke(controller, null);
						}
						else
						{
							UnityEngine.Debug.LogWarning(
								string.Format("Can't find method {0} in object {1}", methodName, value));
						}
					}
				}
				else
				{
					// Copies the parameter values only to list them in the error message.
					var parameters = new string[additionalParams.Values.Count];
					additionalParams.Values.CopyTo(parameters, 0);
					UnityEngine.Debug.LogError(
						string.Format("Can't show Gui: {0} with params {1}", value, string.Join(",",parameters)));
				}
			}
		}

		[ActionHandler(TutorStartActionType.LockScrollHeroes)]
		protected void LockScrollHeroes(string value, Dictionary<string, string> additionalParams)
		{
			// Value locks or unlocks both the hero scroll and its toggles together.
			ScreenHeroSelect screen = _guiManager.TryGet<ScreenHeroSelect>();
			if (screen != null)
			{
				var isLock = bool.Parse(value);
				screen.SetScrollLock(isLock);
				screen.LockToggles(isLock);
			}
		}

		[ActionHandler(TutorStartActionType.LockScrollBoost)]
		protected void LockScrollBoost(string value, Dictionary<string, string> additionalParams)
		{
			BoostHeroDialog screen = _guiManager.TryGet<BoostHeroDialog>();
			if (screen != null)
			{
				var isLock = bool.Parse(value);
				screen.SetScrollLock(isLock);
			}
		}

		[ActionHandler(TutorStartActionType.ShowHeroItem)]
		protected void ShowHeroItem(string value, Dictionary<string, string> additionalParams)
		{
			ScreenHeroSelect screen = _guiManager.TryGet<ScreenHeroSelect>();
			if (screen != null)
			{
				screen.ShowItem(value);
			}
		}

		[ActionHandler(TutorStartActionType.LockScrollShop)]
		protected void LockScrollShop(string value, Dictionary<string, string> additionalParams)
		{
			ScreenMarket screen = _guiManager.TryGet<ScreenMarket>();
			if (screen != null)
			{
				var isLock = bool.Parse(value);
				screen.SetScrollLock(isLock);
			}
		}

		[ActionHandler(TutorStartActionType.LockContractsToggles)]
		protected void LockContractsToggles(string value, Dictionary<string, string> additionalParams)
		{
			ScreenContracts screen = _guiManager.TryGet<ScreenContracts>();
			if (screen != null)
			{
				var isLock = bool.Parse(value);
				screen.LockContractsToggles(isLock);
			}
		}

		[ActionHandler(TutorStartActionType.LockScrollContracts)]
		protected void LockScrollContracts(string value, Dictionary<string, string> additionalParams)
		{
			ScreenContracts screen = _guiManager.TryGet<ScreenContracts>();
			if (screen != null)
			{
				var isLock = bool.Parse(value);
				screen.SetScrollLock(isLock);
			}
		}

		[ActionHandler(TutorStartActionType.OpenTrainingGui)]
		protected void OpenTrainingGui(string value, Dictionary<string, string> additionalParams)
		{
			int level;

			// A non-numeric value skips opening the dialog without logging.
			if (int.TryParse(value, out level))
			{
				// The int is the level passed to TrainingDialog.Init along with the map's training
				// grounds.
				_guiManager.Show<TrainingDialog>(DisplayMode.FullScreen, true).Init(_dataCenter.MapModel.GetTrainingGrounds(), level);
			}
		}
		
		[ActionHandler(TutorStartActionType.OpenNameDialog)]
		protected void OpenNameDialog(string value, Dictionary<string, string> additionalParams)
		{
			_guiManager.Show<NameDialog>(DisplayMode.FullScreen, true).Init();
		}

		[ActionHandler(TutorStartActionType.ShowMarketItem)]
		protected void ShowMarketItem(string value, Dictionary<string, string> additionalParams)
		{
			ScreenMarket screen = _guiManager.TryGet<ScreenMarket>();
			if (screen != null)
			{
				screen.ShowItem(value, false, false);
			}
		}

		[ActionHandler(TutorStartActionType.ShowMarketTab)]
		protected void ShowMarketTab(string value, Dictionary<string, string> additionalParams)
		{
			ScreenMarket screen = _guiManager.TryGet<ScreenMarket>();
			if (screen != null)
			{
				screen.Init(value);
			}
		}

		[ActionHandler(TutorStartActionType.DisableSkipChestAnimation)]
		protected void DisableSkipChestAnimation(string value, Dictionary<string, string> additionalParams)
		{
			bool isDisable = bool.Parse(value);
			// Static flag, so it stays in effect until another step resets it.
			ChestController.DisableSkipAnimation = isDisable;
		}

		[ActionHandler(TutorStartActionType.DisableBadges)]
		protected void DisableBadges(string value, Dictionary<string, string> additionalParams)
		{
			// Unlike the other lookups here, a missing ScreenMain is logged as a warning.
			ScreenMain screenMain = _guiManager.TryGet<ScreenMain>();
			if (screenMain != null)
			{
				bool isDisable = bool.Parse(value);
				screenMain.SetDisableBadges(isDisable);
			}
			else
			{
				Debug.LogWarning("tutorial DisableBadges: ScreenMain not found!");
			}
		}

		[ActionHandler(TutorStartActionType.SetScreenBattleRetreatButtonVisible)]
		protected void SetScreenBattleRetreatButtonVisible(string value, Dictionary<string, string> additionalParams)
		{
			ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
			if (screenBattle != null)
			{
				bool isVisible = bool.Parse(value);
				screenBattle.SetRetreatButtonVisible(isVisible);
			}
		}

		[ActionHandler(TutorStartActionType.SetScreenBattleTimerBlockVisible)]
		protected void SetScreenBattleTimerBlockVisible(string value, Dictionary<string, string> additionalParams)
		{
			ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
			if (screenBattle != null)
			{
				bool isVisible = bool.Parse(value);
				screenBattle.SetTimerBlockVisible(isVisible);
			}
		}

		[ActionHandler(TutorStartActionType.SetScreenBattleHelpTextVisible)]
		protected void SetScreenBattleHelpTextVisible(string value, Dictionary<string, string> additionalParams)
		{
			ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
			if (screenBattle != null)
			{
				bool isVisible = bool.Parse(value);
				screenBattle.SetHelpTextVisible(isVisible);
			}
		}

		[ActionHandler(TutorStartActionType.SetForceHideSpeedUpButton)]
		protected void SetForceHideSpeedUpButton(string value, Dictionary<string, string> additionalParams)
		{
			ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
			if (screenBattle != null)
			{
				bool isHidden = bool.Parse(value);
				screenBattle.SetForceHideSpeedUpButton(isHidden);
			}
		}

		[ActionHandler(TutorStartActionType.BeforeButtonTap)]
		protected void BeforeButtonTap(string value, Dictionary<string, string> additionalParams)
		{
			// The listener is consumable unless buttonConsumable says otherwise.
			var consumable = true;
			if (additionalParams != null && additionalParams.ContainsKey("buttonConsumable"))
			{
				consumable = Boolean.Parse(additionalParams["buttonConsumable"]);
			}

			// BeforeButtonTapMethod is required; the null check above covers only the consumable
			// flag.
			var action = additionalParams["BeforeButtonTapMethod"];
			// Resolves a non-public instance method on this helper by name. CreateDelegate to
			// Action requires it to be parameterless and return void, e.g. BeforeOpenCellAction.
			MethodInfo method = GetType().GetMethod(action, BindingFlags.NonPublic | BindingFlags.Instance);
			Action act = (Action)Delegate.CreateDelegate(typeof(Action), this, method);
			ButtonsController.Instance.AddBeforeClickButtonListener(value, act, consumable);
		}

		[ActionHandler(TutorStartActionType.SetBubblesInteractable)]
		protected void SetBubblesInteractable(string value, Dictionary<string, string> additionalParams)
		{
			_dataCenter.GlobalMapView.SetBubblesInteractable(Boolean.Parse(value));
		}

		[ActionHandler(TutorStartActionType.SetBubbleInteractable)]
		protected void SetBubbleInteractable(string value, Dictionary<string, string> additionalParams)
		{
			_dataCenter.GlobalMapView.SetBubbleInteractable(value);
		}

		[ActionHandler(TutorStartActionType.SetSquadsSwipeTipActive)]
		protected void SetSquadsSwipeTipActive(string value, Dictionary<string, string> additionalParams)
		{
			ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();

			if (screenBattle != null)
			{
				screenBattle.SetSquadsSwipeTipActive(Boolean.Parse(value));
			}
		}

		[ActionHandler(TutorStartActionType.BattleEndDialogHideAdditionalInfos)]
		protected void BattleEndDialogHideAdditionalInfos(string value, Dictionary<string, string> additionalParams)
		{
			// Static flag that BattleEndDialog reads; it persists across dialog instances.
			BattleEndDialog.HideAdditionalInfos = Boolean.Parse(value);
		}

		[ActionHandler(TutorStartActionType.FacebookButtonDisable)]
		protected void FacebookButtonDisable(string value, Dictionary<string, string> additionalParams)
		{
			// Static flag that persists until another step resets it.
			FacebookButton.ForceDisable = Boolean.Parse(value);
		}

		[SkipHandler(TutorSkipActionType.ButtonTap)]
		protected void ButtonTap(string value, Dictionary<string, string> additionalParams)
		{
			var consumable = true;
			if (additionalParams != null && additionalParams.ContainsKey("buttonConsumable"))
			{
				consumable = Boolean.Parse(additionalParams["buttonConsumable"]);
			}

			// Value is a pipe-separated list; a tap on any listed button satisfies the skip.
			_skipButtonNames = value.Split('|');
			foreach (var buttonName in _skipButtonNames)
			{
				ButtonsController.Instance.AddButtonListener(buttonName, OnSkipButtonClick, consumable);
			}
		}

		[SkipHandler(TutorSkipActionType.CloseChest)]
		protected void CloseChest(string value, Dictionary<string, string> additionalParams)
		{
			// If no UiEffectModal is open, the skip fires at once; otherwise it fires when the
			// modal is disposed.
			_modal = _guiManager.TryGet<UiEffectModal>();
			if (_modal == null)
			{
				FireSkipAction();
			}
			else
			{
				_modal.Disposed += OnUiEffectModalDisposed;
			}
		}

		[SkipHandler(TutorSkipActionType.AllWindowsClosed)]
		protected void AllWindowsClosed(string value, Dictionary<string, string> additionalParams)
		{
			// Fires immediately when nothing is open; otherwise it rechecks on every GUI stack
			// change.
			if (_guiManager.HasOpenWindows())
			{
				_awatingAllWindowClosed = true;
				_guiManager.OnGuiStackChanged += OnGuiStackChanged;
			}
			else
			{
				FireSkipAction();
			}
		}

		/// <summary>
		/// Ignores which controller changed and whether it was added; it only rechecks whether any
		/// window remains open.
		/// </summary>
		private void OnGuiStackChanged(GuiControllerBase controller, bool added)
		{
			if (!_guiManager.HasOpenWindows())
			{
				FireSkipAction();

				_awatingAllWindowClosed = false;
				_guiManager.OnGuiStackChanged -= OnGuiStackChanged;
			}
		}

		[SkipHandler(TutorSkipActionType.LocationMode)]
		protected void LocationMode(string value, Dictionary<string, string> additionalParams)
		{
			// Enum.Parse without ignoreCase: the value must match the member name's case exactly,
			// or it throws.
			var mode = (LocationMode)Enum.Parse(typeof (LocationMode), value);
			if (_dataCenter.LocationView.LocationMode != mode)
			{
				_awatingLocationMode = mode;
				_dataCenter.LocationView.LocationModeChanged += OnLocationModeChanged;
			}
			else
			{
				FireSkipAction();
			}
		}

		/// <summary>
		/// Lifted comparison of a nullable with a mode is false when nothing is awaited, so a stray
		/// event after clearing fires nothing.
		/// </summary>
		protected void OnLocationModeChanged(LocationMode mode, Vector3 a)
		{
			// The condition compares the event's mode with _awatingLocationMode.
			if (_awatingLocationMode == mode)
			{
				_awatingLocationMode = null;
				_dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
				FireSkipAction();
			}
		}

		/// <summary>
		/// Unsubscribes and drops the modal before firing, so the skip fires once per subscription.
		/// </summary>
		private void OnUiEffectModalDisposed()
		{
			DisposeUiEffectModal();
			FireSkipAction();
		}

		private void OnSkipButtonClick()
		{
			// Guards against a second click after the listeners were already removed.
			if (_skipButtonNames == null || _skipButtonNames.Length == 0)
			{
				return;
			}

			// Removes the listener from every listed button, not just the one tapped, so one tap
			// fires the skip once.
			foreach (var buttonName in _skipButtonNames)
			{
				ButtonsController.Instance.RemoveButtonListener(buttonName, OnSkipButtonClick);
			}

			_skipButtonNames = null;
			FireSkipAction();
		}

		/// <summary>
		/// Undoes whichever skip waits are still pending, so no stale listener can fire into a
		/// later step.
		/// </summary>
		public override void ClearSkipEvents()
		{
			if (_skipButtonNames != null)
			{
				foreach (var buttonName in _skipButtonNames)
				{
					ButtonsController.Instance.RemoveButtonListener(buttonName, OnSkipButtonClick);
				}
				_skipButtonNames = null;
			}

			DisposeUiEffectModal();

			if (_awatingAllWindowClosed)
			{
				_awatingAllWindowClosed = false;
				_guiManager.OnGuiStackChanged -= OnGuiStackChanged;
			}

			if (_awatingLocationMode != null)
			{
				_awatingLocationMode = null;
				_dataCenter.LocationView.LocationModeChanged -= OnLocationModeChanged;
			}
		}

		private void DisposeUiEffectModal()
		{
			if (_modal != null)
			{
				_modal.Disposed -= OnUiEffectModalDisposed;
				_modal = null;
			}
		}

		/// <summary>
		/// Has no direct caller here; its parameterless shape lets BeforeButtonTap bind it by name.
		/// </summary>
		private void BeforeOpenCellAction()
		{
			_sharedLogic.Commands.AddTutorialOpenCellCoins();
		}

		public static SpecialButton FindLastButtonWithName(string name, List<SpecialButton> buttonsList)
		{
			// Matches by substring of TutorialName. FindAll returns a new list, so the sort leaves
			// the input untouched.
			var foundedButtons = buttonsList.FindAll(x => x.TutorialName.Contains(name));
			if (foundedButtons.Count > 0)
			{
				// Culture-sensitive name order; of matches named "Btn1" and "Btn2", "Btn2" is
				// returned. With no match, the method returns null.
				foundedButtons.Sort((x, y) => String.Compare(x.name, y.name));
				return foundedButtons.Last();
			}

			return null;
		}
	}
}
