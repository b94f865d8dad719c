using System;
using UnityEngine;

namespace Rambo.Tools
{
    /// <summary>
    /// Android runtime permissions. A permission already held is answered at once with true; one
    /// that is not is asked of the player through the system dialog and answered with false, the
    /// loading going on without waiting for the choice.
    /// </summary>
    public static class PermissionsTool
    {
        public enum AndroidPermission
        {
            WRITE_EXTERNAL_STORAGE
        }

        /// <summary>
        /// PackageManager.PERMISSION_GRANTED.
        /// </summary>
        private const int PermissionGranted = 0;

        public static event Action<bool> PermissionRequestCallback;

        public static void GrantPermission(AndroidPermission permission, string rationale, string okText)
        {
            var name = "android.permission." + permission;
            bool granted;
            using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var contextCompat = new AndroidJavaClass("android.support.v4.content.ContextCompat"))
            {
                var activity = player.GetStatic<AndroidJavaObject>("currentActivity");
                granted = contextCompat.CallStatic<int>("checkSelfPermission", activity, name) == PermissionGranted;
                if (!granted)
                {
                    using (var activityCompat = new AndroidJavaClass("android.support.v4.app.ActivityCompat"))
                    {
                        activityCompat.CallStatic("requestPermissions", activity, new[] { name }, 0);
                    }
                }
            }

            if (PermissionRequestCallback != null)
            {
                PermissionRequestCallback(granted);
            }
        }
    }
}
