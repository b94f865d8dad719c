using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Elravan.Network;
using Elravan.SharedLogic;

namespace Elravan.Server
{
	/// <summary>
	/// Sends the commands the client ran, in order. Each item's params are already JSON and go in
	/// verbatim: {"id":3,"time":100,"name":"buy","params":[1],"hash":42,"changes":"..."}. Force makes
	/// the server take the batch even when its hashes do not match its own state; unsent marks
	/// commands left over from an earlier session.
	/// </summary>
	public class BatchRequest : HttpRequest
	{
		private readonly string _sessionId;
		private readonly List<BatchItem> _batch;
		private readonly bool _force;
		private readonly bool _unsent;

		public BatchRequest(string sessionId, List<BatchItem> batch, bool force, bool unsent)
			: base(UrlType.Batch, ProcessingAction.Batch.ToString())
		{
			_sessionId = sessionId;
			_batch = batch;
			_force = force;
			_unsent = unsent;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			var batch = new StringBuilder("[");
			for (var i = 0; i < _batch.Count; i++)
			{
				var item = _batch[i];
				if (i != 0)
				{
					batch.Append(",");
				}
				batch.AppendFormat("{{\"id\":{0},\"time\":{1},\"name\":{2},\"params\":{3},\"hash\":{4},\"changes\":{5}}}",
					item.CommandId, item.CommandTime, JsonWriter.Serialize(item.CommandName),
					string.IsNullOrEmpty(item.Params) ? "null" : item.Params, item.Hash,
					JsonWriter.Serialize(item.ChangesDescription));
			}
			batch.Append("]");

			var fields = new List<IHttpField>
			{
				new HttpVariable("sessionId", _sessionId),
				new HttpVariable("batch", batch.ToString())
			};
			if (_force)
			{
				fields.Add(new HttpVariable("force", "true"));
			}
			if (_unsent)
			{
				fields.Add(new HttpVariable("unsent", "true"));
			}
			return fields;
		}
	}
}
