/*
 * Loading task that prepares the GUI for the state editor. Start initializes the GuiManager with a
 * factory over ResourceStorage and GuiMap, sets its environment from the DataCenter and shared
 * logic produced by the two tasks passed in, initializes the dynamic canvas, and then reports
 * Complete synchronously. Those two tasks must have finished before Start, since their results are
 * read here.
 */
using System;
using Elravan.Common;
using Elravan.Resources;
using Rambo.Gui;
using Rambo.Initialization;
using Rambo.Initialization.Tasks;
using Rambo.StateEditor;

namespace Rambo.StateEditor
{
    public class InitEditorGuiTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitDataCenterTask _dataTask;
        private readonly InitSharedLogicTask _logicTask;

        public InitEditorGuiTask(GuiManager guiManager, InitDataCenterTask dataTask, InitSharedLogicTask logicTask)
        {
            GuiManager = guiManager;
            _dataTask = dataTask;
            _logicTask = logicTask;
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; private set; }
        public int Weight { get { return 10; } }
        public float Progress { get { return -1f; } }
        public string LoadingText { get { return null; } }
        public string ErrorMsg { get; private set; }
        public GuiManager GuiManager { get; private set; }

        public string ErrorCode { get { return "IEGT"; } }

        public void Start()
        {
            GuiManager.Init(new Elravan.Gui.GuiFactory(ResourceStorage.Instance, new GuiMap()));
            // Only the data center and logic are supplied; the other four environment arguments
            // are null.
            GuiManager.SetEnvironment(_dataTask.DataCenter, _logicTask.Logic, null, null, null, null);
            Rambo.Gui.Canvases.DynamicCanvas.Instance.Init(_dataTask.DataCenter);
            // Complete may have no subscriber. Error is never raised here, so an exception from
            // the setup calls propagates to the caller of Start.
            if (Complete != null)
                Complete(this);
        }

        public void Stop()
        {
        }
    }
}
