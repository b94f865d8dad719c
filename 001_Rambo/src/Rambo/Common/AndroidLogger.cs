/*
 * Forwards log messages to a Java Logger class through a static JNI call.
 */
using UnityEngine;

namespace Rambo.Common {
    public class AndroidLogger {
        private static AndroidJavaClass cls_Logger = new AndroidJavaClass("com.elravan.common.Logger");

        public static void LogMessage(string tag, string message, LogType type) {
           
            // Warning maps to mode 2, Error to 3, any other LogType to 1.
            int mode = 1;
            if(type == LogType.Warning)
            {
                mode = 2;
            }
            if(type == LogType.Error)
            {
                mode = 3;
            }
            
            cls_Logger.CallStatic("LogMessage", message, tag, mode);
        }
    }
}
