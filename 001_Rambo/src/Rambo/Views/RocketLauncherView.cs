using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for the rocket launcher, with its behaviour all in the generic base.
    /// </summary>
    public class RocketLauncherView : MapItemView<RocketLauncherModel>
    {
    }
}
