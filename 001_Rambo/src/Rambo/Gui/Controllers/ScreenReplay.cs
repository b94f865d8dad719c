/*
 * Drives the controls shown while a battle replay plays and after it ends. Setup must run first:
 * it wires the modal shelter, fills the localized labels and records the back button's starting
 * position, which HideReplayFinishedMenu later puts back. Init takes the battle length, the
 * aggressor name, the squads and the time manager. It rebuilds the squad list sorted by extId and
 * passes the time manager to the speed-up button. ShowReplayFinishedMenu and
 * HideReplayFinishedMenu switch between the playing layout and the finished layout, and the two
 * click handlers raise ExitReplay and ReplayAgain for the owner to handle.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.SharedLogic;
using rambo.battle;
using Rambo.Battle.Initialization;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ScreenReplay : GuiController
    {
        [SerializeField] private Elements.SpeedupTimeButton _speedUpButton;
        [SerializeField] private GameObject _playAgainButton;
        [SerializeField] private RectTransform _backButton;
        [SerializeField] private Text _playAgainButtonLabel;
        [SerializeField] private Text _homeButtonLabel;
        [SerializeField] private GameObject _timerFrame;
        [SerializeField] private Text _timerLabel;
        [SerializeField] private Text _timerText;
        [SerializeField] private Text _agressorName;
        [SerializeField] private Modal _shelter;
        [SerializeField] private RectTransform _squadsContainer;
        [SerializeField] private GameObject _squadItemPrefab;
        [SerializeField] private RectTransform _backButtonsContainer;
        [SerializeField] private GameObject _endReplayHeader;
        [SerializeField] private Text _endReplayLabel;

        public event Action ReplayAgain;
        public event Action ExitReplay;

        /// <summary>
        /// Captured in Setup; HideReplayFinishedMenu restores it after ShowReplayFinishedMenu has
        /// reparented the button.
        /// </summary>
        private Vector3 _backButtonInitPosition;
        /// <summary>
        /// Total replay length in the same units as State.instance.time; Update subtracts the
        /// elapsed time from it to show a countdown.
        /// </summary>
        private int _battleDuration;

        public void Setup(string backButtonCaption)
        {
            IsModal = true;
            _shelter.Init(_guiManager, this);

            _timerLabel.text = Locale.TryGet("replay_end_text");
            _playAgainButtonLabel.text = Locale.TryGet("replay_again");
            _homeButtonLabel.text = backButtonCaption;

            _backButtonInitPosition = _backButton.anchoredPosition;
            
            _endReplayLabel.text = Locale.TryGet("replay_ended");
        }

        public void Init(int duration, string agressorName, IEnumerable<rambo.battle.Squad> squads, BattleTimeManager timeManager)
        {
            // A zero or negative duration falls back to Defs.MAX_DURATION, so the countdown starts
            // from the maximum battle length instead.
            _battleDuration = duration <= 0 ? rambo.battle.Defs.MAX_DURATION : duration;

            InitSquads(squads);
            _agressorName.text = Locale.TryGet("agressor_name", agressorName);
            // Uses the squads container's local x and its height as the label's position, so the
            // label sits relative to the squad list.
            _agressorName.transform.AsRectTransform().anchoredPosition = new Vector3(_squadsContainer.transform.localPosition.x, _squadsContainer.sizeDelta.y);
            _speedUpButton.Init(timeManager);
        }

        private void InitSquads(IEnumerable<rambo.battle.Squad> squads)
        {
            // Removes the items left by an earlier Init before new ones are created.
            for (int i = _squadsContainer.childCount - 1; i >= 0; i--)
            {
                var child = _squadsContainer.GetChild(i);
                if (child != null && child.gameObject != null)
                    GameObject.Destroy(child.gameObject);
            }

            var sortedSquads = new List<rambo.battle.Squad>(squads);
            // Sorts by ascending extId: with extIds 5 and 2 the comparer returns 3, so the squad
            // with 2 comes first.
            sortedSquads.Sort( (s1, s2) => s1.extId - s2.extId);

            foreach (var squad in sortedSquads)
            {
                var item = _squadItemPrefab.InstantiateInParent<Elements.ReplaySquadElement>(_squadsContainer);
                item.Init(_logic, squad);
            }
        }

        public void OnBackButtonClicked()
        {
            if (ExitReplay != null)
                ExitReplay();
        }

        public void OnPlayAgainClicked()
        {
            // Restores the playing layout before listeners restart the replay.
            HideReplayFinishedMenu();
            
            if (ReplayAgain != null)
                ReplayAgain();
        }

        public void ShowReplayFinishedMenu()
        {
            _backButton.InitializeParent(_backButtonsContainer);
            EnablePlayAgainButton(true);
        }

        private void HideReplayFinishedMenu()
        {
            _backButton.InitializeParent(transform);
            // The anchors are reset before the saved anchoredPosition is applied, because that
            // position is measured against the anchors.
            _backButton.anchorMin = _backButton.anchorMax = Vector2.one;
            _backButton.anchoredPosition = _backButtonInitPosition;
            EnablePlayAgainButton(false);
        }

        /// <summary>
        /// A single flag switches layouts. True shows the play-again button, the shelter and the
        /// end header, and hides the squads, speed-up button, timer and aggressor name. False does
        /// the reverse.
        /// </summary>
        private void EnablePlayAgainButton(bool enable)
        {
            _playAgainButton.SetActive(enable);
            _shelter.gameObject.SetActive(enable);
            _squadsContainer.gameObject.SetActive(!enable);
            _speedUpButton.gameObject.SetActive(!enable);
            _timerFrame.SetActive(!enable);
            _agressorName.gameObject.SetActive(!enable);
            _endReplayHeader.SetActive(enable);
            
        }

        void Update()
        {
            if (State.instance != null)
            {
                // Runs only while a battle State exists. For example, a duration of 180000 and a
                // time of 60000 format 120000 as the time left.
                _timerText.text = Converter.MsToFormatedString(_battleDuration - State.instance.time, true);
            }
         
        }
    }
}
