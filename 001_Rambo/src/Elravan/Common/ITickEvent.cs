namespace Elravan.Common
{
    using System;

    /// <summary>
    /// A callback scheduled on an ITickScheduler. Dispose cancels it.
    /// </summary>
    public interface ITickEvent : IDisposable
    {
        /// <summary>
        /// The game time, in milliseconds, at which the callback runs.
        /// </summary>
        double ExpiresAt { get; }
    }
}
