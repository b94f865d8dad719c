/*
 * Handler for a social button click; Handle runs the action and Dispose releases the handler.
 */
namespace Rambo.Social.SocialButtonClickHandlers
{
    public interface ISocialButtonClickHandler  : System.IDisposable
    {
        void Handle();
    }
}
