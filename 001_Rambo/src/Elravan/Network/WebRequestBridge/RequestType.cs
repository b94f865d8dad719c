namespace Elravan.Network.WebRequestBridge
{
	/// <summary>
	/// Get and Post go to the network every time; Files are kept in the cache once loaded.
	/// </summary>
	public enum RequestType
	{
		Get,
		Post,
		Files,
	}
}
