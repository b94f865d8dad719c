using JsonFx.Json;

namespace Elravan.Server
{
    /// <summary>
    /// Error codes read from a reply's error field; None means no error. The server names them
    /// in camel case ("commonError").
    /// </summary>
    public enum ServerError
    {
        None,

        [JsonName("authError")]
        AuthError,
        [JsonName("unknownError")]
        UnknownError,
        [JsonName("unknownUser")]
        UnknownUser,
        [JsonName("hashMismatch")]
        HashMismatch,
        [JsonName("processError")]
        ProcessError,
        [JsonName("serviceError")]
        ServiceError,
        [JsonName("paymentError")]
        PaymentError,
        [JsonName("commonError")]
        CommonError,
        [JsonName("dbError")]
        DbError,
        [JsonName("underAttack")]
        UnderAttack,
        [JsonName("invalidBuildId")]
        InvalidBuildId,
        /// <summary>
        /// The batch and server command tasks retry on this code.
        /// </summary>
        [JsonName("clanLocked")]
        ClanLocked,
        [JsonName("clanCommandError")]
        ClanCommandError,
        [JsonName("passwordMismatch")]
        PasswordMismatch,
        [JsonName("wrongToken")]
        WrongToken,
    }
}
