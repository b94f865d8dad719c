/*
 * Map item preview for any item model, using the base behaviour unchanged.
 */
using Rambo.Models;

namespace Rambo.Views.Preview
{
    public class CommonItemPreview : MapItemPreview<IMapItemModel>
    {
    }
}
