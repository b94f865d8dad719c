/*
 * Waits for every not-yet-loaded map item view to report initialisation, then optionally batches
 * static obstacles before raising Complete. Start records the pending views and subscribes to each
 * one. Each init callback removes one view, and the last removal triggers OnViewsLoaded. The data
 * center comes from the constructor or, for the InitDataCenterTask overload, from that task at
 * Start, so that task must have run first.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Resources;
using Rambo.Common;
using Rambo.Views;
using Rambo.Views.Common;

namespace Rambo.Initialization.Tasks {
public class LoadMapItemViewsTask : ITask<ILoadingTask>, ILoadingTask {
    private readonly InitDataCenterTask _dataCenterTask;
    /// <summary>
    /// When true, finishing also unloads unused resources and waits for obstacles to be statically
    /// batched.
    /// </summary>
    private readonly bool _batchObstacles;
    private DataCenter _dataCenter;
    private List<IMapItemView> _viewsToInit;
    /// <summary>
    /// Count of views pending at Start, the denominator of Progress.
    /// </summary>
    private int _viewCount;

    public LoadMapItemViewsTask(InitDataCenterTask dataCenterTask, bool batchObstacles = true) : this(batchObstacles) {
        _dataCenterTask = dataCenterTask;
    }

    public LoadMapItemViewsTask(DataCenter dataCenter, bool batchObstacles = true) : this(batchObstacles) {
        _dataCenter = dataCenter;
    }

    private LoadMapItemViewsTask(bool batchObstacles) {
        _batchObstacles = batchObstacles;
    }

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; private set; }
    public int Weight { get { return 100; } }
    /// <summary>
    /// Example: 8 pending views with 2 still waiting gives (8 - 2) / 8 = 0.75; before Start or with
    /// nothing to wait for it is -1.
    /// </summary>
    public float Progress { get { 
            if (_viewsToInit == null || _viewCount == 0) {
                return -1;
            }
                return (float)(_viewCount - _viewsToInit.Count) / _viewCount;
        } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "LMIV"; } }

    public void Start() {
        if (_dataCenterTask != null) {
            _dataCenter = _dataCenterTask.DataCenter;
        }

        IEnumerable<IMapItemView> views = _dataCenter.MapView.GetMapItemViews();

        _viewsToInit = new List<IMapItemView>();
        foreach (IMapItemView view in views) {

            // Null and already loaded views are skipped, so they never count toward progress.
            if (view == null || view.Loaded) {
                continue;
            }

            view.MapObjectInited += OnMapItemViewInited;
            _viewsToInit.Add(view);

        }

        _viewCount = _viewsToInit.Count;
        // With no pending views no callback will arrive, so completion is triggered here.
        if (_viewCount == 0) {
            OnViewsLoaded();
        }
    }

    public void Stop() {
        foreach (IMapItemView view in _viewsToInit) {
            view.MapObjectInited -= OnMapItemViewInited;
        }
        _viewsToInit.Clear();
    }

    private void OnMapItemViewInited(IMapItemView view) {
        // Unsubscribing as each view reports keeps a repeated init from the same view from being
        // counted again.
        view.MapObjectInited -= OnMapItemViewInited;
        _viewsToInit.Remove(view);

        if (_viewsToInit.Count == 0) {
            OnViewsLoaded();
        }
    }

    private void OnViewsLoaded() {
        if (_batchObstacles) {
            ResourceStorage.Instance.UnloadUnused();
            // Complete is raised from the batcher's callback, not when Batch returns.
            StaticBatcher.Batch(GameObjectManager.Instance.GetParent(GoType.Obstacles), () => {
                if (Complete != null) {
                    Complete(this);
                }
            });
        } else if (Complete != null) {
            Complete(this);
        }
    }
}
}
