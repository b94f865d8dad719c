using System.Collections.Generic;

namespace Elravan.Auth
{
	/// <summary>
	/// A player's credentials and the social accounts linked to it (link code to social id).
	/// </summary>
	public class AuthData
	{
		public AuthData(string userId, string authKey, Dictionary<string, string> links = null)
		{
			UserId = userId;
			AuthKey = authKey;
			Links = links ?? new Dictionary<string, string>();
		}

		public string UserId { get; private set; }

		public string AuthKey { get; private set; }

		public Dictionary<string, string> Links { get; private set; }

		/// <summary>
		/// The social id linked under the code, or null.
		/// </summary>
		public string GetLink(string code)
		{
			string id;
			return code != null && Links.TryGetValue(code, out id) ? id : null;
		}
	}
}
