namespace Elravan.Common
{
    /// <summary>
    /// A task of no particular kind, so tasks of different classes can share one TaskQueue.
    /// </summary>
    public interface ICommonTask : ITask<ICommonTask>
    {
    }
}
