using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
	/// <summary>
	/// Opens a session for the user; the build id tells the server which shared logic the client
	/// runs.
	/// </summary>
	public class InitRequest : HttpRequest
	{
		private readonly string _userId;
		private readonly string _authKey;
		private readonly string _buildId;

		public InitRequest(string userId, string authKey, string buildId)
			: base(UrlType.Init, ProcessingAction.Init.ToString())
		{
			_userId = userId;
			_authKey = authKey;
			_buildId = buildId;
		}

		protected override List<IHttpField> GenerateRequestFields()
		{
			return new List<IHttpField>
			{
				new HttpVariable("userId", _userId),
				new HttpVariable("authKey", _authKey),
				new HttpVariable("buildId", _buildId)
			};
		}
	}
}
