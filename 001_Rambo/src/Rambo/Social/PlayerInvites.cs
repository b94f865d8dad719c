namespace Rambo.Social
{
    /// <summary>
    /// The states of a friend the player invited, as self.invites.users holds them: registered (0), accepted
    /// once the friend reaches invites.rewardLevel (1), rewarded once the player took the reward (2).
    /// </summary>
    public static class PlayerInvites
    {
        public const int INVITE_STATE_ACCEPTED = 1;
        public const int INVITE_STATE_REWARDED = 2;
    }
}
