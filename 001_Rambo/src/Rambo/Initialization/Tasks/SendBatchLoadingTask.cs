/*
 * Runs a batch send from the processing queue as a loading task. The send task's completion and
 * failure are forwarded as this task's Complete and Error.
 */
using System;
using Elravan.Common;
using Elravan.Server;

namespace Rambo.Initialization.Tasks {
public class SendBatchLoadingTask : ITask<ILoadingTask>, ILoadingTask {
    private readonly ProcessingQueue _processingQueue;
    private SendBatchTask _task;

    public SendBatchLoadingTask(ProcessingQueue processingQueue) {
        _processingQueue = processingQueue;
    }

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; private set; }
    public int Weight { get { return 10; } }
    public float Progress { get { return -1; } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "SBLT"; } }

    public void Start() {
        // The send task exists only after this call, so Stop must follow Start.
        _task = _processingQueue.SendBatch(true);
        // The forwarding lambdas read this task's Complete and Error when the send finishes, not
        // when they are attached.
        _task.Complete += task => { if (Complete != null) Complete(this); };
        _task.Error += task => { if (Error != null) Error(this); };
    }

    public void Stop() {
        _task.Stop();
    }
}
}
