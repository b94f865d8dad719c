namespace Elravan.Gui
{
    /// <summary>
    /// How GuiManagerBase shows a controller. The callers name the same few behaviours in many
    /// ways, so each behaviour has the names its callers use.
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// A screen: every other window is closed first (windows shown hidden stay); the main
        /// screen of the game state is hidden under it and comes back when it closes.
        /// </summary>
        VisibleWithClosedOthers,

        /// <summary>
        /// A window above the others, which stay open and visible.
        /// </summary>
        VisibleWithOthers,

        /// <summary>
        /// Kept out of the window stack: it closes and hides nothing, is never the top, and is not
        /// closed with the others.
        /// </summary>
        HiddenWithClosedOthers,

        /// <summary>
        /// A window above the others with the modal background under it.
        /// </summary>
        Modal,

        /// <summary>
        /// As Modal, but while another modal window is open it waits, inactive, until that one
        /// closes.
        /// </summary>
        ModalQueued,

        /// <summary>
        /// A screen that closes every other window and has the modal background under it.
        /// </summary>
        FullscreenModal,

        /// <summary>
        /// The windows under it are hidden while it is open and come back when it closes.
        /// </summary>
        Hiding,

        /// <summary>
        /// The main screen of a game state (the base, the world map, a preview...): it closes the
        /// other screens but not the windows shown above them, and goes under those. It leaves the
        /// back button to the manager.
        /// </summary>
        MainMenu,

        AllWindow = MainMenu,
        Screen = VisibleWithClosedOthers,
        FullScreen = VisibleWithClosedOthers,
        Fullscreen = VisibleWithClosedOthers,
        ReplaceAll = VisibleWithClosedOthers,
        Single = VisibleWithClosedOthers,
        Unique = VisibleWithClosedOthers,
        Normal = VisibleWithClosedOthers,
        Window = VisibleWithClosedOthers,
        Fixed = VisibleWithClosedOthers,
        Card = VisibleWithClosedOthers,

        Overlay = VisibleWithOthers,
        overlay = VisibleWithOthers,
        Additive = VisibleWithOthers,
        AddAbove = VisibleWithOthers,
        Independent = VisibleWithOthers,
        ForceShow = VisibleWithOthers,
        Forced = VisibleWithOthers,
        ForceOpenWithoutClose = VisibleWithOthers,
        Cached = VisibleWithOthers,
        SemiPortalLayer = VisibleWithOthers,
        INSTANT = VisibleWithOthers,
        DelayPreviousDestroy = VisibleWithOthers,
        Default = VisibleWithOthers,

        Popup = Modal,
        PopUp = Modal,
        Dialog = Modal,
        DialogBoard = Modal,
        Alert = Modal,
        EXCLUSIVE = Modal,
        ExclusiveOverlay = Modal,
        ExclusiveForce = Modal,
        ClanInfo = Modal,
        Focus = Modal,

        ModalWindow = FullscreenModal,

        HideOthers = Hiding,
        HideCurrent = Hiding,
        PortalLayer = Hiding
    }
}
