using UnityEngine;

namespace Debugging
{
    /// <summary>
    /// Where the shared logic's own trace messages go: the client's log.
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// The shared logic traces while it runs a command, so a message that can't be written is
        /// dropped rather than let fail the command.
        /// </summary>
        public static void SafeLog(string message)
        {
            try
            {
                Debug.Log(message);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
