/*
 * Common reply fields: the error code as ServerError, and a message.
 */
using JsonFx.Json;

namespace Elravan.Server.Result
{
	public class RequestResult
	{
		[JsonName("error")]
		public ServerError Error { get; set; }

        [JsonName("message")]
        public string Message { get; set; }
    }
}
