namespace Elravan.Common.Resources
{
    using System;

    /// <summary>
    /// A handle on one named resource of the ResourceStorage. Dispose gives it back; a pending
    /// GetAsset callback then never runs.
    /// </summary>
    public interface IResource : IDisposable
    {
        string Name { get; }
    }
}
