using System;
using Elravan.Common;

namespace Elravan.SharedLogic
{
	/// <summary>
	/// The shared logic as the client holds it: definitions and state given as JSON, typed views of
	/// both, the command and query facades, and the clock synced with the server.
	/// </summary>
	public interface ISharedLogicBase<TCommands, TQueries, TDefs, TData> : IDisposable
	{
		event Action<TData> DataInited;

		TimeProvider TimeProvider { get; }

		TCommands Commands { get; }

		TQueries Queries { get; }

		TDefs Defs { get; }

		TData Data { get; }

		void SetDefs(string defs, string[] groups);

		void Init(string stateJson, string servicesJson);

		string GetBuildId();
	}
}
