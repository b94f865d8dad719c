using Xunit;

namespace Rambo.Tests.Server
{
    /// <summary>
    /// PlayerPrefs and the request helper are global: these tests run one at a time, on one server.
    /// </summary>
    [CollectionDefinition("Server", DisableParallelization = true)]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
