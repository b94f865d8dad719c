using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Network;

namespace Elravan.Server
{
	/// <summary>
	/// Turns social ids into game user ids. Users maps a link code to social ids; the reply maps
	/// each link code to {socialId: userId} for the ids that belong to a player.
	/// </summary>
	public class LinkUsersRequest : HttpRequest
	{
		private readonly Dictionary<string, List<string>> _users;

		public LinkUsersRequest(Dictionary<string, List<string>> users)
			: base(UrlType.LinkUsers, "Link users request")
		{
			_users = users;
		}

		public Dictionary<string, Dictionary<string, string>> PlayerInfos
		{
			get { return ((JsonLoader<Dictionary<string, Dictionary<string, string>>>)_request).Data; }
		}

		protected override RequestLoader CreateLoader()
		{
			return new JsonLoader<Dictionary<string, Dictionary<string, string>>>(_debugInfo, PrintLoadedData);
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField> { new HttpVariable("users", JsonWriter.Serialize(_users)) };
		}
	}
}
