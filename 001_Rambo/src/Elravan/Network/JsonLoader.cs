using JsonFx.Json;

namespace Elravan.Network
{
	/// <summary>
	/// Reads the reply as JSON into T; a reply that is not valid JSON for T is an error.
	/// </summary>
	public class JsonLoader<T> : RequestLoader
	{
		public JsonLoader(string debugInfo, bool printLoadedData = true)
			: base(debugInfo, printLoadedData)
		{
		}

		public T Data { get; private set; }

		protected override bool Parse()
		{
			Data = JsonReader.Deserialize<T>(RawData);
			return Data != null;
		}
	}
}
