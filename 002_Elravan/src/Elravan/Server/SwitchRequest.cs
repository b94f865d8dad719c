/*
 * Posts a session id and a target id to the SwitchRoom endpoint.
 */
using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
    public class SwitchRequest : HttpRequest
    {
        private readonly string _sessionId;
        private readonly string _mapId;
        private readonly bool _isNpc;

        public SwitchRequest(string sessionId, string mapId, bool isNpc)
			: base (UrlType.SwitchRoom, ProcessingAction.Switch.ToString())
		{
            _sessionId = sessionId;
            _mapId = mapId;
            _isNpc = isNpc;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            // The same id is sent under npcId when _isNpc is set and under mapId otherwise.
            var requestForm = new List<IHttpField>
            {
                new HttpVariable("sessionId", _sessionId),
                new HttpVariable(_isNpc ? "npcId" : "mapId", _mapId)
            };

            return requestForm;
        }
    }
}
