/*
 * Checks that the device reports a network connection before loading goes on. It uses device info
 * from the plugins initialisation task, which must have run first.
 */
using System;
using Elravan.Common;

namespace Rambo.Initialization.Tasks {
public class TestNetworkTask : ITask<ILoadingTask>, ILoadingTask {
    private readonly InitPluginsTask _initPluginsTask;

    public TestNetworkTask(InitPluginsTask initPluginsTask) {
        _initPluginsTask = initPluginsTask;
    }

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; private set; }
    public int Weight { get { return 0; } }
    public float Progress { get { return -1; } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "TNT"; } }

    public void Start() {
        // Complete fires when DeviceInfo reports a connection and a Complete handler is attached;
        // in every other case ErrorMsg is set and Error is raised.
        if (_initPluginsTask.DeviceInfo.IsNetworkConnected() && Complete != null) {
            Complete(this);
        } else {
            ErrorMsg = "Connection failure";
            if (Error != null) {
                Error(this);
            }
        }
    }

    /// <summary>
    /// Nothing to cancel, since Start finishes synchronously.
    /// </summary>
    public void Stop() {
    }
}
}
