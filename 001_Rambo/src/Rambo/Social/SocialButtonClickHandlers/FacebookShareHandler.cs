/*
 * Handles a share button by starting a Facebook login when the user is not logged in, after
 * subscribing to the LoggedIn event. Removing the handler before adding it keeps it to one
 * subscription, and Dispose removes it again.
 */
using System;

using Elravan.Social;
using Elravan.Locale;
using Rambo.SharedLogic;


namespace Rambo.Social.SocialButtonClickHandlers
{
    public class FacebookShareHandler : IDisposable, ISocialButtonClickHandler
    {
        private readonly Action _shareCallback;
        private readonly Action _additionalClickAction;

        public FacebookShareHandler(Action shareCallback, Action additionalClickAction = null)
        {
            _shareCallback = shareCallback;
            _additionalClickAction = additionalClickAction;
        }
        
        public void Handle()
        {
           // When the user is already logged in, this method does nothing.
           if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
           {
               SocialManager.Instance.LoggedIn -= OnLoggedIn;
               SocialManager.Instance.LoggedIn += OnLoggedIn;
               SocialManager.Instance.Login(SocialPlatform.Facebook,true);
           }
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            // LoggedIn is raised for any platform, so events from other platforms are filtered out
            // here.
            if (platform != SocialPlatform.Facebook)
            {
                return;
            }
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                return;
            }
        }

        public void Dispose()
        {
            SocialManager.Instance.LoggedIn -= OnLoggedIn;
        }
    }
}
