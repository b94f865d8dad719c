// Stands in for the GCM push-notification plugin (Rambo.Utils.GCM): the result of a registration, empty when it failed.
using System;

namespace Rambo.Utils.GCM
{
    public class GcmRegistrationResultArgs : EventArgs
    {
        public GcmRegistrationResultArgs(string regId)
        {
            RegId = regId;
        }

        public string RegId { get; private set; }
    }
}
