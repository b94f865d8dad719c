/*
 * Provides the shared flow for link-conflict resolvers. Show stores both AuthData values and the
 * callback, then calls Prepare, which by default calls ShowDialog. ShowDialog raises the UI camera
 * depth to 10, and CallResolved sets it back to 0 before invoking the callback. Subclasses build
 * their UI in ShowDialog and finish by calling CallResolved. ConflictResolverPlayerData groups the
 * platform, auth data and private info that the dialogs display.
 */
namespace Rambo.Auth
{
    using System;
    using Elravan.Auth;
    using Elravan.Locale;
    using Elravan.Social;
    using Rambo.Common;
    using Rambo.Server;

    public class ConflictResolverPlayerData
    {
        public ConflictResolverPlayerData()
        {
        }

        public SocialPlatform Platform { get; set; }

        public AuthData AuthData { get; set; }

        public PrivateInfoResult InfoData { get; set; }
    }

    public abstract class LinkConflictResolverBase : ILinkConflictResolver
    {
        private Action<AuthData> _onResolved;

        protected AuthData _current;

        protected AuthData _other;

        protected LinkConflictResolverBase()
        {
        }

        /// <summary>
        /// The onCancel argument is not used at this level; subclasses that need it store it
        /// themselves.
        /// </summary>
        public virtual void Show(AuthData current, AuthData other, Action<AuthData> onResolved, Action onCancel = null)
        {
            _current = current;
            _other = other;
            _onResolved = onResolved;
            Prepare(current, other);
        }

        protected virtual void Prepare(AuthData current, AuthData other)
        {
            ShowDialog();
        }

        protected virtual void ShowDialog()
        {
            CameraManager.Instance.UiCamera.depth = 10;
        }

        protected void CallResolved(AuthData selected)
        {
            CameraManager.Instance.UiCamera.depth = 0;
            // A null callback is allowed; the camera depth is still reset.
            if(_onResolved != null)
            {
                _onResolved(selected);
            }
        }
    }
}
