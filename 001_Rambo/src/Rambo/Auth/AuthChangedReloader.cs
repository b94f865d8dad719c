/*
 * Reloads the app when auth data changes by calling GameStateManager with a fixed reason string.
 */
namespace Rambo.Auth
{
    using Elravan.Auth;

    public class AuthChangedReloader : IAppReloader
    {
        public AuthChangedReloader()
        {
        }

        public void ReloadApp()
        {
            GameStateManager.ReloadApp("Auth data changed");
        }
    }
}
