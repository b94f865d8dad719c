using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Network;

namespace Elravan.Server
{
	/// <summary>
	/// Public profiles of several players; the reply maps each user id to its profile.
	/// </summary>
	public class PlayerInfoRequest<T> : HttpRequest
	{
		private readonly string[] _users;

		public PlayerInfoRequest(string[] users)
			: base(UrlType.PlayerInfo, "Player info request")
		{
			_users = users;
		}

		public Dictionary<string, T> PlayerInfos
		{
			get { return ((JsonLoader<Dictionary<string, T>>)_request).Data; }
		}

		protected override RequestLoader CreateLoader()
		{
			return new JsonLoader<Dictionary<string, T>>(_debugInfo, PrintLoadedData);
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField> { new HttpVariable("users", JsonWriter.Serialize(_users)) };
		}
	}
}
