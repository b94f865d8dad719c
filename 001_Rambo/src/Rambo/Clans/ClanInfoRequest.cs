/*
 * Asks the server for one clan's data by id, sent as the clanId field. On the first read of Info
 * it parses the raw response with haxe.Json into a ClanDataBase, which later reads reuse.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;
using lanvetor.rambo.clanData;

namespace Rambo.Clans
{
    public class ClanInfoRequest : HttpRequest
    {
        private readonly string _clanId;
        private ClanDataBase _clanInfo;

        public ClanInfoRequest(string clanId) : base(UrlType.clanInfo, "Clan Info Request")
        {
            _clanId = clanId;
        }

        public ClanDataBase Info
        {
            get
            {
                // Read this only after the response has arrived, since parsing uses the request's
                // RawData.
                if (_clanInfo == null)
                {
                    _clanInfo = new ClanDataBase(haxe.Json.parse(_request.RawData));
                }
                return _clanInfo;
            }
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var fields = new List<IHttpField>();

            fields.Add(new HttpVariable("clanId", _clanId));

            return fields;
        }
    }
}
