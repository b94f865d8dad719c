namespace Elravan.Common.Resources
{
    using System;

    /// <summary>
    /// A handle on a resource of type T. GetAsset calls back once the resource's bundle is loaded,
    /// at once when it already is.
    /// </summary>
    public interface IResource<T> : IResource
    {
        /// <summary>
        /// The loaded asset; null until the bundle is loaded.
        /// </summary>
        T Asset { get; }

        void GetAsset(Action<T> callback);
    }
}
