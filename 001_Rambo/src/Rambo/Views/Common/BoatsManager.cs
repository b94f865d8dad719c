/*
 * Runs the boats that deliver clan war rewards. Init subscribes to the reward event; when rewards
 * arrive, or TryGetTribute is called while Ready, the reward types are refreshed and the
 * TransportManager base is asked for tribute. When a boat is collected, the reward is claimed, the
 * gain per resource is shown and another tribute is tried, and once all boats are collected each
 * one departs in turn.
 */
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rambo.Views.Common
{
    public class BoatsManager : TransportManager
    {
        private string[] _tributeResources;
        private bool _rewardExist = false;

        public BoatsManager(DataCenter dataCenter, Behaviours.EffectsController effectsController)
            : base(dataCenter, effectsController)
        {
        }

        public void Init()
        {
            // Removing first keeps a repeated Init from subscribing twice.
            _dataCenter.PlayerModel.ClanWarRewardGot -= OnGotClanTribute;
            _dataCenter.PlayerModel.ClanWarRewardGot += OnGotClanTribute;
        }

        protected override string PrefabName
        {
            get { return GetDockLevelDef().boatPrefabId; }
        }

        private DockLevelDef GetDockLevelDef()
        {
            // Takes the first dock on the map; its level definition supplies the boat prefab id.
            var dock = _dataCenter.MapModel.GetMapItems<DockModel>().FirstOrDefault();
            return dock.LevelDef;
        }

        protected override TransportPath GetPath()
        {
            return _dataCenter.LocationView.GetTransportPath<BoatsPath>();
        }

        protected override IEnumerable<IEnumerable<string>> TributeResources
        {
            get
            {
                var resources = new List<IEnumerable<string>>();
                resources.Add(_tributeResources);
                return resources;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _dataCenter.PlayerModel.ClanWarRewardGot -= OnGotClanTribute;
        }

        public override void TryGetTribute()
        {
            if (!Ready) return;
            UpdateTributeResources(_dataCenter.PlayerModel.ClanWarRewards);
            if (!_rewardExist) return;
            GetTribute(true);
        }

        protected override void OnTributeCollected(PickupView transport, string[] collectingResources)
        {
            _rewardExist = false;
            // Snapshot before claiming, so the effect shows only the gain, e.g. 100 before and 150
            // after gives 50.
            var prevValues =
                collectingResources.ToDictionary(resType => resType,
                    resType => _dataCenter.PlayerModel.GetResource(resType));
            _dataCenter.PlayerModel.CollectClanWarReward();

            Dictionary<string, int> resources = collectingResources.ToDictionary(
                resType => resType, resType => _dataCenter.PlayerModel.GetResource(resType) - prevValues[resType]);

            ShowCollectEffect(transport, resources);
            TryGetTribute();

            if (IsAllTransportCollected)
            {
                // Once any pickup is slowed, slowdown stays true for the rest: flags no, yes, no
                // give Depart(1,false), Depart(2,true), Depart(3,true).
                var slowdown = false;
                var departCount = 0;
                for (int i = 0; i < _transport.Count; i++)
                {
                    var pickup = _transport[i];
                    if (pickup.Slowdown)
                    {
                        slowdown = true;
                    }
                    pickup.Depart(++departCount,slowdown);
                }
            }
        }

        private void UpdateTributeResources(Dictionary<string, int> resources)
        {
            if (resources != null)
            {
                // An empty dictionary leaves an empty type array but marks no reward.
                _rewardExist = resources.Count > 0;
                _tributeResources = resources.Keys.ToArray();
            }
            else
            {
                _rewardExist = false;
                _tributeResources = null;
            }
        }

        private void OnGotClanTribute(Dictionary<string, int> resources)
        {
            var prevRes = _tributeResources;
            UpdateTributeResources(resources);
            // GetTribute receives whether the previous type set was non-empty, computed before it
            // was replaced.
            bool prevResExist = prevRes != null && prevRes.Length > 0;
            // Null rewards only clear the stored state.
            if (resources == null) return;

            if (Ready)
            {
                GetTribute(prevResExist);
            }
        }

        protected override PickupView GetExistingPickup(string[] resTypes)
        {
            // The first boat is reused whatever resource types are asked for.
            return _transport.FirstOrDefault();
        }
    }
}
