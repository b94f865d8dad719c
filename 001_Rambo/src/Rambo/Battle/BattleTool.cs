/*
 * Routes map clicks to the selected battle action and counts how often each action reports an
 * execution. The constructor hands CallExecuted to the static BattleAction.Initialize, so
 * executions come back through that callback. Switch must be called before clicks do anything, and
 * Dispose tears down the static BattleAction setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rambo.Battle
{
    public class BattleTool : IDisposable, IClickEventListener
    {
        public event Action<string, object[]> ActionSelected;
        public event Action<BattleAction, BattleActionClickResult, int> ActionExecuted;

        private BattleAction _currentTool;
        private readonly rambo.battle.State _battleLogicState;
        private readonly ActionEntryStorage _actionStorage;

        public bool LockBattleActions { get; set; }

        private Dictionary<string, int> _usedActions = new Dictionary<string, int>();

        public BattleTool(rambo.battle.State battleLogicState, ActionEntryStorage actionStorage)
        {
            // The callback registered here is the only path by which executions reach
            // ActionExecuted listeners and the use counts.
            BattleAction.Initialize(battleLogicState, actionStorage, CallExecuted);
            _currentTool = null;
        }

        public int GetActionUseCount(string action)
        {
            // An action name that has never executed yields 0 rather than throwing.
            return _usedActions.ContainsKey(action) ? _usedActions[action] : 0;
        }

        public void Switch(string actionName, params object[] args)
        {
            // Each switch builds a fresh action that replaces the previous one; args reach it only
            // when at least one is given, so a null or empty array leaves its defaults.
            _currentTool = BattleAction.Create(actionName);
            if (args != null && args.Length > 0)
                _currentTool.SetArgs(args);

            if (ActionSelected != null)
                ActionSelected(actionName, args);
        }

        public void Release()
        {
            _currentTool = null;
        }

        public void OnClick(Vector2 coords)
        {
            // While locked, clicks are dropped even when a tool is selected.
            if (LockBattleActions)
                return;

            if (_currentTool != null)
                _currentTool.Click(coords);
        }

        public void Dispose()
        {
            BattleAction.Dispose();

            ActionExecuted = null;
            ActionSelected = null;
            _usedActions.Clear();
        }

        private void CallExecuted(BattleAction type, BattleActionClickResult result, int arg)
        {
            if (ActionExecuted != null)
                ActionExecuted(type, result, arg);

            // Listeners run before the count rises, so a listener calling GetActionUseCount on a
            // first execution reads 0, and the count becomes 1 afterwards.
            if (_usedActions.ContainsKey(type.Name))
                _usedActions[type.Name]++;
            else
                _usedActions.Add(type.Name, 1);
        }
    }
}
