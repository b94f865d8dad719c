using System;
using Elravan.Server;

namespace Rambo.Gui
{
    /// <summary>
    /// Blocks the screen with the "connecting" overlay while a batch request is on its way, and
    /// lifts it when the request completes or fails, before the caller's own handler runs.
    /// </summary>
    public class BatchOverlayPresenter
    {
        private readonly GuiManager _guiManager;

        public BatchOverlayPresenter(GuiManager guiManager)
        {
            _guiManager = guiManager;
        }

        public void ShowOverlay(IProcessingTask task, Action onComplete = null, Action onError = null)
        {
            BlockingOverlay.ShowConnecting(_guiManager);
            task.Complete += _ =>
            {
                BlockingOverlay.Hide(_guiManager);
                if (onComplete != null)
                {
                    onComplete();
                }
            };
            task.Error += _ =>
            {
                BlockingOverlay.Hide(_guiManager);
                if (onError != null)
                {
                    onError();
                }
            };
        }
    }
}
