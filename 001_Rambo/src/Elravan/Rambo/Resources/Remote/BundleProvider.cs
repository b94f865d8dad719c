namespace Elravan.Rambo.Resources.Remote
{
    using System.Text;

    /// <summary>
    /// Downloads the bundles from the game server, one at a time and without retries.
    /// </summary>
    public class BundleProvider : CDN.BundleProvider
    {
        public BundleProvider(string url, StringBuilder manifest) : base(url, manifest, 1, 0f)
        {
        }
    }
}
