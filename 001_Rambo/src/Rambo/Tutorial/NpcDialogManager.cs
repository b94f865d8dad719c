using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Tutorial
{
    /// <summary>
    /// Shows the tutorial's messages: short and lock-down messages on the TutorialDialog, and NPC speech as the
    /// NPC on the NpcViewer with a speech bubble. A speech may carry the icon of a unit or an action; tapping it
    /// asks to go to that unit or action.
    /// </summary>
    public class NpcDialogManager : IDisposable
    {
        public enum DialogType
        {
            ShortMsg,
            LockDownMsg,
        }

        private const string _dialogPrefab = "Gui/Tutorial/TutorialDialog";
        private const string _viewerPrefab = "Gui/Tutorial/NpcViewer";

        private readonly DefData _defs;
        private readonly List<string> _npcIds;
        private readonly bool _is2d;
        private TutorialDialog _dialog;
        private NpcViewer _viewer;
        private string _unitId;
        private string _actionId;

        public event Action OnShow;
        public event Action<string> GotoUnit;
        public event Action<string> GotoAction;

        /// <summary>
        /// The first of the NPC ids speaks when a message names none; in 2D mode the ids are sprite names.
        /// </summary>
        public NpcDialogManager(DefData defs, List<string> npcIds, bool is2d)
        {
            _defs = defs;
            _npcIds = npcIds;
            _is2d = is2d;
        }

        public void ShowDialog(DialogType type, string message)
        {
            TutorialDialog dialog = GetDialog();
            if (type == DialogType.LockDownMsg)
            {
                dialog.ShowLockDownMessage(message);
            }
            else
            {
                dialog.ShowShortMessage(message);
            }
            FireShow();
        }

        public void HideDialog()
        {
            if (_dialog != null)
            {
                _dialog.HideShortMessage();
                _dialog.HideLockDownMessage();
            }
        }

        /// <summary>
        /// The unit or action mode set before applies to this speech only.
        /// </summary>
        public void ShowSpeech(string npcId, string animName, float animDuration, float animCrossFade, string message, TutorialNpc.NpcLocation location)
        {
            NpcViewer viewer = GetViewer();
            string npc = npcId ?? _npcIds[0];
            if (_is2d)
            {
                viewer.ShowNpcSprite(npc, location);
            }
            else
            {
                viewer.LoadNpc(npc);
            }
            viewer.PlayAnimation(animName, animDuration, animCrossFade);

            string icon = null;
            Action onUnitView = null;
            string unitId = _unitId;
            string actionId = _actionId;
            if (unitId != null)
            {
                icon = _defs.units[unitId].icon;
                onUnitView = () => { if (GotoUnit != null) GotoUnit(unitId); };
            }
            else if (actionId != null)
            {
                icon = _defs.actions[actionId].icon;
                onUnitView = () => { if (GotoAction != null) GotoAction(actionId); };
            }
            _unitId = null;
            _actionId = null;

            GetDialog().ShowSpeechBubble(message, location, icon, onUnitView);
            FireShow();
        }

        public void HideSpeech()
        {
            if (_dialog != null)
            {
                _dialog.HideSpeechBubble();
            }
            if (_viewer != null)
            {
                _viewer.UnloadNpc(true);
            }
        }

        /// <summary>
        /// The two-way reward choice of a mission stage; the callback gets the chosen index.
        /// </summary>
        public void ShowChoice(MissionDialogDef_dialogs_element_choice choice, MissionState missionState, Action<int> callback)
        {
            GetDialog().ShowChoice(_defs, choice, missionState, callback);
            FireShow();
        }

        public void SetUnitModeOn(string unitId)
        {
            _unitId = unitId;
            _actionId = null;
        }

        public void SetAbilityModeOn(string actionId)
        {
            _actionId = actionId;
            _unitId = null;
        }

        public void Dispose()
        {
            if (_dialog != null)
            {
                UnityEngine.Object.Destroy(_dialog.gameObject);
                _dialog = null;
            }
            if (_viewer != null)
            {
                UnityEngine.Object.Destroy(_viewer.gameObject);
                _viewer = null;
            }
        }

        private TutorialDialog GetDialog()
        {
            if (_dialog == null)
            {
                _dialog = Create(_dialogPrefab).GetComponent<TutorialDialog>();
            }
            return _dialog;
        }

        private NpcViewer GetViewer()
        {
            if (_viewer == null)
            {
                _viewer = Create(_viewerPrefab).GetComponent<NpcViewer>();
                _viewer.Init(_is2d);
            }
            return _viewer;
        }

        /// <summary>
        /// The dialog and the NPC sit on the top canvas, over the game's screens.
        /// </summary>
        private static GameObject Create(string prefab)
        {
            var instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab));
            var canvas = UnityEngine.Object.FindObjectOfType<Rambo.Gui.Canvases.TopCanvas>();
            if (canvas != null)
            {
                instance.transform.SetParent(canvas.transform, false);
            }
            return instance;
        }

        private void FireShow()
        {
            if (OnShow != null)
            {
                OnShow();
            }
        }
    }
}
