// Stands in for the DeltaDNA Unity SDK's Product: the items, virtual currencies and real currency of a transaction.
using System.Collections.Generic;

namespace DeltaDNA
{
    public class Product : Params
    {
        public Product AddItem(string name, string type, int amount)
        {
            Add("items", "item", new Dictionary<string, object> { { "itemName", name }, { "itemType", type }, { "itemAmount", amount } });
            return this;
        }

        public Product AddVirtualCurrency(string name, string type, int amount)
        {
            Add("virtualCurrencies", "virtualCurrency", new Dictionary<string, object> { { "virtualCurrencyName", name }, { "virtualCurrencyType", type }, { "virtualCurrencyAmount", amount } });
            return this;
        }

        public Product SetRealCurrency(string type, int amount)
        {
            AddParam("realCurrency", new Dictionary<string, object> { { "realCurrencyType", type }, { "realCurrencyAmount", amount } });
            return this;
        }

        private void Add(string listName, string entryName, Dictionary<string, object> entry)
        {
            if (!_params.ContainsKey(listName))
            {
                _params[listName] = new List<object>();
            }
            ((List<object>)_params[listName]).Add(new Dictionary<string, object> { { entryName, entry } });
        }
    }
}
