/*
 * Tutorial start action kinds numbered explicitly in hex from 0x0 to 0x3C in source order with no
 * gaps. They cover GUI, camera, highlighting, battle, scroll and button locks, and display
 * toggles. Because the numbers are explicit, entries keep their values if reordered, and a new
 * kind must take an unused number.
 */
namespace Rambo.Tutorial
{
    public enum TutorStartActionType
    {
        SendBatch = 0x0,
        ShowMarketItem = 0x1,
        ShowMarketTab = 0x2,
        OpenTrainingGui = 0x3,
        SureGui = 0x4,
        CloseGui = 0x5,
        CloseGuiExcept = 0x6,
        CloseChect = 0x7,
        UnlockObject = 0x8,
        UnlockGlobalMapCellTap = 0x9,
        MoveCameraToObject = 0xA,
        MoveCameraToGlobalObject = 0xB,
        MoveCameraToGlobalCell = 0xC,
        MoveCameraToCoords = 0xD,
        HiglightObjectOn = 0xE,
        HiglightObjectOff = 0xF,
        SelectObject = 0x10,
        HiglightGlobalObjectOn = 0x11,
        HiglightGlobalObjectOff = 0x12,
        LockCamera = 0x13,
        AttackNpc = 0x14,
        StopBattleTimer = 0x15,
        ClearBattle = 0x16,
        LockBattleActions = 0x17,
        HighlightBattleMapItemOff = 0x18,
        HighlightBattleMapItemOn = 0x19,
        DoBattleAction = 0x1A,
        ShowBattleArrow = 0x1B,
        HideBattleArrow = 0x1C,
        SkipStage = 0x1D,
        LockScrollShop = 0x1E,
        LockScrollHeroes = 0x1F,
        LockScrollBoost = 0x20,
        ShowHeroItem = 0x21,
        OpenChest = 0x22,
        SetHeroToBoost = 0x23,
        HighlightAdvice = 0x24,
        OpenNameDialog = 0x25,

        /// <summary>
        /// Entries from 0x26 add button and swipe locks, battle selection clearing and mine
        /// navigation, all after OpenNameDialog at 0x25.
        /// </summary>
        LockAllButtons = 0x26,
        LockSwipe = 0x27,
        ClearBattleSelection = 0x28,
        GotoMine = 0x29,

        SetScreenBattleHelpTextVisible = 0x2A,
        SetForceHideSpeedUpButton = 0x2B,
        SetScreenBattleRetreatButtonVisible = 0x2C,
        SetScreenBattleTimerBlockVisible = 0x2D,

        SetEnableActions = 0x2E,

        DisableSkipChestAnimation = 0x2F,
        DisableBadges = 0x30,
        /// <summary>
        /// Entries 0x31 to 0x3C cover buffs, time scale, enemy base highlighting, bubble and
        /// swipe-tip controls, the Facebook button, zoom and contract locks.
        /// </summary>
        ActivateBuff = 0x31,	
        TimeScale = 0x32,
        HighlightPlayerEnemyBase = 0x33,
        BeforeButtonTap = 0x34,
        SetBubblesInteractable = 0x35,
        SetSquadsSwipeTipActive = 0x36,
        BattleEndDialogHideAdditionalInfos = 0x37,
        FacebookButtonDisable = 0x38,
        ZoomCamera = 0x39,
        LockContractsToggles = 0x3A,
        LockScrollContracts = 0x3B,
        /// <summary>
        /// SetBubbleInteractable at 0x3C differs from SetBubblesInteractable at 0x35 only by the
        /// plural, so the two are easy to confuse.
        /// </summary>
        SetBubbleInteractable = 0x3C,
    }
}
