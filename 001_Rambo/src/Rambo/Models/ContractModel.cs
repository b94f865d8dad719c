/*
 * Wraps one airport contract slot from the player's data and turns its state changes into
 * scheduled ticks. Entering Empty, Replacing or Processing schedules a tick at the state's end
 * time that sends UpdateContract or FinishContract through the command layer. Start, replace and
 * speed-up requests go straight to that layer. Updated fires after every handled state change, and
 * Dispose must be called to drop the tick and the slot subscription.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    /// <summary>
    /// String ids of the slot states, matched against ContractState.stateId in the switches below.
    /// </summary>
    public class ContractStateId
    {
        public const string Empty = "Empty";
        public const string Replacing = "Replacing";
        public const string Ready = "Ready";
        public const string Blocked = "Blocked";
        public const string Processing = "Processing";
        public const string Finished = "Finished";
    }

    public class ContractModel : IDisposable
    {
        public const string CONTRACT_EMPTY = ContractStateId.Empty;
        public const string CONTRACT_REPLACING = ContractStateId.Replacing;
        public const string CONTRACT_READY = ContractStateId.Ready;
        public const string CONTRACT_BLOCKED = ContractStateId.Blocked;
        public const string CONTRACT_PROCESSING = ContractStateId.Processing;
        public const string CONTRACT_FINISHED = ContractStateId.Finished;
        public readonly int SlotId;
        private readonly ISharedLogic _logic;
        private ContractSlotData _contractSlotData;
        private ITickEvent _contractTick;
        protected ITickScheduler _tickScheduler;
        
        public event Action Updated;

        public ContractModel(ISharedLogic logic, ITickScheduler tickScheduler, int slotId)
        {
            _logic = logic;
            SlotId = slotId;

            _contractSlotData = _logic.Data.self.airport.contractSlots[SlotId];
            _tickScheduler = tickScheduler;
            
            // A slot that already has a state is handled at once, so a tick is scheduled for a
            // state that was entered before this model existed.
            if (_contractSlotData.state != null)
            {
                OnStateChanged(_contractSlotData.state);    
            }
            _contractSlotData.stateChanged += OnStateChanged;
        }
        
        public string State { get { return _contractSlotData.state == null ? null : _contractSlotData.state.stateId; } }
        public string Icon { get { return _contractSlotData.data.icon; } }
        public string ContractType { get { return _contractSlotData.data == null ? string.Empty : _contractSlotData.data.contractType; } }
        public double StartTime { get { return (double) _contractSlotData.state.startTime; } }
        public double EndTime { get { return (double) _contractSlotData.state.endTime; } }
        /// <summary>
        /// Both times are measured against the shared time provider and need a non-null state.
        /// Remaining time goes negative after the end, and elapsed time is negative before the
        /// start.
        /// </summary>
        public double RemaningTime { get { return (double) (_contractSlotData.state.endTime - _logic.TimeProvider.GetTime()); } }
        public double ElapsedTime { get { return (double) (_logic.TimeProvider.GetTime() - _contractSlotData.state.startTime); } }
        public int Duration { get { return _contractSlotData.data == null ? 0 : _contractSlotData.data.levelInfo.duration; } }
        public Dictionary<string, int> Cost { get { return _contractSlotData.data.levelInfo.cost; } }
        public ContractRewardResult BaseReward { get { return _contractSlotData.data.levelInfo.baseReward; } }
        public ContractRewardResult[] OptionalReward { get { return _contractSlotData.data.levelInfo.optionalRewards; } }
        
        private void OnStateChanged(ContractState state)
        {
            switch (state.stateId)
            {
                case ContractStateId.Empty:
                case ContractStateId.Replacing:
                    // Any earlier tick is disposed first, so at most one tick per slot is pending;
                    // Empty and Replacing both wait for EndTime and then run the replacing
                    // completion.
                    DisposeTick();
                    _contractTick = _tickScheduler.AddAt(EndTime, OnReplacingComplete);
                    break;
                case ContractStateId.Ready:
                    break;
                case ContractStateId.Blocked:
                    break;
                case ContractStateId.Processing:
                    DisposeTick();
                    _contractTick = _tickScheduler.AddAt(EndTime, OnContractComplete);
                    break;
                case ContractStateId.Finished:
                    break;                
            }
            
            if (Updated != null)
            {
                Updated();    
            }
        }

        public void StartContract(bool spendReal)
        {
            _logic.Commands.StartContract(SlotId, spendReal);
        }

        /// <summary>
        /// The speed-up action depends on the state: Empty resets the completed-contract count,
        /// Replacing requests an update with its last flag set to true, and Processing finishes
        /// with true. Other states do nothing. The pending tick is dropped first so it cannot also
        /// send its own command.
        /// </summary>
        public void SpeedUpContract()
        {
            switch (State)
            {
                case ContractStateId.Empty:
                    _logic.Commands.ResetCompletedContractsCount();
                    break;

                case ContractStateId.Replacing:
                    DisposeTick();
                    _logic.Commands.UpdateContract(SlotId, false, true);
                    break;

                case ContractStateId.Processing:
                    DisposeTick();
                    _logic.Commands.FinishContract(SlotId, true);
                    break;
            }
        }

        private void DisposeTick()
        {
            if (_contractTick != null)
            {
                _contractTick.Dispose();
                _contractTick = null;
            }
        }

        public void ReplaceContract()
        {
            _logic.Commands.ReplaceContract(SlotId);
        }

        /// <summary>
        /// Tick callback: it disposes the tick it fired from and requests the update with both
        /// flags false, unlike the speed-up path.
        /// </summary>
        private void OnReplacingComplete()
        {
            _contractTick.Dispose();
            _logic.Commands.UpdateContract(SlotId, false, false);
        }

        private void OnContractComplete()
        {
            _contractTick.Dispose();
            _logic.Commands.FinishContract(SlotId, false);
        }

        public PlayerResources GetSpeedUpCost()
        {
            return GetSpeedUpCostByTime(GetRemainingTime());
        }

        private long GetRemainingTime()
        {
            // EndTime is cut to a whole number before the current time is subtracted; for example,
            // an end of 1000.0 with the time at 940 gives 60.
            return (long)EndTime - _logic.TimeProvider.GetTime();
        }

        private PlayerResources GetSpeedUpCostByTime(long speedupTime)
        {
            var cost = _logic.Queries.GetSpeedUpCost(speedupTime, GetTotalStateDuration());
            return PlayerResources.Create(cost);
        }

        /// <summary>
        /// This total is the second argument to the speed-up cost query. Empty uses the state's own
        /// start-to-end span, Replacing uses the common manual replace delay, and Processing uses
        /// the contract level's duration. Any other state logs an error and returns 0.
        /// </summary>
        private long GetTotalStateDuration()
        {
            switch (State)
            {
                case ContractStateId.Empty:
                    return (long) (EndTime - StartTime);
                case ContractStateId.Replacing:
                    return (long) _logic.Defs.commonVariables.manuallyReplaceContractDelay;
                case ContractStateId.Processing:
                    return _contractSlotData.data.levelInfo.duration;
            }

            Debug.LogError("Unproper state " + State + " for getting duration");
            return 0;
        }
        
        /// <summary>
        /// Stops the pending tick, unsubscribes from the slot and clears all Updated listeners, so
        /// the model no longer reacts to slot changes.
        /// </summary>
        public void Dispose()
        {
            DisposeTick();

            _contractSlotData.stateChanged -= OnStateChanged;
            Updated = null;
        }
    }
}
