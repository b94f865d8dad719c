/*
 * Counts the map items that currently occupy a builder, keyed by item id, against a settable
 * maximum. Adding an id already present, or removing an absent one, changes nothing and raises no
 * event. Changed reports the affected item id, or -1 when the maximum is changed.
 * GetCheapestSpeedUp scans the tracked items for the lowest speed-up cost in one resource.
 */
using lanvetor.rambo.gameData;
using System;
using System.Collections.Generic;

namespace Rambo.Models
{
    public class BuildThreadsController
    {
        public event Action<int> Changed;

        private int _maxThreads;
        private readonly Dictionary<int, IMapItemModel> _items = new Dictionary<int, IMapItemModel>();

        public int MaxThreads
        {
            get { return _maxThreads; }
            set
            {
                _maxThreads = value;
                if (Changed != null)
                {
                    // Sends -1 because a change to the maximum concerns no single item.
                    Changed(-1);
                }
            }
        }

        public int CurrentThreads
        {
            get { return _items.Count; }
        }

        public bool HasFreeBuilders
        {
            get { return CurrentThreads < MaxThreads; }
        }

        public bool GetCheapestSpeedUp(string resType, out IMapItemModel model, out PlayerResources cheapestCost)
        {
            model = null;
            cheapestCost = null;
            // Example: speed-up costs of 40, 25 and 60 in the given resource select the item
            // costing 25. Because the comparison is strict, the first item reached wins a tie.
            // With no items, it returns false and both outputs stay null.
            var minCost = Int32.MaxValue;
            foreach (var item in _items)
            {
                var speedUpCost = item.Value.TickingStateInfo.GetSpeedUpCost();
                if (speedUpCost.GetResource(resType) < minCost)
                {
                    model = item.Value;
                    cheapestCost = speedUpCost;
                    minCost = cheapestCost.GetResource(resType);
                }
            }
            return model != null;
        }

        public void Add(int itemId, IMapItemModel model)
        {
            if (!_items.ContainsKey(itemId))
            {
                _items.Add(itemId, model);

                if (Changed != null)
                {
                    Changed(itemId);
                }
            }
        }

        public void Remove(int itemId)
        {
            if (_items.ContainsKey(itemId))
            {
                _items.Remove(itemId);

                if (Changed != null)
                {
                    Changed(itemId);
                }
            }
        }
    }
}
