namespace Rambo.Gui
{
    /// <summary>
    /// Priorities for GuiManager.DisableBackButtonProcessing: the tutorial's setting wins over the
    /// default one (0) that the manager starts with.
    /// </summary>
    public static class BackButtonProcessingPriority
    {
        public const int TUTORIAL = 1;
    }
}
