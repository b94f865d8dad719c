using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Models
{
    /// <summary>
    /// A set of resource amounts keyed by resource name (a price, a reward or what the player
    /// holds). A missing key counts as 0. The set keeps its own copy of the amounts it is made
    /// from, so changing it never changes the source. Enumerating it gives each amount by name.
    /// </summary>
    public class PlayerResources : IEnumerable<KeyValuePair<string, int>>
    {
        public const string Product = "product";
        public const string Bucks = "bucks";
        public const string Wood = "wood";
        public const string Stone = "stone";
        public const string Iron = "iron";
        public const string Real = "real";
        public const string Time = "time";

        private static readonly List<string> DefaultOrder = new List<string>
        {
            Product,
            Bucks,
            Wood,
            Stone,
            Iron,
            Real,
            Time
        };

        private readonly Dictionary<string, int> _resources;

        public PlayerResources() : this(null)
        {
        }

        protected PlayerResources(Dictionary<string, int> resources)
        {
            _resources = resources == null ? new Dictionary<string, int>() : new Dictionary<string, int>(resources);
        }

        /// <summary>
        /// The display order of the resource names; GetDataSorted puts other names after these.
        /// </summary>
        public virtual List<string> ResourceOrder
        {
            get { return DefaultOrder; }
        }

        public static PlayerResources Create()
        {
            return new PlayerResources();
        }

        public static PlayerResources Create(Dictionary<string, int> resources)
        {
            return new PlayerResources(resources);
        }

        public int this[string resource]
        {
            get { return GetResource(resource); }
            set { SetResource(resource, value); }
        }

        public int GetResource(string resource)
        {
            int value;
            return resource != null && _resources.TryGetValue(resource, out value) ? value : 0;
        }

        /// <summary>
        /// A null amount (a resource the shared logic removed) drops the name, so it counts as 0.
        /// </summary>
        public void SetResource(string resource, int? value)
        {
            if (value == null)
            {
                _resources.Remove(resource);
            }
            else
            {
                _resources[resource] = value.Value;
            }
        }

        public IEnumerator<KeyValuePair<string, int>> GetEnumerator()
        {
            return _resources.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A copy of the amounts, in the form the shared logic queries take.
        /// </summary>
        public Dictionary<string, int> GetData()
        {
            return new Dictionary<string, int>(_resources);
        }

        /// <summary>
        /// The number of non-zero amounts, the entries GetDataSorted lists.
        /// </summary>
        public int Count()
        {
            return _resources.Count(kvp => kvp.Value != 0);
        }

        /// <summary>
        /// The non-zero amounts in ResourceOrder, then any other names in their own order.
        /// </summary>
        public List<KeyValuePair<string, int>> GetDataSorted()
        {
            var order = ResourceOrder;
            return _resources
                .Where(kvp => kvp.Value != 0)
                .OrderBy(kvp => order.Contains(kvp.Key) ? order.IndexOf(kvp.Key) : order.Count)
                .ToList();
        }

        public bool IsEnough(string resource, int value)
        {
            return GetResource(resource) >= value;
        }

        public bool IsEnough(PlayerResources cost)
        {
            PlayerResources deficit;
            return IsEnough(cost, out deficit);
        }

        public bool IsEnough(PlayerResources cost, out PlayerResources deficit)
        {
            return IsEnough(new[] { cost }, out deficit);
        }

        /// <summary>
        /// Checks this set against the sum of the costs; the deficit holds only the resources that
        /// fall short, each by the amount missing. A null cost counts as nothing.
        /// </summary>
        public bool IsEnough(PlayerResources[] costs, out PlayerResources deficit)
        {
            var total = new PlayerResources();
            foreach (var cost in costs)
            {
                if (cost != null)
                {
                    total += cost;
                }
            }

            deficit = new PlayerResources();
            foreach (var kvp in total._resources)
            {
                var missing = kvp.Value - GetResource(kvp.Key);
                if (missing > 0)
                {
                    deficit.SetResource(kvp.Key, missing);
                }
            }

            return deficit._resources.Count == 0;
        }

        public static PlayerResources operator +(PlayerResources a, PlayerResources b)
        {
            return Combine(a, b, 1);
        }

        public static PlayerResources operator -(PlayerResources a, PlayerResources b)
        {
            return Combine(a, b, -1);
        }

        private static PlayerResources Combine(PlayerResources a, PlayerResources b, int sign)
        {
            var result = new PlayerResources(a == null ? null : a._resources);
            if (b != null)
            {
                foreach (var kvp in b._resources)
                {
                    result.SetResource(kvp.Key, result.GetResource(kvp.Key) + sign * kvp.Value);
                }
            }
            return result;
        }
    }
}
