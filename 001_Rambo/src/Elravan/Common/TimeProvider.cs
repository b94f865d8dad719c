namespace Elravan.Common
{
    using System;

    /// <summary>
    /// The game clock in milliseconds since the Unix epoch. Sync moves it to the server's time;
    /// until then it is the device's UTC clock.
    /// </summary>
    public class TimeProvider
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private long _offset;

        public long GetTime()
        {
            return LocalTime() + _offset;
        }

        /// <summary>
        /// From now on GetTime counts on from serverTime.
        /// </summary>
        public void Sync(long serverTime)
        {
            _offset = serverTime - LocalTime();
        }

        private static long LocalTime()
        {
            return (long)(DateTime.UtcNow - Epoch).TotalMilliseconds;
        }
    }
}
