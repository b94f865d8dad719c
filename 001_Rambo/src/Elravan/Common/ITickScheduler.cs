namespace Elravan.Common
{
    using System;

    /// <summary>
    /// Runs callbacks when the game time of its TimeProvider reaches their time.
    /// </summary>
    public interface ITickScheduler
    {
        void Init(TimeProvider timeProvider);

        /// <summary>
        /// Runs callback at the game time given in milliseconds.
        /// </summary>
        ITickEvent AddAt(double time, Action callback);

        /// <summary>
        /// Runs callback after the given number of milliseconds.
        /// </summary>
        ITickEvent AddIn(double interval, Action callback);

        /// <summary>
        /// While paused no callback runs; the due ones run when the scheduler resumes.
        /// </summary>
        void Pause(bool pause = true);

        /// <summary>
        /// Cancels every scheduled callback.
        /// </summary>
        void Clear();
    }
}
