/*
 * Handles the battle side of the tutorial. Methods tagged ActionHandler act on the running battle
 * at once: they toggle input, set the time scale, change highlights and arrows, make scripted
 * clicks, or start a cell battle or a mine visit. Methods tagged SkipHandler subscribe to a game
 * or battle event and call FireSkipAction when the awaited event arrives, unsubscribing themselves
 * around that call. Each pending wait leaves a marker in a field, and ClearSkipEvents reads these
 * markers to unhook whatever is still attached. Most handlers reach the battle through
 * State.instance.eventHandler cast to BattleVisualizer, and they do nothing when either is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JsonFx.Json;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Configuration;
using Elravan.Locale;
using Elravan.SharedLogic;
using rambo.battle;
using Rambo.Battle;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.SharedLogic;
using Rambo.Tutorial;
using lanvetor.rambo.gameData;
using UnityEngine;
using Rambo.Common;

namespace Rambo.Tutorial.Helpers
{
    public class BattleHelper : BaseHelper
    {
        private readonly ISharedLogic _logic;
        /// <summary>
        /// True while GameStateManagerOnSwitchBattleComplete is subscribed to
        /// GameStateManager.SwitchComplete, so ClearSkipEvents unsubscribes only when a
        /// subscription was actually made.
        /// </summary>
        private bool _switchUsed;
        private ITickEvent _tick;
        private GuiManager _guiManager;

        /// <summary>
        /// Definition id awaited by the ObjectDestroyed skip; a non-empty value tells
        /// ClearSkipEvents that OnObjectDestroyed is still attached to the visualizer.
        /// </summary>
        protected string _awaitingObjectDestroyed;
        /// <summary>
        /// True while OnAllSquadsSelectedByGroup is attached to the battle screen; ClearSkipEvents
        /// checks it before cleaning up.
        /// </summary>
        protected bool _awaitingAllSquadsSelectedByGroup;
        /// <summary>
        /// Game state names the CurrentLocation skip waits for; it is set together with the
        /// GameStateChanged subscription, and ClearSkipEvents treats non-null as the cue to
        /// unsubscribe.
        /// </summary>
        private string[] _targetStates;
        /// <summary>
        /// Action name awaited by the BattleActionDone skip; null or empty accepts any acquired
        /// action.
        /// </summary>
        private string _awaitingBattleAction;

        public BattleHelper(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager)
            : base(dataCenter)
        {
            _logic = logic;
            _guiManager = guiManager;
        }

        [DefferedHandler(TutorSkipActionType.BattleActionDone)]
        protected void DefferedBattleActionDone(string value, Dictionary<string, string> additionalParams)
        {
            // The battle can only be hooked while a State instance exists and its event handler is
            // a BattleVisualizer; otherwise the step has no effect.
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // OnActionExecuted hides the tutorial arrow as soon as an action is acquired;
                    // ClearDefferedEvents removes this subscription again.
                    visualizer.BattleTool.ActionExecuted += OnActionExecuted;
                }
            }
        }

        [ActionHandler(TutorStartActionType.SetEnableActions)]
        protected void SetEnableActions(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                // bool.Parse accepts only true or false in any letter case and throws
                // FormatException on anything else; EnableClick is set on the type, not on a
                // screen instance.
                ScreenBattleGroup.EnableClick = bool.Parse(value);
            }
        }

        [ActionHandler(TutorStartActionType.TimeScale)]
        protected void TimeScale(string value, Dictionary<string, string> additionalParams)
        {
            // Parsed with the invariant culture, so "0.5" reads as one half whatever the device
            // locale.
            Time.timeScale = float.Parse(value, CultureInfo.InvariantCulture);
            // A scale below float.Epsilon, in practice "0", counts as a pause, and only in that
            // case is the battle tool's Release called; any non-zero scale leaves the tool alone.
            if (Time.timeScale < float.Epsilon && State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.BattleTool.Release();
                }
            }
        }

        [ActionHandler(TutorStartActionType.StopBattleTimer)]
        private void StopBattleTimer(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                // The parsed flag goes straight to StopInitialTimer; without a battle State the
                // step is ignored.
                State.instance.StopInitialTimer(bool.Parse(value));
            }
        }

        private void OnActionExecuted(BattleAction battleAction, BattleActionClickResult result, int i)
        {
            // Only an Acquired click result hides the arrow; any other result leaves it shown.
            if (result == BattleActionClickResult.Acquired)
            {
                HideBattleArrow(string.Empty, null);
            }
        }

        [ActionHandler(TutorStartActionType.AttackNpc)]
        protected void AttackNpc(string value, Dictionary<string, string> additionalParams)
        {
            // Tutorial battle coins are added through the shared logic commands before the battle
            // starts; value is the id of an open global map cell and is passed along with that
            // cell's NpcMapId.
            _logic.Commands.AddTutorialBattleCoins();
            GameStateManager.StartCellBattle(value, _dataCenter.GlobalMapModel.GetOpenCell(value).NpcMapId);
        }

        [ActionHandler(TutorStartActionType.GotoMine)]
        protected void GotoMine(string value, Dictionary<string, string> additionalParams)
        {
            // LastCapturedCell is a sentinel: the real cell id is looked up by
            // lastCapturedSellType, which must then be in additionalParams or the dictionary
            // indexer throws KeyNotFoundException.
            if (value == LastCapturedCell)
            {
                string mineId = _dataCenter.GlobalMapModel.GetLastCapturedCell(additionalParams["lastCapturedSellType"]);
                // A null id means no captured cell of that type was found; an error is logged and
                // no navigation happens.
                if (mineId != null)
                {
                    GameStateManager.GoToMine(_dataCenter.GlobalMapModel.GetOpenCell(mineId).PlayerMapId, mineId, null);
                }
                else
                {
                    Debug.LogError("cant find LastCapturedObject with type " + additionalParams["lastCapturedSellType"]);
                }
            }
            else
            {
                // Any other value is used directly as the cell id, and its PlayerMapId is passed
                // as the mine's map.
                GameStateManager.GoToMine(_dataCenter.GlobalMapModel.GetOpenCell(value).PlayerMapId, value, null);
            }
        }

        [ActionHandler(TutorStartActionType.LockBattleActions)]
        protected void LockBattleActions(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // Stores the flag on the battle tool; DoBattleAction clears it for the
                    // duration of its own scripted click.
                    visualizer.BattleTool.LockBattleActions = bool.Parse(value);
                }
            }
        }

        [ActionHandler(TutorStartActionType.HighlightBattleMapItemOn)]
        protected void HighlightObject(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // value is the integer id of the battle map item; a non-numeric value makes
                    // int.Parse throw.
                    visualizer.HighlightMapItem(int.Parse(value), true);
                }
            }
        }

        [ActionHandler(TutorStartActionType.HighlightBattleMapItemOff)]
        protected void UnHighlightObject(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.HighlightMapItem(int.Parse(value), false);
                }
            }
        }

        [ActionHandler(TutorStartActionType.DoBattleAction)]
        protected void DoBattleAction(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // The current lock is saved and cleared so the scripted click runs with the
                    // lock off, then the saved state is put back. Example: with LockBattleActions
                    // true, centerX "12.5" and centerY "4", OnClick receives (12.5, 4) and the
                    // tool ends locked again.
                    bool lockClick = visualizer.BattleTool.LockBattleActions;
                    visualizer.BattleTool.LockBattleActions = false;
                    // centerX and centerY are required; a missing key throws KeyNotFoundException
                    // before the lock is restored.
                    visualizer.BattleTool.OnClick(new Vector2(float.Parse(additionalParams["centerX"], CultureInfo.InvariantCulture), float.Parse(additionalParams["centerY"], CultureInfo.InvariantCulture)));
                    visualizer.BattleTool.LockBattleActions = lockClick;
                }
            }
        }

        [ActionHandler(TutorStartActionType.ShowBattleArrow)]
        protected void ShowBattleArrow(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    Vector3 position;
                    // ArrowGetPositionMethod names a parameterless non-public instance method of
                    // this object that returns a Vector3, such as GetCenterOfFirstDeployZone; it
                    // is found by reflection and its boxed result is unboxed.
                    if (additionalParams.ContainsKey("ArrowGetPositionMethod"))
                    {
                        // use method in object as reference for position
                        string methodName = additionalParams["ArrowGetPositionMethod"];
                        position = (Vector3) GetType().GetMethod(methodName,
                                                      BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(this, new object[0]);
                    }
                    else
                    {
                        // Height defaults to zero when arrowZ is absent.
                        float z = 0;
                        if (additionalParams.ContainsKey("arrowZ"))
                        {
                            z = float.Parse(additionalParams["arrowZ"], CultureInfo.InvariantCulture);
                        }
                        
                        // arrowX and arrowY are ground coordinates mapped to world X and Z, with
                        // arrowZ as the world Y height. Example: arrowX "5", arrowY "7" and arrowZ
                        // "1" give (5, 1, 7).
                        position = new Vector3(float.Parse(additionalParams["arrowX"], CultureInfo.InvariantCulture), z, float.Parse(additionalParams["arrowY"], CultureInfo.InvariantCulture));
                    }
                    visualizer.ShowArrow(position, -90);
                }
            }
        }

        /// <summary>
        /// Reached through ArrowGetPositionMethod; returns Vector3.zero when no battle visualizer
        /// is active, which places the arrow at the world origin.
        /// </summary>
        private Vector3 GetCenterOfFirstDeployZone()
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    return visualizer.GetCenterOfFirstDeployZone();
                }
            }
            return Vector3.zero;
        }

        [ActionHandler(TutorStartActionType.HideBattleArrow)]
        protected void HideBattleArrow(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.HideArrow();
                }
            }
        }

        [SkipHandler(TutorSkipActionType.SwitchComplete)]
        protected void SwitchComplete(string value, Dictionary<string, string> additionalParams)
        {
            // GameStateManagerOnSwitchBattleComplete fires the skip on the next completed switch;
            // _switchUsed records the subscription for ClearSkipEvents.
            GameStateManager.SwitchComplete += GameStateManagerOnSwitchBattleComplete;
            _switchUsed = true;
        }

        [SkipHandler(TutorSkipActionType.ObjectDestroyed)]
        protected void ObjectDestroyed(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // The awaited id is stored only when the subscription is really made, which
                    // keeps the marker in step with the handler.
                    _awaitingObjectDestroyed = value;
                    visualizer.OnObjectDestroyed += OnObjectDestroyed;
                }
            }
        }

        protected void OnObjectDestroyed(string def, int id)
        {
            // Destructions of other definitions are ignored and the subscription stays in place.
            if (_awaitingObjectDestroyed == def)
            {
                FireSkipAction();
                CleanObjectDestroyed();
            }
        }

        protected void CleanObjectDestroyed()
        {
            // The marker is cleared before unsubscribing, so the wait counts as finished even when
            // no visualizer is left to unhook from.
            _awaitingObjectDestroyed = null;
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.OnObjectDestroyed -= OnObjectDestroyed;
                }
            }
        }


        [SkipHandler(TutorSkipActionType.AllSquadsSelectedByGroup)]
        protected void AllSquadsSelectedByGroup(string value, Dictionary<string, string> additionalParams)
        {
            // TryGet gives null when the battle screen is not open; nothing is awaited then and
            // the flag stays false.
            ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.OnAllSquadsSelectedByGroup += OnAllSquadsSelectedByGroup;
                _awaitingAllSquadsSelectedByGroup = true;
            }
        }

        protected void OnAllSquadsSelectedByGroup()
        {
            FireSkipAction();
            CleanAllSquadsSelectedByGroup();
        }

        protected void CleanAllSquadsSelectedByGroup()
        {
            // The flag is reset only if the screen can still be found; otherwise it stays true and
            // the next ClearSkipEvents tries again.
            ScreenBattle screenBattle = _guiManager.TryGet<ScreenBattle>();
            if (screenBattle != null)
            {
                screenBattle.OnAllSquadsSelectedByGroup -= OnAllSquadsSelectedByGroup;
                _awaitingAllSquadsSelectedByGroup = false;
            }
        }

        [SkipHandler(TutorSkipActionType.CurrentLocation)]
        protected void CurrentLocation(string value, Dictionary<string, string> additionalParams)
        {
            // A null or empty value is ignored and no skip fires.
            if (string.IsNullOrEmpty(value)) return;
            // value lists acceptable states separated by '|', matched against
            // GameState.ToString(). Example: with "StateA|StateB", the skip fires at once if the
            // current state prints as StateB, and otherwise waits for a change to either.
            var skipValues = value.Split('|');
            if (skipValues.Contains(GameStateManager.GameState.ToString()))
            {
                FireSkipAction();
            }
            else
            {
                _targetStates = skipValues;
                GameStateManager.GameStateChanged += GameStateManagerOnGameStateChanged;
            }
        }

        private void GameStateManagerOnGameStateChanged(GameState gameState)
        {
            // A null state or a state not in the list is ignored and keeps the subscription.
            if (gameState != null && _targetStates.Contains(gameState.ToString()))
            {
                _targetStates = null;
                GameStateManager.GameStateChanged -= GameStateManagerOnGameStateChanged;
                FireSkipAction();
            }
        }

        private void GameStateManagerOnSwitchBattleComplete(BattleVisualizer visualizer)
        {
            // Unsubscribing first means each SwitchComplete step fires the skip only once.
            GameStateManager.SwitchComplete -= GameStateManagerOnSwitchBattleComplete;
            _switchUsed = false;
            FireSkipAction();
        }

        [SkipHandler(TutorSkipActionType.BattleEnd)]
        protected void BattleEnd(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // OnBattleEnded detaches itself and fires the skip when the battle reports its
                    // end.
                    visualizer.BattleEnded += OnBattleEnded;
                }
            }
        }

        private void OnBattleEnded()
        {
            // The skip fires even when no visualizer is found to detach from.
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.BattleEnded -= OnBattleEnded;
                }
            }

            FireSkipAction();
        }

        [SkipHandler(TutorSkipActionType.BattleActionDone)]
        protected void BattleActionDone(string value, Dictionary<string, string> additionalParams)
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.BattleTool.ActionExecuted += BattleToolOnActionExecuted;
                    // The name is stored after subscribing; ClearSkipEvents resets both together.
                    _awaitingBattleAction = value;
                }
            }
        }

        private void BattleToolOnActionExecuted(BattleAction battleAction, BattleActionClickResult result, int i)
        {
            if (result == BattleActionClickResult.Acquired)
            {
                // An empty awaited name accepts any acquired action; otherwise BattleAction.Name
                // must match exactly. Example: awaiting "X", an acquired "Y" is ignored and the
                // handler stays attached.
                if (string.IsNullOrEmpty(_awaitingBattleAction)
                    || _awaitingBattleAction == battleAction.Name)
                {
                    if (State.instance != null)
                    {
                        BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                        if (visualizer != null)
                        {
                            visualizer.BattleTool.ActionExecuted -= BattleToolOnActionExecuted;
                        }
                    }
                    FireSkipAction();
                    _awaitingBattleAction = null;
                }
            }
        }

        /// <summary>
        /// Undoes the subscription made by DefferedBattleActionDone and disposes _tick when one is
        /// set.
        /// </summary>
        public override void ClearDefferedEvents()
        {
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    visualizer.BattleTool.ActionExecuted -= OnActionExecuted;
                }
            }
            if (_tick != null)
            {
                _tick.Dispose();
                _tick = null;
            }
        }

        public override void ClearSkipEvents()
        {
            // Each wait is unhooked only when its marker shows it was set up, and the marker is
            // reset with it.
            if (_switchUsed)
            {
                GameStateManager.SwitchComplete -= GameStateManagerOnSwitchBattleComplete;
                _switchUsed = false;
            }
            if (State.instance != null)
            {
                BattleVisualizer visualizer = State.instance.eventHandler as BattleVisualizer;
                if (visualizer != null)
                {
                    // These removals run whenever a visualizer exists, whether or not
                    // BattleActionDone or BattleEnd subscribed.
                    visualizer.BattleTool.ActionExecuted -= BattleToolOnActionExecuted;
                    _awaitingBattleAction = null;
                    visualizer.BattleEnded -= OnBattleEnded;
                }
            }
            if (_targetStates != null)
            {
                _targetStates = null;
                GameStateManager.GameStateChanged -= GameStateManagerOnGameStateChanged;
            }
            if (!String.IsNullOrEmpty(_awaitingObjectDestroyed))
            {
                CleanObjectDestroyed();
            }
            if (_awaitingAllSquadsSelectedByGroup)
            {
                CleanAllSquadsSelectedByGroup();
            }
        }

    }
}
