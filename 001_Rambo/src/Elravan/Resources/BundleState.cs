/*
 * Tells where a bundle stands in loading, with Error for a failed load.
 */
namespace Elravan.Resources
{
    public enum BundleState
    {
        NotLoaded,
        Loading,
        Loaded,
        Error
    }
}
