using SharedLogic = Rambo.SharedLogic.SharedLogic;

namespace Rambo.Initialization.Tasks
{
    public partial class InitSharedLogicTask
    {
        /// <summary>
        /// Builds the shared logic over the processing queue that the auth task made, so the
        /// commands it runs are recorded for the server. Completes at once.
        /// </summary>
        public void Start()
        {
            Logic = SharedLogic.SharedLogic.Create(_processingQueueProvider.ProcessingQueue);

            if (Complete != null)
            {
                Complete(this);
            }
        }
    }
}
