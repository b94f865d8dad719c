/*
 * Waits for the data center's location view to report its level loaded, completing at once if it
 * already is; the InitDataCenterTask must have produced its DataCenter before Start.
 */
using System;
using Elravan.Common;
using Rambo.Initialization.Tasks;
using Rambo.Mellano.Events;

namespace Rambo.Initialization.Tasks {
public class LoadLocationViewTask : ITask<ILoadingTask>, ILoadingTask {
    private readonly InitDataCenterTask _dataCenterTask;

    public LoadLocationViewTask(InitDataCenterTask dataCenterTask) {
        _dataCenterTask = dataCenterTask;
    }

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; private set; }
    public int Weight { get { return 10; } }
    public float Progress { get { return -1; } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "LLV"; } }


    /// <summary>
    /// No Error is ever raised here; the task ends only through Complete.
    /// </summary>
    public void Start() {
        Rambo.Views.Common.LocationView locationView = _dataCenterTask.DataCenter.LocationView;
        if (locationView.Loaded) {
            if (Complete != null) {
                Complete(this);
            }
        } else {
            locationView.LevelLoadDone += OnLocationViewLoadDone;
        }
    }

    /// <summary>
    /// Unsubscribes first so a later reload of the view cannot complete this task again, and resets
    /// the FPS meter before reporting.
    /// </summary>
    void OnLocationViewLoadDone()
    {
        _dataCenterTask.DataCenter.LocationView.LevelLoadDone -= OnLocationViewLoadDone;
        LocationChangeEvent.ResetFpsMeter();
        if (Complete != null)
        {
            Complete(this);
        }
    }

    /// <summary>
    /// Removing a handler that was never added is a no-op for a C# event, so Stop works whether or
    /// not Start subscribed.
    /// </summary>
    public void Stop() {
        _dataCenterTask.DataCenter.LocationView.LevelLoadDone -= OnLocationViewLoadDone;
    }
}
}
