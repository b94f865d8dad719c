using Xunit;

namespace Rambo.Tests.Unity
{
    /// <summary>
    /// The engine stand-in's scene, time and input are global: the tests that run frames share one collection.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
