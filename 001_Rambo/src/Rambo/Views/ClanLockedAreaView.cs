using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for a locked area of the clan base, with its behaviour all in the generic base.
    /// </summary>
    public class ClanLockedAreaView : MapItemView<ClanLockedAreaModel>
    {
    }
}
