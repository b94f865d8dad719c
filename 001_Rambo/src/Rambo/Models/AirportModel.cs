/*
 * Tracks the airport's contract slots as a list of ContractModel objects, one per slot. These are
 * kept in step with the shared game data through its slot-changed event. The constructor
 * subscribes first and then replays every existing slot, so models exist for current slots and for
 * later changes. Queries find models by slot id or by their State string ("Processing",
 * "Finished", "Empty", "Replacing"). Other methods issue commands to collect contract rewards and
 * overhead resources, and open chest or hero-part result screens. Dispose detaches from both data
 * events.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using Elravan.Common;
using rambo.battle;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;
using Rambo.Gui;
using Rambo.Fx.Chest;
using Rambo.Utils;
using Rambo.Gui.Data;
using Elravan.Locale;
using Elravan.SharedLogic;

namespace Rambo.Models
{
    public class AirportModel : MapItemModel<AirportDef, AirportLevelDef>
    {
        public Action<int> ContractsCountChange;

        public Action CollectReward;

        private List<ContractModel> _contractModels = new List<ContractModel>();

        public AirportModel(MapItem item, AirportDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
            var contractSLots = sharedLogic.Data.self.airport.contractSlots;
            sharedLogic.Data.self.airport.contractSlots.ItemChanged += OnContractSlotItemChanged;
            sharedLogic.Data.self.airport.completedContractsCountChanged += OnContractsCountChanged;

            foreach (var pair in contractSLots)
            {
                OnContractSlotItemChanged(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Every change notification appends a new model; a slot that changes again has its old
        /// model disposed and removed first, so lookups by slot find the current one.
        /// </summary>
        private void OnContractSlotItemChanged(int slotId, ContractSlotData slotData)
        {
            var oldModel = getContractModel(slotId);
            if (oldModel != null)
            {
                oldModel.Dispose();
                _contractModels.Remove(oldModel);
            }
            _contractModels.Add(new ContractModel(_sharedLogic, _tickScheduler, slotId));
        }

        /// <summary>
        /// Find returns the first match or null, which OnContractSlotItemChanged relies on to
        /// detect a new slot.
        /// </summary>
        public ContractModel getContractModel(int slotId)
        {
            return _contractModels.Find(x => x.SlotId == slotId);
        }

        public ContractModel getProcessingContractModel()
        {
            return _contractModels.Find(x => (x.State != null && x.State == "Processing"));
        }

        public ContractModel getFinishedContractModel()
        {
            return _contractModels.Find(x => (x.State != null && x.State == "Finished"));
        }

        public DispatchingDictionary<string, int, int?> GetOverheadResources()
        {
            return _sharedLogic.Data.self.airport.overheadResources;
        }

        /// <summary>
        /// Any state other than "Empty" counts, including a null state.
        /// </summary>
        public int getModelsWithContractCount()
        {
            return _contractModels.FindAll(x => x.State != "Empty").Count;
        }

        public ContractModel getNoContractModel()
        {
            // Returns the first slot with no active contract, treating a slot in "Replacing" the
            // same as an empty one.
            return _contractModels.Find(x => (x.State != null && x.State == "Empty") || x.State == "Replacing");
        }

        public bool IsStorageFilled(string resourceType)
        {
            return _sharedLogic.Queries.IsStorageFilledFor(resourceType, 1);
        }

        public void CollectOverheadResources()
        {
            _sharedLogic.Commands.CollectAirportOverheadResources();
        }

        /// <summary>
        /// With runAnimation set, the loop stops at the first finished contract without sending any
        /// command and only raises CollectReward, returning null. Without it, a collect command is
        /// sent for each finished slot, and only the last result is returned; the result is null if
        /// none were finished.
        /// </summary>
        public CollectContractRewardResult collectFinishedContractRewards(bool runAnimation = false)
        {
            CollectContractRewardResult reward = null;
            bool isAnimationStarted = false;
            foreach (ContractModel contractModel in _contractModels)
            {
                if (contractModel.State == "Finished")
                {
                    if (runAnimation)
                    {
                        isAnimationStarted = true;
                        break;
                    }
                    reward = _sharedLogic.Commands.CollectContractReward(contractModel.SlotId);
                    
                }
            }

            if (runAnimation)
            {
                if (isAnimationStarted && CollectReward != null)
                {
                    CollectReward();
                }
            }

            return reward;
        }

        public void ShowHeroPartRewardCollected(AddHeroPartsClientResult result, GuiManager guiManager, Action callback)
        {
            AddHeroPartsManager chestManager = new AddHeroPartsManager(_sharedLogic, guiManager, _dataCenter);
            // The callback is attached before Init starts the flow, so completion reaches the
            // caller.
            chestManager.Complete += callback;
            chestManager.Init(result, "contract reward");
        }

        public void ShowBoostConsumablesRewardCollected(CollectContractRewardResult result, GuiManager guiManager)
        {
            OpenChestManager chestManager = new OpenChestManager(_sharedLogic, guiManager, _dataCenter);
            chestManager.ShowChestResult("bronzeChest", "airport", result.consumables, false);
        }

        public bool HasAvailableContracts
        {
            // True while today's completed contracts are below the daily maximum from common
            // variables; for example, 4 completed against a maximum of 5 is true.
            get { return _sharedLogic.Data.self.airport.completedContractsCount < _sharedLogic.Defs.commonVariables.maxDailyContractsCount; }
        }

        private void OnContractsCountChanged(int count)
        {
            if (ContractsCountChange != null)
            {
                ContractsCountChange(count);
            }
        }

        public override void Dispose()
        {
            // Clearing the delegate drops every external listener, since this is a public field
            // and not an event.
            ContractsCountChange = null;
            _sharedLogic.Data.self.airport.contractSlots.ItemChanged -= OnContractSlotItemChanged;
            _sharedLogic.Data.self.airport.completedContractsCountChanged -= OnContractsCountChanged;
            base.Dispose();
        }
    }
}
