namespace Elravan.SharedLogic
{
	/// <summary>
	/// One command the client ran locally, as the server replays it: id, time, name, the JSON of
	/// its arguments, and the state hash and change description the local run gave.
	/// </summary>
	public class BatchItem
	{
		public BatchItem(int commandId, long commandTime, string commandName, string @params, int hash, string changesDescription)
		{
			CommandId = commandId;
			CommandTime = commandTime;
			CommandName = commandName;
			Params = @params;
			Hash = hash;
			ChangesDescription = changesDescription;
		}

		public int CommandId { get; private set; }

		public long CommandTime { get; private set; }

		public string CommandName { get; private set; }

		public string Params { get; private set; }

		public int Hash { get; private set; }

		public string ChangesDescription { get; private set; }
	}
}
