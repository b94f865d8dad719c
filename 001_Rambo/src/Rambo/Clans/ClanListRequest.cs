/*
 * Requests the clan list, optionally narrowed by name, openness, level, rating and region. Any
 * filters that are set are packed into one compact JSON object and sent as a single filters field.
 * On the first read, Entries parses the response, a JSON array, into ClanDataBase objects and then
 * returns the cached list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
    class ClanListRequest : HttpRequest
    {
        private List<ClanDataBase> _entries;
        private readonly string _name;
        private readonly bool? _open;
        private readonly int? _level;
        private readonly int? _rating;
        private readonly string _region;

        public ClanListRequest(string name = null, bool? open = null, int? level = null, int? rating = null, string region = null) : base(UrlType.getClans, "Clan List Request")
        {
            _name = name;
            _open = open;
            _level = level;
            _rating = rating;
            _region = region;
        }

        public List<ClanDataBase> Entries
        {
            get
            {
                if (_entries == null)
                {
                    // The response must be a top-level JSON array; each element becomes one entry,
                    // in order.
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
            var filters = new Dictionary<string, object>();

            // Null or empty strings and unset nullables are left out; with only level 5 set, the
            // field is filters={"level":5}.
            if (!string.IsNullOrEmpty(_name))
                filters.Add("name", _name);
            if (_open != null)
                filters.Add("open", _open.Value);
            if (_level != null)
                filters.Add("level", _level);
            if (_rating != null)
                filters.Add("rating", _rating);
            if (!string.IsNullOrEmpty(_region))
                filters.Add("region", _region);

            // With no filter set there are no fields at all, and null is returned.
            if (filters.Count == 0)
                return null;
            
            var builder = new StringBuilder();
            var settings = new JsonWriterSettings { PrettyPrint = false };
            var writer = new JsonWriter(builder, settings);
            writer.Write(filters);
            
            var fields = new List<IHttpField>();
            fields.Add(new HttpVariable("filters", builder.ToString()));
            
            return fields;
        }
    }
}
