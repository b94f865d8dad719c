/*
 * Banner placements, with BOTTOM_CENTER as the zero default.
 */
namespace MATSDK
{
    public enum MATBannerPosition
    {
        BOTTOM_CENTER,
        TOP_CENTER
    }
}
