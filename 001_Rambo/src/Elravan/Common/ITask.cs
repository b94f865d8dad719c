namespace Elravan.Common
{
    using System;

    /// <summary>
    /// A unit of work that is started once and reports its end through Complete or Error, passing
    /// itself (typed as T) to the handler.
    /// </summary>
    public interface ITask<T>
    {
        Action<T> Complete { get; set; }

        Action<T> Error { get; set; }

        /// <summary>
        /// Higher values are taken first by a TaskQueue in Queue mode.
        /// </summary>
        int Priority { get; }

        void Start();

        void Stop();
    }
}
