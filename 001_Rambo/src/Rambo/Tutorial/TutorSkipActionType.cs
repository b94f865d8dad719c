/*
 * Tutorial skip action kinds numbered explicitly in hex from 0x0 to 0x11 with no gaps, so each
 * entry keeps its number if the source is reordered.
 */
namespace Rambo.Tutorial
{
    public enum TutorSkipActionType 
    {
		AnyTap = 0x0,
        GroundTap = 0x1,
        ButtonTap = 0x2,
        Timer = 0x3,
        ObjectTap = 0x4,
        GlobalObjectTap = 0x5,
        SwitchComplete = 0x6,
        CurrentLocation = 0x7,
        BattleEnd = 0x8,
        BattleActionDone = 0x9,
        CloseChest = 0xA,
        ObjectDestroyed = 0xB,
        PlayerEnemyBaseTap = 0xC,
        GlobalMapCellTap = 0xD,
        AllSquadsSelectedByGroup = 0xE,
        AllWindowsClosed = 0xF,
        LocationMode = 0x10,
        ObjectAvailable = 0x11,
    }
}
