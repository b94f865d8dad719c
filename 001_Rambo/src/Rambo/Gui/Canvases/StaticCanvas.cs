namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// The canvas the GUI manager opens its screens and dialogs on; controllers with a canvas of
    /// their own sort above it.
    /// </summary>
    public class StaticCanvas : CanvasBase<StaticCanvas>
    {
    }
}
