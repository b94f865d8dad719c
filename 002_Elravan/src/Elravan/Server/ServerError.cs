namespace Elravan.Server
{
    /// <summary>
    /// Error codes read from a reply's error field; None means no error.
    /// </summary>
    public enum ServerError
    {
        None,

        AuthError,
        UnknownError,
        UnknownUser,
        HashMismatch,
        ProcessError,
        ServiceError,
        PaymentError,
        CommonError,
        DbError,
        UnderAttack,
        InvalidBuildId,
        /// <summary>
        /// The batch and server command tasks retry on this code.
        /// </summary>
        ClanLocked,
        ClanCommandError,
    }
}
