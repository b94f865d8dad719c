/*
 * Asks the PrivateInfo endpoint for the player's profile, sending the user id and auth key as
 * request fields. The reply is parsed as JSON into T by the JsonLoader<T> that CreateLoader makes.
 */
using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
	/// <summary>
	/// A player's own profile, asked with the player's credentials.
	/// </summary>
	public class PrivateInfoRequest<T> : HttpRequest
	{
		private readonly string _userId;
		private readonly string _authKey;

		public PrivateInfoRequest(string userId, string authKey)
			: base(UrlType.PrivateInfo, "Private info request")
		{
			_userId = userId;
			_authKey = authKey;
		}

		public T PrivateInfo
		{
			// The cast relies on _request being the JsonLoader<T> built in CreateLoader.
			get { return ((JsonLoader<T>)_request).Data; }
		}

		protected override RequestLoader CreateLoader()
		{
			return new JsonLoader<T>(_debugInfo, PrintLoadedData);
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>
			{
				new HttpVariable("userId", _userId),
				new HttpVariable("authKey", _authKey)
			};
		}
	}
}
