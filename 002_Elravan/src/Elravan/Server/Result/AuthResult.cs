/*
 * Register reply: user id and auth key, plus the inherited error and message.
 */
using JsonFx.Json;

namespace Elravan.Server.Result
{
    public class AuthResult : RequestResult
    {
        [JsonName("userId")]
        public string UserId { get; set; }

        [JsonName("authKey")]
        public string AuthKey { get; set; }
    }
}
