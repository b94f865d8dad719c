using Rambo.Models.ClanBase;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for the clan factory; its speed-up buttons come from the clan factory buttons controller.
    /// </summary>
    public class ClanFactoryView : MapItemView<ClanFactoryModel>
    {
    }
}
