using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
	/// <summary>
	/// The stored replay of a battle; the reply body is the replay itself.
	/// </summary>
	public class LoadReplayRequest : HttpRequest
	{
		private readonly string _battleId;

		public LoadReplayRequest(string battleId)
			: base(UrlType.GetReplay, "Load replay request")
		{
			_battleId = battleId;
			PrintLoadedData = false;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField> { new HttpVariable("battleId", _battleId) };
		}
	}
}
