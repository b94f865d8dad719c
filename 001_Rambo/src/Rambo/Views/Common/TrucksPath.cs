namespace Rambo.Views.Common
{
    /// <summary>
    /// Marker type so the clan location can find the truck route by type.
    /// </summary>
    public class TrucksPath : TransportPath
    {
    }
}
