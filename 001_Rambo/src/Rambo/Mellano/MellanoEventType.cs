/*
 * Event type codes with explicit values in the 30000s, grouped by region. Session and video offers
 * use 30000 and up, purchases 30100, hero and user progress 30200, base building 30300, battle and
 * global map 30400, the tutorial stage 30500, achievements and tasks 30600, sharing and requests
 * 30700, and clans and chat 30800. Because every value is explicit, an entry's number does not
 * depend on its position, and a new entry must take a number no other entry uses.
 */
namespace Rambo.Mellano
{
    public enum MellanoEventType
    {
        #region vital
        SessionFirstInit                = 30000,
        SessionFirstStart               = 30001,
        SessionInit                     = 30002,
        SessionStart                    = 30003,
        SessionEnd                      = 30004,
        SessionError                    = 30005,
        LocationChange                  = 30006,
        LoadingProgress                 = 30007,
        VideoOffersSpawn                = 30008,
        VideoOfferAvailible             = 30009,
        VideoOfferWatchBegin            = 30010,
        VideoOfferWatchCancel           = 30011,
        VideoOfferWatchEnd              = 30012,
        #endregion

        #region economic
        /// <summary>
        /// Purchase codes skip 30103, so PurchaseBucksExit is 30104 rather than the next number
        /// after PurchaseDone.
        /// </summary>
        PurchaseBucksShown              = 30101,
        PurchaseDone                    = 30102,
        PurchaseBucksExit               = 30104,
        #endregion

        #region core
        HeroReveal                      = 30200,
        MedalReveal                     = 30201,
        HeroLevelup                     = 30202,
        HeroKilled                      = 30203,
        UserLevelup                     = 30204,

        HeroRankup                      = 30205,
        HeroPartReveal                  = 30206,
        HeroStatus                      = 30207,
        #endregion

        #region base actions
        /// <summary>
        /// Base action codes skip 30304: BuildingUpgrade is 30303 and UpgradeSpeedUp is 30305.
        /// </summary>
        BuildingPurchase                = 30300,
        BuildingSpeedUp                 = 30301,
        BuildingAbort                   = 30302,
        BuildingUpgrade                 = 30303,
        UpgradeSpeedUp                  = 30305,
        UpgradeAbort                    = 30306,

        #endregion

        #region battle actions
        GlobalMapOpened                 = 30400,
        SectorOpen                      = 30401,
        BattleStart                     = 30402,
        BattleWon                       = 30403,
        BattleLose                      = 30404,
        OpponentChanged                 = 30405,
        GlobalMapCellOccupied           = 30406,
        GlobalMapCellLost               = 30407,
        HeroMineExposed                 = 30408,
        #endregion

        #region explicit
        /// <summary>
        /// This region mixes ranges. TutorialStageDone is 30500, the share, request, rate and merge
        /// entries are 30700 to 30705, and the achievement, task, chest and league entries below
        /// them are 30600 to 30604, so source order differs from numeric order.
        /// </summary>
        TutorialStageDone               = 30500,
        ExplicitShown                   = 30700,
        ExplicitShared                  = 30701,
        RequestSent                     = 30702,
        Rate                            = 30703,
        FacebookMerge                   = 30704,
        RequestTaken                    = 30705,
                    
        AchievementUnlocked             = 30600,
        TaskCompleted                   = 30601,
        TaskSkipped                     = 30602,
        ChestGained                     = 30603,
        LeagueRewardGained              = 30604,

        /// <summary>
        /// ClanDonateLevelReached is in the 30600 range with tasks and chests, not in the 30800
        /// clan range.
        /// </summary>
        ClanDonateLevelReached          = 30605,

        #endregion

        #region clans
        ClanCreated                     = 30800,
        ClanJoin                        = 30801,
        ClanLeft                        = 30802,
        #endregion

        #region chats
        /// <summary>
        /// Chat codes continue directly after the clan codes, 30803 to 30805, so a new clan entry
        /// cannot reuse those numbers.
        /// </summary>
        ChatComplaint                   = 30803,
        ChatHide                        = 30804,
        ChatBan                         = 30805,
        #endregion


    }
}
