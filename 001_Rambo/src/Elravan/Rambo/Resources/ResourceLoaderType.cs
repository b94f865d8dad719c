namespace Elravan.Rambo.Resources
{
    /// <summary>
    /// Where the client's bundles come from (Config.ResourceLoaderType).
    /// </summary>
    public enum ResourceLoaderType
    {
        /// <summary>
        /// From the build's own Resources folder.
        /// </summary>
        Local,

        /// <summary>
        /// Downloaded from the CDN.
        /// </summary>
        Cdn,

        /// <summary>
        /// Downloaded from the game server.
        /// </summary>
        Remote,

        /// <summary>
        /// Editor mode: the manifest is empty and data files are read from the project's assets.
        /// </summary>
        Internal,

        /// <summary>
        /// Bundles built as asset bundles on the CDN.
        /// </summary>
        AssetBundles,

        /// <summary>
        /// Bundles built as .unity3d files on the CDN.
        /// </summary>
        Unity3D
    }
}
