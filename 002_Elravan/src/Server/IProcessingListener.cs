/*
 * Receives the endpoint type of a processing action.
 */
namespace Server
{
    public interface IProcessingListener
    {
        void ProcessingAction(Elravan.Server.UrlType type);
    }
}
