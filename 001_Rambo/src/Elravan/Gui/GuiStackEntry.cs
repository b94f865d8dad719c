namespace Elravan.Gui
{
    /// <summary>
    /// One open window of GuiManagerBase's stack, with the mode it was shown in.
    /// </summary>
    public class GuiStackEntry
    {
        public GuiStackEntry(GuiControllerBase controller, DisplayMode mode)
        {
            Controller = controller;
            Mode = mode;
        }

        public GuiControllerBase Controller { get; private set; }

        public DisplayMode Mode { get; private set; }

        /// <summary>
        /// The windows this one hid (DisplayMode.Hiding, or the main screen under a screen); they
        /// come back when it closes.
        /// </summary>
        public GuiStackEntry[] Hidden { get; set; }

        /// <summary>
        /// True while a ModalQueued window waits for the open modal window to close.
        /// </summary>
        public bool Queued { get; set; }
    }
}
