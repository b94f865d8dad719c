using Rambo.Models.ClanBase;
using Rambo.Views.Common;

namespace Rambo.Views
{
    /// <summary>
    /// Map view for the clan headquarters, with its behaviour all in the generic base.
    /// </summary>
    public class ClanHeadquartersView : MapItemView<ClanHeadquartersModel>
    {
    }
}
