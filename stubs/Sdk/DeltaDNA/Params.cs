// Stands in for the DeltaDNA Unity SDK's Params: named event parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
    public class Params
    {
        protected readonly Dictionary<string, object> _params = new Dictionary<string, object>();

        public Params AddParam(string key, object value)
        {
            _params[key] = value;
            return this;
        }
    }
}
