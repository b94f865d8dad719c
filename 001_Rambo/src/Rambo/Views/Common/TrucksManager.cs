using System.Collections.Generic;
using System.Linq;
using Rambo.Views.Behaviours;

namespace Rambo.Views.Common
{
    /// <summary>
    /// Trucks bring the clan's unused war reward to the own clan's map, one truck per resource;
    /// tapping a truck puts its resource into the clan storage.
    /// </summary>
    public class TrucksManager : TransportManager
    {
        private const string _truckPrefabName = "Truck";

        public TrucksManager(DataCenter dataCenter, EffectsController effectsController)
            : base(dataCenter, effectsController)
        {
        }

        protected override string PrefabName
        {
            get { return _truckPrefabName; }
        }

        protected override TransportPath GetPath()
        {
            return _dataCenter.LocationView.GetTransportPath<TrucksPath>();
        }

        /// <summary>
        /// Each resource of the unused reward left above zero becomes its own one-item group.
        /// </summary>
        protected override IEnumerable<IEnumerable<string>> TributeResources
        {
            get
            {
                var rewards = _dataCenter.ClanManager.GetClanWarUnusedResources();
                if (rewards == null) return new IEnumerable<string>[0];
                return rewards.GetData().Where(res => res.Value > 0).Select(res => (IEnumerable<string>)new[] { res.Key }).ToList();
            }
        }

        public override void TryGetTribute()
        {
            if (!Ready) return;
            // The reward already waits on the clan map, so the trucks stand there from the start.
            GetTribute(true);
        }

        protected override bool CanCollectTribute(IEnumerable<string> resTypes, out IEnumerable<string> collectableResources, out IEnumerable<string> overfilledResources)
        {
            // A resource is overfilled when the clan storage cannot take one more unit.
            overfilledResources = resTypes.Where(res => _dataCenter.ClanManager.IsStorageFilledForTribute(res, 1)).ToList();
            collectableResources = resTypes.Except(overfilledResources).ToList();
            return collectableResources.Any();
        }

        protected override void OnTributeCollected(PickupView transport, string[] collectingResources)
        {
            var resType = collectingResources.First();
            var clanRes = _dataCenter.ClanManager.GetResource(resType);

            _dataCenter.ClanManager.UseClanWarRewards(resType, () =>
            {
                // The gain is the clan storage's difference once the server has taken the reward.
                ShowCollectEffect(transport, new Dictionary<string, int> { { resType, _dataCenter.ClanManager.GetResource(resType) - clanRes } });

                if (IsAllTransportCollected)
                {
                    int count = 0;
                    foreach (var truck in _transport)
                    {
                        if (truck != null) truck.Depart(++count, truck.Slowdown);
                    }
                }
            });
        }
    }
}
