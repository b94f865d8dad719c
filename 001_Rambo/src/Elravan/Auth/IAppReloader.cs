namespace Elravan.Auth
{
	/// <summary>
	/// Restarts the game after the signed-in player changed.
	/// </summary>
	public interface IAppReloader
	{
		void ReloadApp();
	}
}
