using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for a supply item, with its behaviour all in the generic base.
    /// </summary>
    public class SupplyMapItemView : MapItemView<SupplyMapItemModel>
    {
    }
}
