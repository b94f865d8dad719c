/*
 * Loads its asset from the storage on the first read of Asset once the storage reports the name
 * ready, and caches it until Dispose.
 */
namespace Elravan.Resources
{
    using System;
    using Elravan.Common.Resources;

    /// <summary>
    /// The handle that ResourceStorage.Get gives out.
    /// </summary>
    public class Resource<T> : IResource<T> where T : UnityEngine.Object
    {
        private readonly ResourceStorage _storage;

        private bool _disposed;

        private T _asset;

        public Resource(ResourceStorage storage, string name)
        {
            _storage = storage;
            Name = name;
        }

        public string Name { get; private set; }

        public T Asset
        {
            get
            {
                if (_asset == null && !_disposed && _storage.IsReady(Name))
                {
                    _asset = _storage.LoadAsset<T>(Name);
                }

                // Null until the name is ready, and always null after Dispose.
                return _asset;
            }
        }

        public void GetAsset(Action<T> callback)
        {
            _storage.Request(Name, ok =>
            {
                // The callback is skipped when the request failed or the handle was disposed
                // meanwhile.
                if (ok && !_disposed && callback != null)
                {
                    callback(Asset);
                }
            });
        }

        public void Dispose()
        {
            // Repeat calls return here, so the storage is told of the release only once.
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _asset = null;
            _storage.Released(Name);
        }
    }
}
