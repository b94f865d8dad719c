namespace Elravan.Auth
{
	/// <summary>
	/// Shown while the auth manager waits for the server.
	/// </summary>
	public interface ILoadingUiPresenter
	{
		void Show();

		void Close();
	}
}
