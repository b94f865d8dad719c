/*
 * Posts one named command for a session, packing id, time, name and parameters into a single JSON
 * field.
 */
using System.Collections.Generic;
using Elravan.Network;
using JsonFx.Json;

namespace Elravan.Server
{
	public class ServerCommandRequest : HttpRequest
	{
		protected readonly string _sessionId;
		protected readonly string _command;

		public ServerCommandRequest(string sessionId, int commandId, long commandTime, string name, string @params)
			: base(UrlType.ServerCommand, "server command: " + name)
		{
			_sessionId = sessionId;
            // The name is JSON-serialized but @params is inserted as is and must already be valid
            // JSON; id 7, time 1000, name buy, params {} gives
            // {"id":7,"time":1000,"name":"buy","params":{}}.
            _command = $"{{\"id\":{commandId},\"time\":{commandTime},\"name\":{JsonWriter.Serialize(name)},\"params\":{@params}}}";
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			var requestForm = new List<IHttpField>
			{
				new HttpVariable("sessionId", _sessionId),
				new HttpVariable("command", _command)
			};

			return requestForm;
		}
	}
}
