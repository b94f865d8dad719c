using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Tutorial;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    /// <summary>
    /// Plays a mission dialog: its speeches one after another, each until the player taps, and its
    /// choice, whose index picks the reputation type of the stage ("force" for the first text,
    /// "loyality" for the second, as TutorialDialog lays them out). Closes itself after the last
    /// entry.
    /// </summary>
    public class QuestNpcDialogQueue
    {
        private static readonly string[] ReputationTypes = { "force", "loyality" };

        private const string _animName = "talk01";
        private const float _animDuration = 2f;
        private const float _animCrossFade = 0.2f;

        private readonly DefData _defs;
        private readonly MissionDialogDef _dialogDef;
        private readonly MissionState _missionState;

        private NpcDialogManager _dialogManager;
        private TouchOutsideHandler _tapHandler;
        private int _index;

        public event Action<string> ReputationChosen;

        public QuestNpcDialogQueue(DefData defs, MissionDialogDef dialogDef, MissionState missionState)
        {
            _defs = defs;
            _dialogDef = dialogDef;
            _missionState = missionState;
        }

        public void Show()
        {
            _dialogManager = new NpcDialogManager(_defs, new List<string>(), true);
            _tapHandler = new GameObject("QuestNpcDialogTap").AddComponent<TouchOutsideHandler>();
            _index = -1;
            ShowNext();
        }

        private void ShowNext()
        {
            _tapHandler.OnPointerOutsideClick -= OnTap;
            _dialogManager.HideSpeech();
            _index++;
            if (_index >= _dialogDef.dialogs.Length)
            {
                Close();
                return;
            }

            var entry = _dialogDef.dialogs[_index];
            if (entry.speech != null)
            {
                _dialogManager.ShowSpeech(entry.speech.npc, _animName, _animDuration, _animCrossFade, entry.speech.text, GetLocation(entry.speech.placement));
                _tapHandler.OnPointerOutsideClick += OnTap;
            }
            else if (entry.choice != null)
            {
                _dialogManager.ShowChoice(entry.choice, _missionState, OnChoice);
            }
            else
            {
                ShowNext();
            }
        }

        private void OnTap(GameObject target)
        {
            ShowNext();
        }

        private void OnChoice(int index)
        {
            if (ReputationChosen != null && index >= 0 && index < ReputationTypes.Length)
            {
                ReputationChosen(ReputationTypes[index]);
            }
            ShowNext();
        }

        /// <summary>
        /// The placement names a side of the screen ("left", "right", "middle"); anything else is
        /// the left side.
        /// </summary>
        private static TutorialNpc.NpcLocation GetLocation(string placement)
        {
            foreach (TutorialNpc.NpcLocation location in Enum.GetValues(typeof(TutorialNpc.NpcLocation)))
            {
                if (string.Equals(location.ToString(), placement, StringComparison.OrdinalIgnoreCase))
                {
                    return location;
                }
            }
            return TutorialNpc.NpcLocation.Left;
        }

        private void Close()
        {
            _dialogManager.Dispose();
            UnityEngine.Object.Destroy(_tapHandler.gameObject);
        }
    }
}
