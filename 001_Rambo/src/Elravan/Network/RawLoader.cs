namespace Elravan.Network
{
	/// <summary>
	/// Keeps the reply as it came: Bytes and RawData.
	/// </summary>
	public class RawLoader : RequestLoader
	{
		public RawLoader(string debugInfo, bool printLoadedData = true)
			: base(debugInfo, printLoadedData)
		{
		}
	}
}
