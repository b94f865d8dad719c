namespace Elravan.Resources
{
    using System.Collections.Generic;

    /// <summary>
    /// A named group of resources that is loaded as a whole, as the manifest lists it.
    /// </summary>
    public class Bundle
    {
        public Bundle(string name, long size, int version, IEnumerable<string> resources)
        {
            Name = name;
            Size = size;
            Version = version;
            Resources = new List<string>(resources ?? new string[0]);
        }

        public string Name { get; private set; }

        /// <summary>
        /// Download size in bytes.
        /// </summary>
        public long Size { get; private set; }

        public int Version { get; private set; }

        public List<string> Resources { get; private set; }

        public BundleState State { get; set; }

        public float Progress { get; set; }

        /// <summary>
        /// Why the last load failed, such as an HTTP status; null when it did not.
        /// </summary>
        public string ErrorCode { get; set; }
    }
}
