namespace Elravan.Rambo.Resources.Local
{
    using System;
    using System.Text;
    using Elravan.Resources;

    /// <summary>
    /// Bundles that ship inside the build: their resources are read from the Resources folder, so
    /// a bundle is loaded at once.
    /// </summary>
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        public BundleProvider(string url, StringBuilder manifest) : base(manifest)
        {
        }

        public override void Fetch(Bundle bundle, Action<float> progress, Action<bool> done)
        {
            progress(1f);
            done(true);
        }
    }
}
