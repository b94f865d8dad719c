namespace Rambo.Views.Common
{
    /// <summary>
    /// Marker type so the location can find the boat route by type.
    /// </summary>
    public class BoatsPath:TransportPath
    {
    }
}
