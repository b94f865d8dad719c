namespace Rambo.Gui.Canvases
{
    /// <summary>
    /// The canvas above all others: dropdowns, tutorial arrows and the reload dialog go there.
    /// </summary>
    public class TopCanvas : CanvasBase<TopCanvas>
    {
    }
}
