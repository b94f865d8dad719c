/*
 * Fetches the manifest text into Manifest. With the Internal loader it completes synchronously
 * with an empty manifest. Otherwise a GET request fills Manifest from the response before Complete
 * is raised, and Manifest stays null until then.
 */
using System;
using System.Text;
using Elravan.Common;
using Elravan.Server;
using UnityEngine;

namespace Rambo.Initialization.Tasks {
public class LoadManifestTask : ITask<ILoadingTask>, ILoadingTask {
    private HttpRequest _request;

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; protected set; }
    public int Weight { get { return 10; } }
    public float Progress { get { return -1; } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "LMT"; } }
    public StringBuilder Manifest { get; private set; }

    public void Start() {
        if (Rambo.Configuration.Config.Instance.ResourceLoaderType == Elravan.Rambo.Resources.ResourceLoaderType.Internal) {
            Manifest = new StringBuilder(string.Empty);
            if (Complete != null) {
                Complete(this);
            }
            return;
        }

        // Handlers are attached before Start so an immediate response still reaches them.
        _request = new HttpRequest(UrlType.Manifest, "manifest", "GET");
        _request.PrintLoadedData = false;
        _request.Complete += RequestOnComplete;
        _request.Error += RequestOnError;
        _request.Start();
    }

    /// <summary>
    /// Manifest stays unset on failure, and Error is raised without setting ErrorMsg.
    /// </summary>
    private void RequestOnError(HttpRequest task) {
        task.Complete -= RequestOnComplete;
        task.Error -= RequestOnError;

        if (Error != null) {
            Error(this);
        }
    }

    private void RequestOnComplete(HttpRequest task) {
        Manifest = new StringBuilder(_request.ResponseBody);

        task.Complete -= RequestOnComplete;
        task.Error -= RequestOnError;

        if (Complete != null) {
            Complete(this);
        }
    }

    /// <summary>
    /// Only the remote path creates a request, so under the Internal loader Stop does nothing.
    /// </summary>
    public void Stop() {
        if (_request != null) {
            _request.Stop();
        }
    }
}
}
