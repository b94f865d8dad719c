/*
 * Shows a tooltip for one mission element, with a title showing stage progress, a description, a
 * reward and a goto button. The goto button's action depends on the mission's state and on the
 * quest's condition. Init stores the shared logic, data center and GUI manager once, and it must
 * run before Show, which reads mission state and definitions through them. Show resets the
 * optional parts and fills them from either the current quest or the mission's final stage. It
 * then picks _gotoAction and places the tooltip at the element's left edge. GotoClick later runs
 * that action, which can move the camera, open screens, or return home first and wait for the
 * state switch.
 */
using UnityEngine;
using Rambo.Common;
using UnityEngine.UI;
using Elravan.Utils;
using System;
using Rambo.SharedLogic;
using Elravan.Gui;
using Rambo.Gui;
using lanvetor.rambo.gameData;
using Rambo.Battle;
using lanvetor.rambo.defData;
using Vector3 = UnityEngine.Vector3;
using Elravan.SharedLogic;
using elravan.clientapi;
using Elravan.Configuration;
using Rambo.GlobalMap;
using Rambo.Views.Common;
using lanvetor;
using Elravan.Rambo.Resources;
using Elravan.Resources;
using Rambo.Models;
using System.Linq;
using Elravan.Locale;

namespace Rambo.Gui.Controllers.Elements
{
    public class MissionTooltip : MonoBehaviour
    {
        [SerializeField]
        private Text _title;

        [SerializeField]
        private GameObject _titleBack;

        [SerializeField]
        private GameObject _descriptionBack;

        [SerializeField]
        private Text _descriptionText;

        [SerializeField]
        private Text _rewardText;

        [SerializeField]
        private DailyQuestRewardElement _reward;

        [SerializeField]
        private GameObject _separator;

        [SerializeField]
        private GameObject _gotoButton;

        [SerializeField]
        private Text _gotoText;

        [SerializeField]
        private GameObject _replaceButton;

        /// <summary>
        /// QuestId is null when the element stands for the mission as a whole, and Show then takes
        /// the final-reward branch.
        /// </summary>
        public string QuestId { get; private set; }
        public string MissionType { get; private set; }

        private ISharedLogic _logic;
        /// <summary>
        /// Chosen in Show. The goto button is shown only when this is non-null, so GotoClick runs
        /// only with an action set.
        /// </summary>
        private Action _gotoAction;
        private GuiManager _guiManager;
        private DataCenter _dataCenter;
        /// <summary>
        /// Seconds the camera takes to pan to the airport slot in EnterAirport.
        /// </summary>
        private const float _cameraMoveDuration = 0.12f;

        public void Init(DataCenter dataCenter, ISharedLogic logic, GuiManager guiManager)
        {
            // Only the first call takes effect, and later calls keep the first references.
            if (_logic != null)
                return;

            _dataCenter = dataCenter;
            _logic = logic;
            _guiManager = guiManager;
            _replaceButton.SetActive(false);
        }

        /// <summary>
        /// Hides the parts that Show turns back on only when they apply, so nothing from the
        /// previous mission lingers.
        /// </summary>
        private void DisactivateAll()
        {
            _descriptionBack.SetActive(false);
            _separator.SetActive(false);
            _gotoButton.SetActive(false);
        }

        public void Show(MissionElement elem)
        {
            DisactivateAll();
            MissionType = elem.MissionType;
            var missionState = _logic.Data.self.missions.currentMissions[MissionType];
            var missionDef = _logic.Defs.missions[missionState.defId];
            QuestId = elem.QuestId;

            // Adds stage progress when a quest is shown: currentStageIndex 1 with three stages
            // gives "Name (2/3)".
            _title.text = QuestId != null ? Locale.TryGet(missionDef.name) + " (" + (missionState.currentStageIndex + 1) + "/" + missionState.questStates.Length + ")" : Locale.TryGet(missionDef.name);

            // The quest branch needs a current reputation type, because questStates holds one
            // dictionary per stage keyed by reputation type.
            if (QuestId != null && !string.IsNullOrEmpty(missionState.currentStageReputationType))
            {
                MissionQuestDef questDef = _logic.Defs.missionQuests[elem.QuestId];

                if (questDef.longDesc != null)
                {
                    _descriptionBack.SetActive(true);
                    _descriptionText.text = Locale.TryGet(questDef.longDesc);
                }
                _rewardText.text = Locale.TryGet("reward");
                // Picks the state for the current stage under the active reputation type, the same
                // entry the reward and the goto use.
                MissionQuestState questState = missionState.questStates[missionState.currentStageIndex][missionState.currentStageReputationType];
                _reward.Init(_logic.Defs, questState);

                _gotoText.text = Locale.TryGet("goto_button");

                ConditionDef_captureCell questCaptureCell = questState.condition.captureCell;
                // A concrete cell id on the quest state takes priority. Otherwise the goto follows
                // the condition type in the quest definition.
                if (questCaptureCell != null && !String.IsNullOrEmpty(questCaptureCell.id))
                {
                    InitGotoCellId(questCaptureCell.id);
                }
                else
                {
                    InitGoto(elem.QuestId);
                }
            }
            else
            {
                _rewardText.text = Locale.TryGet("final_reward");

                // The final reward comes from the first key of the last stage's dictionary, and
                // the same key selects the last quest's description below.
                string rewardKey = missionState.questStates.Last().Keys.First();
                _reward.Init(_logic.Defs, missionState.questStates.Last()[rewardKey]);

                // Index -1 means the mission has not started, so the button reads start and the
                // title back is hidden. In both cases the button calls BeginQueue.
                _gotoText.text = missionState.currentStageIndex != -1 ? Locale.TryGet("ok_button") : Locale.TryGet("start_button");
                _gotoAction = BeginQueue;
                if (missionState.currentStageIndex == -1)
                {
                    _titleBack.SetActive(false);
                }

                var lastStage = missionDef.queue.LastOrDefault();
                if (lastStage != null)
                {
                    var lastQuestId = lastStage.quests[rewardKey].defId;
                    var lastQuest = _logic.Defs.missionQuests[lastQuestId];
                    if (lastQuest.longDesc != null)
                    {
                        _descriptionBack.SetActive(true);
                        _descriptionText.text = Locale.TryGet(lastQuest.longDesc);
                    }
                }
            }

            // The separator appears only when a description is visible.
            _separator.SetActive(_descriptionBack.activeSelf);

            _gotoButton.SetActive(_gotoAction != null);

            gameObject.SetActive(true);

            // Anchors the tooltip at the element's left edge (rect.xMin in local space, at the
            // pivot's height), converted to world space.
            transform.position = elem.transform.TransformPoint(new Vector3(((RectTransform)elem.transform).rect.xMin, 0));
        }

        private void BeginQueue()
        {
            var missionState = _logic.Data.self.missions.currentMissions[MissionType];
            // Asks the data center to continue this mission, passing "force" where a previous
            // reputation type would go.
            _dataCenter.Missions.TryContinueMission(missionState.defId, "force");
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void InitGotoCellId(string CellId)
        {
            // Jumps to the exact cell, whose id is captured in the closure.
            _gotoAction = () => _dataCenter.GlobalMapView.GotoCell(CellId, false, false);
            _gotoButton.SetActive(true);
        }

        private void InitGoto(string questId)
        {
            // Cleared first so that an unmatched condition leaves the button hidden.
            _gotoAction = null;
            ConditionDef condition = _logic.Defs.missionQuests[questId].condition;
            // The checks run in this order and the first non-null condition decides, so a
            // condition with several parts set uses the earliest match.
            if (condition.gainRating != null || condition.captureResource != null)
            {
                _gotoAction = GotoEnemyBase;
            }
            else if (condition.captureCell != null)
            {
                // No cell id is passed here, only the condition's player and true for the last
                // flag, the same way GotoEnemyBase passes no player.
                _gotoAction = () => _dataCenter.GlobalMapView.GotoCell(null, condition.captureCell.player, true);
            }
            else if (condition.collectResource != null)
            {
                _gotoAction = () => GotoCollect(condition.collectResource);
            }
            else if (condition.boostHero != null)
            {
                _gotoAction = GotoBoostHero;
            }
            else if (condition.openChest != null)
            {
                _gotoAction = GotoChest;
            }
            else if (condition.collectContractReward != null)
            {
                _gotoAction = GoToAirport;
            }
            else
            {
                Debug.LogWarning("Unknown quest condition for GOTO");
            }

            _gotoButton.SetActive(_gotoAction != null);
        }

        private void GoToAirport()
        {
            // EnterAirport reads the location view, so outside a location the game first returns
            // home and enters the airport once the switch completes.
            if (!GameStateManager.GameState.IsLocation)
            {
                // Subscribed before ReturnHome so the handler is already in place when the switch
                // finishes.
                GameStateManager.SwitchComplete += OnSwitchComplete;
                GameStateManager.ReturnHome();
            }
            else
            {
                EnterAirport();
            }
        }

        private void OnSwitchComplete(BattleVisualizer visualizer)
        {
            // Unsubscribes itself so that one goto leads to one airport entry.
            GameStateManager.SwitchComplete -= OnSwitchComplete;
            EnterAirport();
        }

        private void EnterAirport()
        {
            IMapItemModel item = _dataCenter.MapModel.AirportModel;
            // The camera pans to the airport's slot position in the current level before the
            // contracts screen opens.
            Vector3 pos = _dataCenter.LocationView.LevelData.GetSlotPosition(item.SlotId).position;
            CameraManager.Instance.MoveCameraAnimated(pos, _cameraMoveDuration);
            ScreenContracts contractTable = _guiManager.Show<ScreenContracts>();
            contractTable.Init(item as AirportModel);
        }

        private void GotoChest()
        {
            // Opens the premium market on its chest section.
            _guiManager.TryGetOrCreate<ScreenMarket>().Init(MarketType.Premium, "chest", true, false);
        }

        private void GotoBoostHero()
        {
            var dlg = BoostHeroDialog.TryCreate(_dataCenter, _guiManager, DisplayMode.Overlay);
            // TryCreate can return null, and in that case nothing opens.
            if (dlg != null)
            {
                dlg.Init(null, 0);
            }
        }

        private void GotoCollect(String resourceId)
        {
            // Returns home without waiting, so the search below runs straight away on the current
            // map data.
            if (!GameStateManager.GameState.IsLocation)
            {
                GameStateManager.ReturnHome();
            }
            // The generator type is the resource id plus "Generator", so "gold" looks for
            // "goldGenerator".
            var type = resourceId + "Generator";
            foreach (var elem in _logic.Data.map.items)
            {
                MapItemDef def = _logic.Defs.mapItems[elem.Value.defId];
                // The first matching map item gets the camera look point at its map coordinates
                // (x, 0, y) and is selected. If nothing matches, nothing happens.
                if (def.type == type)
                {
                    var view = _dataCenter.MapView.GetMapItemView(elem.Key);
                    CameraManager.Instance.SetLookPoint(new Vector3(elem.Value.coords.x, 0, elem.Value.coords.y));
                    view.SetSelected();
                    return;
                }
            }
        }

        private void GotoEnemyBase()
        {
            _dataCenter.GlobalMapView.GotoCell(null, null, true);
        }

        public void GotoClick()
        {
            // Closes the info panels on the main screen first, if that screen exists.
            _guiManager.TryGet<ScreenMain>(mainScreen => mainScreen.CloseInfoPanels());
            _gotoAction();
        }

        public void ReplaceClick()
        {

        }

        #region MonoBehaviour

        private void OnDestroy()
        {
            // Drops the airport handler in case the tooltip is destroyed while a return home is
            // still pending.
            GameStateManager.SwitchComplete -= OnSwitchComplete;
        }

        #endregion MonoBehaviour
    }
}
