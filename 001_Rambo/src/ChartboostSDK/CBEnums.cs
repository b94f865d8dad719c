/*
 * Chartboost option sets: click error kinds, level type codes numbered from one, and status bar
 * handling modes.
 */
namespace ChartboostSDK
{
    public enum CBClickError {
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal,
    }

    public enum CBLevelType {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA = 2,
        CHARACTER_LEVEL = 3,
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5,
    }
	
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
}
