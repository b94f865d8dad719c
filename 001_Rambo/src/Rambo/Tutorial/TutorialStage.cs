/*
 * Runs a tutorial stage step by step. Init hooks OnSkipActionDone to every helper and starts the
 * loop in NextSubStage. That loop runs the shared and per-step start actions, shows the step's
 * message and arms its skip action, then waits. OnSkipActionDone clears the helpers' skip events,
 * closes the message and re-enters the loop. _active is the shared guard: Uninit sets it false
 * only once per Init and unhooks the helpers, so a late skip event cannot move a stage that has
 * been torn down.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Rambo.Tutorial.Helpers;

namespace Rambo.Tutorial
{
    /// <summary>
    /// A tutorial stage read from "Tutorial/&lt;stage&gt;": its sub stages run one after another, each ending on its
    /// skip action. The stage itself moves on only when a sub stage's SkipStage action changes the player's stage.
    /// </summary>
    public class TutorialStage
    {
        [JsonName("name")] public string Name { get; set; }
        [JsonName("skipOnReload")] public bool SkipOnReload { get; set; }
        [JsonName("subStages")] public List<TutorialSubStage> SubStages { get; set; }

        private NpcDialogManager _dialogManager;
        private List<BaseHelper> _helpers;
        private TutorialSubStage _commonSettings;
        private TutorMessageType _messageType;
        private int _subStageIndex;
        private bool _active;

        public event Action StageDone;

        public void Init(NpcDialogManager dialogManager, List<BaseHelper> helpers, TutorialSubStage commonSettings)
        {
            _dialogManager = dialogManager;
            _helpers = helpers;
            _commonSettings = commonSettings;
            _active = true;
            foreach (BaseHelper helper in _helpers)
            {
                helper.SkipActionDone += OnSkipActionDone;
            }
            // Starts one below zero so that the first increment in NextSubStage picks index 0.
            _subStageIndex = -1;
            NextSubStage();
        }

        public void Uninit()
        {
            if (!_active)
            {
                return;
            }
            _active = false;
            CloseMessage();
            foreach (BaseHelper helper in _helpers)
            {
                helper.SkipActionDone -= OnSkipActionDone;
                helper.ClearSkipEvents();
                helper.ClearDefferedEvents();
            }
        }

        /// <summary>
        /// A step without a skip action goes straight on; the loop stops when a start action ended the stage.
        /// </summary>
        private void NextSubStage()
        {
            while (_active)
            {
                _subStageIndex++;
                // A null list counts as empty, so StageDone fires on the first pass. With three
                // sub stages, it fires once the index reaches 3.
                if (SubStages == null || _subStageIndex >= SubStages.Count)
                {
                    if (StageDone != null)
                    {
                        StageDone();
                    }
                    return;
                }

                TutorialSubStage subStage = SubStages[_subStageIndex];
                if (_commonSettings != null)
                {
                    // The common settings' start actions run again before every sub stage's own,
                    // not just once per stage.
                    _commonSettings.RunStartActions(_helpers);
                }
                subStage.RunStartActions(_helpers);
                // This check comes right after the start actions, so a stage they tore down shows
                // no message and arms no skip action.
                if (!_active)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(subStage.Message))
                {
                    // A step that names no message type uses Dialog. The instance is kept in
                    // _messageType so that CloseMessage can close it later.
                    _messageType = TutorMessageType.Create(subStage.MessageType ?? "Dialog");
                    _messageType.Show(subStage.Message, _dialogManager, subStage);
                }

                // True means a skip action is now waiting: control leaves the loop until
                // OnSkipActionDone calls back in. False closes this step's message and goes
                // straight on to the next index.
                if (subStage.RunSkipAction(_helpers))
                {
                    return;
                }
                CloseMessage();
            }
        }

        private void OnSkipActionDone()
        {
            foreach (BaseHelper helper in _helpers)
            {
                helper.ClearSkipEvents();
            }
            CloseMessage();
            NextSubStage();
        }

        private void CloseMessage()
        {
            if (_messageType != null)
            {
                _messageType.Close(_dialogManager);
                _messageType = null;
            }
        }
    }
}
