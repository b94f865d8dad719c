/*
 * Fetches the top clan list, optionally for one region. On the first read of Entries it parses the
 * JSON array response into ClanDataBase entries and caches the list.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
    class ClansTopRequest : HttpRequest
    {
        private List<ClanDataBase> _entries;
        private readonly string _region;

        public ClansTopRequest(string region = null) : base(UrlType.clanTop, "Clans Top Request")
        {
            _region = region;
        }

        public List<ClanDataBase> Entries
        {
            get
            {
                if (_entries == null)
                {
                    // Each array element becomes one entry, in response order.
                    haxe.root.Array dataList = (haxe.root.Array) haxe.Json.parse(_request.RawData);
                    _entries = new List<ClanDataBase>(dataList.length);
                    for (var i = 0; i < dataList.length; i++)
                    {
                        _entries.Add(new ClanDataBase(dataList[i]));
                    }
                }
                return _entries;
            }
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            // The region field is sent only if a non-empty region was given; otherwise the base
            // class supplies the fields.
            if (!string.IsNullOrEmpty(_region))
            {
                var fields = new List<IHttpField>();
                fields.Add(new HttpVariable("region", _region));
                return fields;
            }

            return base.GenerateRequestFields();
        }
    }
}
