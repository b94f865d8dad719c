/*
 * Wraps ClanGlobalMapView.CreateView as a loading task: Start asks the given view to build itself,
 * and Complete fires when the view's callback arrives. There is no error path, and Stop does not
 * cancel creation, so the view passed in must not be null and Complete may still fire after Stop.
 */
using Elravan.Common;
using Rambo.Clans;

namespace Rambo.Initialization.Tasks
{
    public class LoadClanGlobalMapTask : ITask<ILoadingTask>, ILoadingTask
    {
        private ClanGlobalMapView _view;

        public LoadClanGlobalMapTask(ClanGlobalMapView view)
        {
            _view = view;
        }

        public System.Action<ILoadingTask> Complete { get; set; }
        public System.Action<ILoadingTask> Error { get; set; }
        public int Priority { get; private set; }
        public int Weight{ get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LCGMT"; }
        }

        public void Start()
        {
            _view.CreateView(OnViewCreated);
        }

        public void Stop()
        {

        }

        private void OnViewCreated()
        {
            if (Complete != null) 
            {
                Complete (this);
            }
        }
    }
}
