using System;
using Elravan.Server;

namespace Elravan.Auth
{
	/// <summary>
	/// Who the player is to the server. Init loads the saved credentials or registers a new player;
	/// Auth links the social accounts the player is signed in to.
	/// </summary>
	public interface IAuthManager
	{
		/// <summary>
		/// Raised each time the credentials or links are saved.
		/// </summary>
		event Action AuthDataSaved;

		AuthData AuthData { get; }

		void Init(Action onDone, Action<ServerError> onError);

		void Auth(bool autoAuth);

		/// <summary>
		/// Forgets the saved credentials; the next Init registers again.
		/// </summary>
		void Clear();
	}
}
