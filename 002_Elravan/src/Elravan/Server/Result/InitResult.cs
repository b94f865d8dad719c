/*
 * Init reply holding only the error field, as raw text.
 */
using JsonFx.Json;

namespace Elravan.Server.Result
{
	public class InitResult
	{
        [JsonName("error")]
        public string Error { get; set; }
	}
}
