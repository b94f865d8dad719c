// Stands in for the GCM push-notification plugin (Rambo.Utils.GCM): a device with no push service; it holds no
// registration id and each registration finishes without one.
using System;

namespace Rambo.Utils.GCM
{
    public class AndroidRemoteNotificationService
    {
        private static AndroidRemoteNotificationService _instance;

        public static AndroidRemoteNotificationService Instance
        {
            get { return _instance ?? (_instance = new AndroidRemoteNotificationService()); }
        }

        public event EventHandler<GcmRegistrationResultArgs> RegistrationFinished;

        public string GetRegistrationId()
        {
            return null;
        }

        public void RegisterForRemoteNotifications()
        {
            if (RegistrationFinished != null)
            {
                RegistrationFinished(this, new GcmRegistrationResultArgs(null));
            }
        }
    }
}
