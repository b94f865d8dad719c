using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for the time tower, with its behaviour all in the generic base.
    /// </summary>
    public class TimeTowerView : MapItemView<TimeTowerModel>
    {
    }
}
