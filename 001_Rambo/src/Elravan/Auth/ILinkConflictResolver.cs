using System;

namespace Elravan.Auth
{
	/// <summary>
	/// Lets the player choose between the current progress and the one a social account is
	/// linked to. onResolved gets the chosen auth data (null when none was chosen).
	/// </summary>
	public interface ILinkConflictResolver
	{
		void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null);
	}
}
