using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for the dock the clan war reward boats come to, with its behaviour all in the generic base.
    /// </summary>
    public class DockView : MapItemView<DockModel>
    {
    }
}
