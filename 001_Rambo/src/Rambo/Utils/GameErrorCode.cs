namespace Rambo.Utils
{
	/// <summary>
	/// Categories sit 10000 apart, from BatchError at 10000 to ClanStateVersionError at 140000.
	/// </summary>
	public enum GameErrorCode
	{
		// batch
		BatchError = 10000,

        // payment
        PaymentError = 20000,


        // link
		LinkError = 30000,

        // private
        PrivateInfoError = 40000,

        // replay
        ReplayError = 50000,

        // invite
        InviteFriendError = 60000,

        // bundles
        BundleLoadError = 70000,

        // login
        AuthError = 80000,

        // ratings
        RatingError = 90000,

        // player info
        PlayerInfoError = 100000,

        // initialization
        InitializationError = 110000,

        // game timeout
        GameTimeout = 120000,

        UnderAttack = 130000,

        ClanStateVersionError = 140000,
	}

}
