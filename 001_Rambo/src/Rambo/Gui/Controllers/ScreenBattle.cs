/*
 * Runs the battle HUD. Init builds squad buttons and action buttons from the shared battle State
 * and subscribes to the BattleTool's ActionSelected and ActionExecuted events. Selecting a squad
 * or an action switches the BattleTool to that action, and the two selection groups clear each
 * other so only one kind is active. Update runs every frame: it refreshes the countdown, the
 * energy counter, which action buttons are affordable, and whether the speed-up button is shown.
 * Successful deploy and flare results move squad buttons from "deploy" to "flare" mode and start
 * cooldowns. Init must run before Update or Dispose, because both use the fields that Init fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using haxe.ds._StringMap;
using Elravan.Audio;
using Elravan.Locale;
using Elravan.Resources;
using rambo.battle;
using Rambo;
using Rambo.Battle;
using Rambo.Battle.Initialization;
using Rambo.GlobalMap;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Tutorial;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers {
    public class ScreenBattle : GuiController
    {
        [SerializeField] private Button _retreatButton;

        [SerializeField] private Sprite _allGroupsDeploySprite;

        [SerializeField] private SpeedupTimeButton _speedUpButton;

        [SerializeField] private GameObject _levelObject;

        [SerializeField] private Text _levelLabel;

        [SerializeField] private RectTransform _energyFrame;

        [SerializeField] private Text _energyText;

        [SerializeField] private GameObject _actionButtonPrefab;

        [SerializeField] private GridLayoutGroup _actionsContainer;

        [SerializeField] private GameObject _squadButtonPrefab;

        [SerializeField] private RectTransform _squadsContainer;

        [SerializeField] private Text _timerLabel;

        [SerializeField] private Text _timerText;
        
        [SerializeField] private GameObject _helpFrame;

        [SerializeField] private GameObject _ratingObject;
        
        [SerializeField] private Text _rating;

        [SerializeField] private Text _nameText;

        [SerializeField] private Animator _animatorButtonEnergy;

        [SerializeField] private GameObject _timerBlock;

        [SerializeField] private GameObject _squadsSwipeTip;

        /// <summary>
        /// Action ids that InitActions skips, so they never get a button.
        /// </summary>
        [SerializeField]
        private List<string> _excludedActions;
        
        /// <summary>
        /// Together with the container's constraintCount, this caps the action buttons; for
        /// example, constraintCount 3 allows 6 buttons.
        /// </summary>
        private int _maxActionRows = 2;

        /// <summary>
        /// InitBattleGroups stops reading squads once this many are collected and logs an error.
        /// </summary>
        private int _maxSquads = 4;

        /// <summary>
        /// Links each action button to its action id; OnActionChanged and UpdateActionButtons use
        /// it. A button whose id was already mapped is left out, so selecting it switches nothing.
        /// </summary>
        private Dictionary<BattleActionButton, string> _actionsMap;

        private List<ScreenBattleGroup> _activeGroups;

        private BattleTool _battleTool;

        /// <summary>
        /// Holds -1 until the first Update, so the first energy reading plays no gain animation.
        /// OnActionExecuted also uses it to work out the energy spent.
        /// </summary>
        private int _prevEnergy = -1;

        private bool _battleStarted = false;

        /// <summary>
        /// Set by the first successful deploy; from then on SelectAllGroups prefers "flare" over
        /// "deploy".
        /// </summary>
        private bool _groupDeployed = false;

        /// <summary>
        /// Set by any ActionExecuted result, including failures; once true, the deploy help frame
        /// is never shown again.
        /// </summary>
        private bool _anyActionExecuted = false;

        /// <summary>
        /// The HQ health below which Update reveals the speed-up button; it is fixed once in Init.
        /// </summary>
        private int _speedUpHQHealth;

        private SelectableGroup _actions;

        private SelectableGroup _squads;

        private BattleTimeManager _timeManager;

        private bool _forceHideSpeedUpButton = false;
        
        /// <summary>
        /// The first retreat click only arms this flag; the second click actually retreats.
        /// </summary>
        private bool _retreatButtomConfirmStage = false;
        
        public event Action OnAllSquadsSelectedByGroup;
        
        /// <summary>
        /// When false, SelectAllGroups does nothing.
        /// </summary>
        public bool SquadSwipeEnabled { get; set; }

        /// <summary>
        /// A non-null cellId or a battleReportId other than -1 fills the opponent name, rating and
        /// level; otherwise those widgets are hidden. The event subscriptions made here are removed
        /// in Dispose.
        /// </summary>
        public void Init(BattleTool battleTool, BattleTimeManager timeManager, string cellId, int battleReportId)
        {
            SquadSwipeEnabled = true;
            _timeManager = timeManager;
            _battleTool = battleTool;
            _battleTool.ActionExecuted += OnActionExecuted;
            _battleTool.ActionSelected += OnActionSelected;
            _timerLabel.text = Locale.TryGet("battle_start_text");
            InitBattleGroups();
            InitActions();

            // Threshold as a fraction of the HQ health at Init; for example, health 1000 with a
            // factor of 0.4 gives 400.
            _speedUpHQHealth =
                (int) (State.instance.hq.health * _logic.Defs.commonVariables.battleSpeedUpHQHealth);
            _speedUpButton.Init(_timeManager);

            if (cellId != null || battleReportId != -1)
            {
                string name = null;
                int? rating = null, level = null;

                // The cell takes priority; the battle report is used only when there is no cellId
                // or no open cell matches it.
                var cell = cellId == null ? null : _dataCenter.GlobalMapModel.GetOpenCell(cellId);
                if (cell != null)
                {
                    name = cell.Name;
                    level = cell.Level;
                    // Rating is shown only for cells without an NPC map id, and it comes from the
                    // owner player's rating.
                    if (cell.NpcMapId == null)
                        rating = _logic.Data.owner.player.rating;
                }
                else if (battleReportId != -1)
                {
                    var battleReport = _logic.Data.self.battleReports[battleReportId];
                    level = battleReport.aggressorLevel;
                    name = battleReport.aggressorName;
                    rating = battleReport.aggressorRating;
                }
                else
                {
                    Debug.LogError("Neither cellId nor battleReportId are defined!");
                }

                _nameText.text = name;

                if (rating.HasValue)
                {
                    _ratingObject.SetActive(true);
                    _rating.text = rating.Value.ToString();
                }
                else
                {
                    _ratingObject.SetActive(false);
                }

                // The stored level is shown plus one, so level 0 displays as "1".
                _levelLabel.text = !level.HasValue
                    ? string.Empty
                    : (level.Value + 1).ToString();
            }
            else
            {
                _levelObject.SetActive(false);
                _nameText.gameObject.SetActive(false);
                _ratingObject.SetActive(false);
            }
        }

        /// <summary>
        /// Before the battle starts, State.start is 0 or less and the timer counts down the start
        /// delay. After that it shows the remaining battle time.
        /// </summary>
        public void Update()
        {
            if (State.instance.start <= 0)
            {
                _timerText.text = Converter.MsToFormatedString(rambo.battle.Defs.MAX_START_DELAY - State.instance.time);
            }
            else
            {
                if (!_battleStarted)
                {
                    StartBattle();
                }
                // Remaining time is MAX_DURATION minus the time elapsed since start; for example,
                // a duration of 180000 ms with time 50000 and start 20000 leaves 150000 ms.
                _timerText.text = Converter.MsToFormatedString(
                    rambo.battle.Defs.MAX_DURATION
                    - (State.instance.time
                    - State.instance.start));
            }

            // Action buttons refresh only when energy changes, so affordability updates are driven
            // by energy rather than by every frame.
            if (State.instance.getEnergy() != _prevEnergy)
            {
                if (_prevEnergy != -1)
                {
                    var energyReceive = State.instance.getEnergy() - _prevEnergy;
                    if (energyReceive > 0)
                    {
                        _animatorButtonEnergy.Play("ButtonEnergyIncrease", -1, 0);
                        AudioSystem.Instance.PlaySound(AudioLibrary.Sound_energy_receive, 1);
                        Debug.Log($"energy receive: {energyReceive}");
                    }
                }
                _prevEnergy = State.instance.getEnergy();
                _energyText.text = _prevEnergy.ToString();
                UpdateActionButtons();
            }
            // This only ever shows the button; nothing in this class hides it again. The
            // force-hide flag only stops it from being shown.
            if (State.instance.hq.health < _speedUpHQHealth && !_forceHideSpeedUpButton)
            {
                _speedUpButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Selects every selectable, active squad that shares one action and switches the tool to
        /// that action with all their squad ids. It returns early when every group is already
        /// blinking or when swiping is disabled.
        /// </summary>
        public void SelectAllGroups()
        {
            int activatedGroupsCount = 0;
            foreach (var group in _activeGroups)
                if (group.IsBlinking)
                    ++activatedGroupsCount;
            if (activatedGroupsCount == _activeGroups.Count)
                return;
            if (!this.SquadSwipeEnabled)
                return;
            // Clears both single selections first, so the tool is not left on an individual squad
            // or action.
            _squads.Select(null);
            _actions.Select(null);
            var squadsByActions = new Dictionary<string, List<object>>();
            foreach (var group in _activeGroups)
            {
                if (group.gameObject.activeSelf && group.IsSelectable)
                {
                    if (!squadsByActions.ContainsKey(group.Action))
                        squadsByActions.Add(group.Action, new List<object>());
                    squadsByActions[group.Action].Add(group.SquadId);
                }
            }
            if (squadsByActions.Count > 0)
            {
                // Before any deploy it picks "deploy"; afterwards it picks "flare", falling back
                // to "deploy" when no group is in flare mode. For example, with two flare groups
                // and one deploy group, the two flare ids are switched together.
                string allGroupAction = !_groupDeployed ? "deploy" : "flare";
                if (!squadsByActions.ContainsKey(allGroupAction) && allGroupAction == "flare")
                    allGroupAction = "deploy";
                if (squadsByActions.ContainsKey(allGroupAction))
                {
                    _battleTool.Switch(allGroupAction, squadsByActions[allGroupAction].ToArray());
                    // FakeSelect is used here instead of the selection group, so OnSquadChanged
                    // doesn't switch the tool back to a single squad.
                    foreach (var group in _activeGroups)
                    {
                        if (group.gameObject.activeSelf && group.IsSelectable && group.Action == allGroupAction)
                            group.FakeSelect();
                    }
                }
            }
            // Raised whenever the early returns were passed, even if no group matched the chosen
            // action.
            if (OnAllSquadsSelectedByGroup != null)
                OnAllSquadsSelectedByGroup();
        }

        /// <summary>
        /// Creates one button per squad, up to _maxSquads, ordered by extId. All buttons start in
        /// "deploy" mode and are registered with the squad selection group.
        /// </summary>
        private void InitBattleGroups()
        {
            float spacing = 1f;
            ScreenBattleGroup group = null;
            _squads = new SelectableGroup();
            _squads.Changed += OnSquadChanged;
            List<Squad> squads = new List<Squad>();
            _activeGroups = new List<ScreenBattleGroup>();

            for (int i = 0; i < State.instance.squads.length; i++)
            {
                var squad = (Squad) State.instance.squads.__unsafe_get(i);

                if (_maxSquads <= squads.Count)
                {
                    Debug.LogError("Too many squads for ScreenBattle! : " + squads.Count);
                    break;
                }
                squads.Add(squad);
            }

            // Sorts ascending by extId, so the button order does not depend on the order of
            // State.squads.
            squads.Sort((s1, s2) => { return s1.extId - s2.extId; });

            for (int i = 0; i < squads.Count; i++)
            {
                var squad = squads[i];

                string heroIconPath = null;
                if (squad.hero != null)
                {
                    heroIconPath = _dataCenter.Defs.heroes[squad.hero.def].smallIcon;
                }
                
                GameObject buttonGo = _squadButtonPrefab.InstantiateInParent(_squadsContainer, false);
                SpecialButton specialButton = buttonGo.GetComponent<SpecialButton>();
                if (specialButton != null)
                    specialButton.TutorialName = "SquadButton-" + i;
                
                RectTransform rectTransform = (RectTransform) buttonGo.transform;
                // Buttons are laid out left to right; with a width of 100 and spacing of 1 they
                // sit at x = 0, 101 and 202.
                rectTransform.localPosition = new Vector3((rectTransform.sizeDelta.x + spacing) * i, 0);

                group = buttonGo.GetComponent<ScreenBattleGroup>();
                // A null unit def name or a missing hero gives a null icon path, and the def
                // tables are not looked up.
                group.Init(squad,
                    squad.unitsDef.name == null ? null : _dataCenter.Defs.units[squad.unitsDef.name].smallIcon,
                    heroIconPath);
                group.SetMode("deploy");
                group.SelectAll += SelectAllGroups;
                _activeGroups.Add(group);
                _squads.Add(group);
            }

            // Selects the first group when any exist; with no squads the error below is logged.
            if (_activeGroups.Count > 0)
                _squads.Select(_activeGroups[0]);

            // group stays null only when no squad produced a button.
            if (group == null)
                UnityEngine.Debug.LogError("No groups in ScreenBattle");
        }

        /// <summary>
        /// A selected group switches the tool to that group's current action for its squad alone; a
        /// null selection releases the tool.
        /// </summary>
        private void OnSquadChanged(ISelectable selectable)
        {
            if (selectable != null)
            {
                selectable.Selected = true;
                var group = selectable as ScreenBattleGroup;
                _battleTool.Switch(group.Action, new object[] {group.SquadId});
            }
            else
            {
                _battleTool.Release();
            }
            
            // Clears the action selection only for a non-null squad. A null squad selection leaves
            // actions alone, so OnActionChanged clearing squads doesn't trigger another clear.
            if (_actions != null && selectable != null)
                _actions.Select(null);
        }

        /// <summary>
        /// Unselects every squad button and releases the tool.
        /// </summary>
        public void DeselectGroup()
        {
            foreach (var group in _activeGroups)
            {
                group.Selected = false;
                _battleTool.Release();
            }
        }

        /// <summary>
        /// Creates one button for each action id present in State.actions that has a definition, is
        /// not excluded, and fits under the row cap. It then stacks the energy frame and the
        /// speed-up button above the grid.
        /// </summary>
        private void InitActions()
        {
            _actions = new SelectableGroup();
            _actions.Changed += OnActionChanged;
            
            var index = 0;
            _actionsMap = new Dictionary<BattleActionButton, string>();

            var iterator = State.instance.actions.keys() as StringMapKeyIterator;
            var maxActionButtons = _actionsContainer.constraintCount * _maxActionRows;

            while (iterator.hasNext())
            {
                string actionId = iterator.next();
                if (string.IsNullOrEmpty(actionId) || _excludedActions.Contains(actionId))
                    continue;

                var action = State.instance.defs.actions.@get(actionId) as ActionDef;
                if (action == null)
                    continue;

                // The index counts every defined, non-excluded action before the cap and the
                // null-state check. The same value later sets how many rows the layout reserves.
                index++;
                if (index > maxActionButtons)
                {
                    Debug.LogError(String.Format("Too many actions {0} for existing actions buttons ({1})",
                        index, maxActionButtons));
                    continue;
                }

                if (State.instance.actions.@get(actionId) == null)
                    continue;
                
                var actionButton =
                    _actionButtonPrefab.InstantiateInParent<BattleActionButton>(_actionsContainer.transform, false);
                actionButton.Init(
                    action.cost,
                    ResourceStorage.Instance.Get<Sprite>(_logic.Defs.actions[actionId].icon).Asset);
                actionButton.Button.TutorialName = action.name;
                if (!_actionsMap.ContainsValue(actionId))
                {
                    _actionsMap.Add(actionButton, actionId);
                }
                else
                {
                    UnityEngine.Debug.LogWarning(
                        string.Format(
                            "Button for action \"{0}\" already exists",
                            actionId));
                }

                _actions.Add(actionButton);
            }

            RectTransform rectTransform = (RectTransform) _speedUpButton.transform;

            if (_actionsMap.Count > 0)
            {
                // The energy frame sits one row height times the number of rows above the grid;
                // for example, 4 actions in 3 columns give 2 rows, which with a cell height of 80
                // and spacing of 10 is 180 above the container.
                _energyFrame.localPosition = new Vector3(_energyFrame.localPosition.x,
                    (_actionsContainer.transform as RectTransform).anchoredPosition.y+(_actionsContainer.cellSize.y
                    + _actionsContainer.spacing.y) * Mathf.CeilToInt(index / (float) _actionsContainer.constraintCount));

                // The speed-up button goes 20 units above the top edge of the energy frame.
                rectTransform.localPosition = new Vector2(rectTransform.localPosition.x,
                    _energyFrame.localPosition.y + _energyFrame.sizeDelta.y + 20);
            }
            else
            {
                // Without action buttons, the energy frame is hidden and the speed-up button drops
                // to y = 20.
                _energyFrame.gameObject.SetActive(false);
                rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, 20);
            }
        }

        /// <summary>
        /// A non-null action clears the squad selection, then the tool switches to the mapped
        /// action id with no squad arguments.
        /// </summary>
        private void OnActionChanged(ISelectable selectable)
        {
            if (selectable != null)
            {
                _squads.Select(null);
            }
            
            var actionButton = selectable as BattleActionButton;
            
            if (actionButton != null && _actionsMap.ContainsKey(actionButton))
            {
                _battleTool.Switch(_actionsMap[actionButton]);
            }
        }

        /// <summary>
        /// A button is enabled only when its current cost is no more than the energy available; for
        /// example, a cost of 5 with 4 energy disables it.
        /// </summary>
        private void UpdateActionButtons()
        {
            foreach (var actionPair in _actionsMap)
            {
                int cost = State.instance.getActionCost(actionPair.Value, -1);
                actionPair.Key.SetCost(cost);
                actionPair.Key.Enable = (cost <= State.instance.getEnergy());
            }
        }

        /// <summary>
        /// A squadId of -1 means no specific squad and returns null without logging. An unknown id
        /// logs an error and also returns null.
        /// </summary>
        private ScreenBattleGroup GetGroupBySquadId(int squadId)
        {
            ScreenBattleGroup group = null;

            if (squadId != -1)
            {
                group =
                    _activeGroups.FirstOrDefault(battleGroup => battleGroup.SquadId == squadId);

                if (group == null)
                {
                    Debug.LogError("Bad squadId on OnSquadDeploy : " + squadId);
                }
            }

            return group;
        }

        /// <summary>
        /// The guard makes repeat calls harmless; the only effect is swapping the timer caption to
        /// the end-of-battle text.
        /// </summary>
        private void StartBattle()
        {
            if (_battleStarted)
                return;
            
            _battleStarted = true;
            _timerLabel.text = Locale.TryGet("battle_end_text");
        }

        /// <summary>
        /// Help is shown only while the deploy action is selected, some squad exists, and no action
        /// has been executed yet.
        /// </summary>
        private void OnActionSelected(string action, object[] args)
        {
            SetHelpTextVisible(action == "deploy" && _activeGroups.Count > 0 && !_anyActionExecuted);
        }

        private void OnActionExecuted(BattleAction tool, BattleActionClickResult result, int arg)
        {
            _anyActionExecuted = true;
            
            if (result == BattleActionClickResult.Success)
            {
                switch (tool.Name)
                {
                    case "deploy":
                        OnSquadDeploy(arg);
                        break;
                    case "flare":
                        OnSquadFlare(arg);
                        break;
                }
                string message = tool.Name.ToUpper() + " executed";
                // The cost is the drop in energy since the last Update recorded _prevEnergy; for
                // example, 10 before and 7 now logs " for 3".
                int cost = (_prevEnergy - State.instance.getEnergy());
                if (cost > 0)
                    message += " for " + cost;
                if (arg != -1)
                    message += ", arg " + arg;
                UnityEngine.Debug.Log(message);
            }
            else if (result == BattleActionClickResult.NotEnoughEnergy)
            {
                // A failed energy check alerts the player, plays the shortage animation, and plays
                // the shortage sound.
                _guiManager.ShowAlert(Locale.TryGet("battle_not_enough_energy"));
                _animatorButtonEnergy.Play("ButtonEnergyNotEnough", -1, 0);
                
                AudioSystem.Instance.PlaySound(AudioLibrary.Sound_energy_need, 1);
            }
            else if (result == BattleActionClickResult.InvalidDeploy)
            {
                _guiManager.ShowAlert(Locale.TryGet("battle_invalid_deploy"));
            }
        }


        /// <summary>
        /// Removes the subscriptions made in Init and disposes both selection groups. The null
        /// checks make a second call skip the groups.
        /// </summary>
        public override void Dispose()
        {
            _actionsMap = null;
            _battleTool.ActionExecuted -= OnActionExecuted;
            _battleTool.ActionSelected -= OnActionSelected;
            _timeManager = null;
            
            if (_actions != null)
            {
                _actions.Dispose();
                _actions = null;
            }
            
            if (_squads != null)
            {
                _squads.Dispose();
                _squads = null;
            }
        }

        /// <summary>
        /// The flare cooldown is an absolute time, so the remaining time passed to the buttons is
        /// the cooldown minus now; for example, 12000 - 9000 gives 3000. A squadId of -1 applies it
        /// to every group.
        /// </summary>
        private void OnSquadFlare(int squadId)
        {
            int cooldown = State.instance.getActionCooldown("flare", squadId);
            if (cooldown > State.instance.time)
            {
                if (squadId == -1)
                {
                    foreach (var group in _activeGroups)
                    {
                        group.Cooldown(cooldown - State.instance.time);
                    }
                }
                else
                {
                    var group = GetGroupBySquadId(squadId);
                    if (group != null)
                    {
                        group.Cooldown(cooldown - State.instance.time);
                    }
                }
            }
            // Clears the squad selection after any flare, whether or not a cooldown was started.
            _squads.Select(null);
        }

        /// <summary>
        /// Moves the deployed squad's button, or every button when the id gives no group, into
        /// "flare" mode. It then selects the next squad still waiting to deploy.
        /// </summary>
        private void OnSquadDeploy(int squadId)
        {
            ScreenBattleGroup group = GetGroupBySquadId(squadId);
            
            if (group != null)
            {
                group.SetMode("flare");
            }
            else
            {
                foreach (var battleGroup in _activeGroups)
                {
                    battleGroup.SetMode("flare");
                }    
            }
            
            _groupDeployed = true;
            SelectNextGroup(_squads.Selected as ScreenBattleGroup, "deploy");
            SetHelpTextVisible(false);
        }

        public void SetHelpTextVisible(bool enabled)
        {
            _helpFrame.SetActive(enabled);
        }

        /// <summary>
        /// Searches forward from the given group, wrapping to the start, for a group whose Action
        /// matches. With three groups and the current one at index 1, it checks 2 and then 0. A
        /// null or unknown group clears the selection instead.
        /// </summary>
        private void SelectNextGroup(ScreenBattleGroup group, string action)
        {
            var index = _activeGroups.IndexOf(group);
            if (group == null || index == -1)
            {
                _squads.Select(null);
                return;
            }

            int nextIndex = index + 1;
            int count = _activeGroups.Count;
            ScreenBattleGroup nextGroup = null;

            while (nextIndex != index)
            {
                if (nextIndex >= count)
                    nextIndex = 0;

                if (_activeGroups[nextIndex].Action == action)
                {
                    nextGroup = _activeGroups[nextIndex];
                    break;
                }

                // After wrapping back to the start index, the increment is skipped so the loop
                // condition ends the search.
                if (nextIndex != index)
                    nextIndex++;
            }

            // Passing null when nothing matched clears the squad selection, which releases the
            // tool through OnSquadChanged.
            _squads.Select(nextGroup);
        }

        /// <summary>
        /// The first click only arms confirmation by relabeling the button, tinting it red and
        /// adding a glow material. The second click disables every squad, locks the button, fires
        /// the retreat action and sends the retreat command.
        /// </summary>
        public void OnRetreatClicked()
        {
            if (!_retreatButtomConfirmStage)
            {
                _retreatButton.GetComponentInChildren<Text>()
                    .text = Locale.TryGet("screen_battle_button_retreat_confirm");
                _retreatButton.GetComponent<Image>().color = Color.red;
                var material = UnityEngine.Resources.Load<Material>("Materials/RewardButtonGlow");
                _retreatButton.image.material = material;
                _retreatButtomConfirmStage = true;
                return;
            }
            
            _squads.Select(null);
            foreach (var group in _activeGroups)
            {
                group.Disable();
            }
            _retreatButton.GetComponentInChildren<Text>()
                .text = Locale.TryGet("screen_battle_button_retreating");
            _retreatButton.interactable = false;
            _retreatButton.image.material = null;
            // The tool is switched to "retreat" before the click, so that click executes the
            // retreat. It is released right after.
            _battleTool.Switch("retreat");
            _battleTool.OnClick(Vector2.zero);
            _battleTool.Release();
            _logic.Commands.BattleRetreat();
        }

        /// <summary>
        /// Only stops Update from showing the speed-up button; a button that is already visible
        /// stays visible.
        /// </summary>
        public void SetForceHideSpeedUpButton(bool value)
        {
            _forceHideSpeedUpButton = value;
        }
        
        public void SetRetreatButtonVisible(bool value)
        {
            _retreatButton.gameObject.SetActive(value);
        }
        
        public void SetTimerBlockVisible(bool value)
        {
            _timerBlock.SetActive(value);
        }

        public void SetSquadsSwipeTipActive(bool value)
        {
            _squadsSwipeTip.SetActive(value);
        }
    }
}
