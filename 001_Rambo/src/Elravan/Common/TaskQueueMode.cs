namespace Elravan.Common
{
    /// <summary>
    /// How a TaskQueue picks, starts and ends its tasks. In every mode at most maxConcurrents tasks
    /// run at once.
    /// </summary>
    public enum TaskQueueMode
    {
        /// <summary>
        /// Tasks start in the order they were added. The first failure raises Error and ends the
        /// queue: running tasks are stopped and the rest are dropped.
        /// </summary>
        Sequence,

        /// <summary>
        /// As Sequence, but the waiting task with the highest Priority starts first; equal
        /// priorities keep the order they were added in.
        /// </summary>
        Queue,

        /// <summary>
        /// As Sequence, but a task also starts as soon as it is added, without waiting for Start.
        /// </summary>
        StartAway,

        /// <summary>
        /// As Sequence, but each task is started on a later frame, never inside the call that
        /// freed its place.
        /// </summary>
        Async,

        /// <summary>
        /// Tasks start in the order they were added and do not depend on each other: a failure
        /// raises Error and the queue goes on; Complete is raised once every task has ended.
        /// </summary>
        Independent
    }
}
