using Rambo.Models;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for a resource storage, with its behaviour all in the generic base.
    /// </summary>
    public class ResourceStorageView : MapItemView<ResStorageModel>
    {
    }
}
