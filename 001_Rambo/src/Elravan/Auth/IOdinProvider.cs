namespace Elravan.Auth
{
	/// <summary>
	/// Gives the device's open identifier, the key a new player is registered with.
	/// </summary>
	public interface IOdinProvider
	{
		string GetOdin();
	}
}
