namespace Elravan.Network.WebRequestBridge
{
	/// <summary>
	/// The transport the requests use; the engine's WWW is the one there is.
	/// </summary>
	public enum NetworkLoaderType
	{
		WWW,
	}
}
