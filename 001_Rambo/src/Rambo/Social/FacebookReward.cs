/*
 * Grants a one-time Facebook login reward. It subscribes to the social manager's LoggedIn event
 * when constructed and applies the reward command on a Facebook login, unless player data marks
 * the reward as received. Dispose removes the subscription.
 */
using System;
using Elravan.Common;
using Elravan.Social;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Social
{
    public class FacebookReward : IDisposable
    {
        private readonly ISharedLogic _logic;
        private readonly ISocialManager _socialManager;

        public FacebookReward(ISharedLogic logic, ISocialManager socialManager)
        {
            _logic = logic;
            _socialManager = socialManager;

            _socialManager.LoggedIn += OnLoggedIn;
        }

        public void Dispose()
        {
            if (_socialManager != null)
            {
                _socialManager.LoggedIn -= OnLoggedIn;
            }
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            // Confirms the login state through the static singleton rather than the injected
            // manager.
            if (platform != SocialPlatform.FACEBOOK || !Elravan.Social.SocialManager.Instance.IsLoggedIn(SocialPlatform.FACEBOOK))
            {
                return;
            }

            // A null flag counts as not yet received.
            if (_logic.Data.self.facebookRewardReceived ?? false)
            {
                return;
            }

            var subscribeOnNewsAndUpdates = true;

            _logic.Commands.ApplyFacebookReward(subscribeOnNewsAndUpdates);
        }
    }
}
