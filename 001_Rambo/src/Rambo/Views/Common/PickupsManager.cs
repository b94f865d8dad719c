/*
 * Runs pickup tribute from the global map: one pickup per tribute resource type, driving along the
 * location's pickups path. TryGetTribute either spawns pickups at once or schedules a timed call
 * that drives them in, and each collection calls it again. Once all stopped pickups are collected,
 * they depart in line order and the location's barrier opens.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Rambo.Models;
using Rambo.Views.Behaviours;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class PickupsManager : TransportManager
    {
        private const string _pickupPrefabName = "Pickup";

        private readonly ITickScheduler _tickScheduler;
        /// <summary>
        /// Pending delayed fetch; at most one is kept, because the previous one is disposed when a
        /// new one is scheduled.
        /// </summary>
        private ITickEvent _tickEvent;


        public PickupsManager(DataCenter dataCenter, ITickScheduler tickScheduler, EffectsController effectsController)
            : base(dataCenter, effectsController)
        {
            _tickScheduler = tickScheduler;
        }

        #region implemented abstract members of TransportManager

        protected override string PrefabName
        {
            get { return _pickupPrefabName; }
        }

        protected override TransportPath GetPath()
        {
            return _dataCenter.LocationView.GetTransportPath<PickupsPath>();
        }

        public override void Dispose()
        {
            if (_tickEvent != null)
            {
                _tickEvent.Dispose();
                _tickEvent = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// Does nothing until Ready. A positive tribute delay schedules GetTribute(false), which
        /// drives pickups in; zero or less places them at their stop immediately.
        /// </summary>
        public override void TryGetTribute()
        {
            if (!Ready) return;

            long time = _dataCenter.GlobalMapModel.GetTributeDelay();
            if(time > 0)
            {
                if (_tickEvent != null)
                    _tickEvent.Dispose();
                _tickEvent = _tickScheduler.AddIn(time, OnTickComplete);
            }
            else
            {
                GetTribute(true);
            }
        }

        protected override IEnumerable<IEnumerable<string>> TributeResources
        {
            get
            {
                 // Each resource becomes its own group, so resources A and B give two pickups
                 // carrying one type each.
                 return _dataCenter.GlobalMapModel.GetTributeResources().Select(res => (IEnumerable<string>)new[] {res});
            }
        }

        /// <summary>
        /// A resource for which IsStorageFilledForTribute with amount 1 is true goes to the
        /// overfilled list, and any other goes to the collectable list. Collecting proceeds when at
        /// least one is collectable.
        /// </summary>
        protected override bool CanCollectTribute(IEnumerable<string> resTypes, out IEnumerable<string> collectableResources, out IEnumerable<string> overfilledResources)
        {
            var collectable = new List<string>();
            var overfilled = new List<string>();
            foreach (var item in resTypes)
            {
                if (_dataCenter.GlobalMapModel.IsStorageFilledForTribute(item, 1))
                {
                    overfilled.Add(item);
                }

                if (!_dataCenter.GlobalMapModel.IsStorageFilledForTribute(item, 1))
                {
                    collectable.Add(item);
                }
            }

            overfilledResources = overfilled;
            collectableResources = collectable;
            return collectable.Count > 0;
        }

        protected override void OnTributeCollected(PickupView transport, string[] collectingResources)
        {
            // Pickups carry one type, so only the first is used. The gain shown is the player's
            // amount after collecting minus the amount before: 100 before and 130 after shows 30.
            var resType = collectingResources.First();

            var playerRes = _dataCenter.PlayerModel.GetResource(resType);
            _dataCenter.GlobalMapModel.CollectTribute(resType);

            ShowCollectEffect(transport, new Dictionary<string, int> { { resType, _dataCenter.PlayerModel.GetResource(resType) - playerRes } });

            TryGetTribute();

            if (IsAllTransportCollected)
            {
                bool slowdown = false;
                bool newWave = false;

                int count = 0;

                // Pickups depart with 1-based positions, and the slowdown flag, once set by a
                // pickup, stays set for the ones after it. For example, A normal, B slowed and C
                // normal depart as (1,false), (2,true), (3,true).
                for (int i = 0; i < _transport.Count; i++)
                {
                    PickupView pickup = _transport[i];
                    if (pickup.Arriving)
                    {
                        newWave = true;
                    }

                    if (pickup.Slowdown)
                    {
                        slowdown = true;
                    }

                    pickup.Depart(++count, slowdown);
                }

                // The barrier gets 6 when no pickup is arriving or any pickup is slowed, and 15
                // otherwise.
                _dataCenter.LocationView.OpenBarrier(!newWave || slowdown ? 6f : 15f);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Clears the tick handle before fetching so a later TryGetTribute does not dispose a
        /// finished event.
        /// </summary>
        private void OnTickComplete()
        {
            _tickEvent.Dispose();
            _tickEvent = null;
            GetTribute(false);
        }

        #endregion
    }
}
