using Elravan.Server;

namespace Rambo.SharedLogic
{
    /// <summary>
    /// Makes the client's shared logic: the Haxe game logic run natively (NativeSharedLogic),
    /// recording each command into the given processing queue.
    /// </summary>
    public static class SharedLogic
    {
        public static ISharedLogic Create(ProcessingQueue processingQueue)
        {
            return new NativeSharedLogic(processingQueue);
        }
    }
}
