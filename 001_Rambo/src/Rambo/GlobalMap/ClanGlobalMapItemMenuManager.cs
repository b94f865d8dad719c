/*
 * Adds screen-space UI for clan map items: a bubble, a member info bubble and a time progress bar
 * that follow the item. The info bubble and the progress bar share one per-item container, created
 * lazily under the clan persistent canvas root. UpdatePersistentContainer moves that container to
 * the item's canvas position and scales it. The container is destroyed once its last child is
 * removed, or on Dispose. UpdateEnabled keeps the component enabled while the container exists,
 * and SetVisible records visibility so an info bubble created later starts in the same state.
 */
using Elravan.Gui;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Views.Behaviours;
using System.Collections;
using UnityEngine;
using CameraType = Rambo.Common.CameraType;

namespace Rambo.GlobalMap
{
    public class ClanGlobalMapItemMenuManager : GlobalMapItemMenuManager
    {
        /// <summary>
        /// Extra factor on top of the scale passed to UpdatePersistentContainer, so a scale of 1
        /// draws the container at 0.3 of its size.
        /// </summary>
        private const float _baseContainersScale = 0.3f;

        /// <summary>
        /// Lazily created parent of the info bubble and progress bar; it is null before first use
        /// and after it has been released or disposed.
        /// </summary>
        private RectTransform _persistentContainer;

        private RectTransform _timeProgressBar;

        private ClanMemberInfoBubble _infoBubble;
        /// <summary>
        /// Last value passed to SetVisible, applied to an info bubble created after that call; it
        /// defaults to false.
        /// </summary>
        private bool _infoBubbleEnabled;

        protected ClanGlobalMapItemSettings ClanSettings { get { return _settings as ClanGlobalMapItemSettings; } }

        protected override CameraType CameraType { get { return CameraType.ClanGlobalMap; } }

        public GlobalItemBubble CreateBubble()
        {
            // An existing bubble is reused, so repeated calls return the same instance; it sits
            // directly under the shared persistent root, not under the per-item container.
            if (_bubble == null)
            {
                _bubble = Settings.BubblePrefab.InstantiateInParent<GlobalItemBubble>(PersistentContainerRoot);
                _bubble.transform.SetAsLastSibling();
                _bubbleTransform = (RectTransform)_bubble.transform;
            }

            // Both flags are reset on every call, including when the bubble is reused.
            enabled = true;
            _inited = false;

            return _bubble;
        }

        public void CreateInfoBubble(string title, int number, int attackCount, bool isEnemy)
        {
            _infoBubble = ClanSettings.InfoBubblePrefab.InstantiateInParent<ClanMemberInfoBubble>(GetPersistentContainer());
            _infoBubble.Init(title, number, attackCount, isEnemy);
            _infoBubble.gameObject.SetActive(_infoBubbleEnabled);
        }

        protected override void SetVisible(bool enable)
        {
            base.SetVisible(enable);
            if (_infoBubble != null)
            {
                _infoBubble.gameObject.SetActive(enable);
            }
            _infoBubbleEnabled = enable;
        }

        /// <summary>
        /// Opacity also reaches the progress bar through its CanvasGroup, which is looked up again
        /// on each call.
        /// </summary>
        public void UpdateInfoBubleOpacity(float opacity)
        {
            if (_infoBubble != null)
            {
                _infoBubble.UpdateOpacity(opacity);
            }
            if (_timeProgressBar != null)
            {
                _timeProgressBar.GetComponent<CanvasGroup>().alpha = opacity;
            }
        }

        protected override RectTransform TemporaryContainerRoot
        {
            get
            {
                return _dynamicCanvas.ClanGlobalTemporaryContainer;
            }
        }

        protected override RectTransform PersistentContainerRoot
        {
            get
            {
                return _dynamicCanvas.ClanGlobalPersistentContainer;
            }
        }

        public void AddProgressBar(float percent)
        {
            // The bar is created only once; later calls only update its value.
            if (_timeProgressBar != null)
            {
                UpdateProgressBar(percent);
                return;
            }
            ResourceProgresBar progressBar = ClanSettings.ProgressBarPrefab.InstantiateInParent<ResourceProgresBar>(GetPersistentContainer());
            // Capacity 100 matches SetProgressValue, which maps a fraction to whole units out of
            // 100.
            progressBar.SetCapacity(100);
            _timeProgressBar = (RectTransform)progressBar.transform;
            _timeProgressBar.gameObject.SetActive(true);

            SetProgressValue(percent);
        }

        public void UpdateProgressBar(float percent)
        {
            SetProgressValue(percent);
        }

        private void SetProgressValue(float value)
        {
            var progressBar = _timeProgressBar.GetComponent<ResourceProgresBar>();

            var progressValue = value * 100;
            // Scales a fraction to whole units. Results above 1 are floored, any positive result
            // up to 1 becomes 1 so a started timer never looks empty, and zero or negative gives
            // 0. For example, 0.257 gives 25 and 0.004 gives 1.
            progressValue = progressValue > 0 ? (progressValue > 1 ? Mathf.FloorToInt(progressValue) : 1) : 0;
            progressBar.SetValue((long)progressValue);
        }

        public void RemoveProgressBar()
        {
            if (_timeProgressBar != null)
            {
                // Detaching comes first because Destroy only takes effect later in the frame;
                // otherwise the container would still count the bar as a child, and
                // ReleasePersistentContainer would keep it.
                _timeProgressBar.transform.SetParent(null);
                Destroy(_timeProgressBar.gameObject);
                _timeProgressBar = null;
                ReleasePersistentContainer();
            }
        }

        private RectTransform GetPersistentContainer()
        {
            if (_persistentContainer == null)
            {
                // Named after the parent item; the camera cache is cleared whenever a new
                // container appears.
                _persistentContainer = CreateContainerObject("MapItemUI_" + _parentName, PersistentContainerRoot);
                ClearCameraCache();
            }

            enabled = true;

            return _persistentContainer;
        }

        private void ReleasePersistentContainer()
        {
            // The container is kept while any child, such as the info bubble, is still attached.
            if (_persistentContainer == null || _persistentContainer.childCount > 0)
            {
                return;
            }

            Destroy(_persistentContainer.gameObject);
            _persistentContainer = null;

            UpdateEnabled();
        }

        private RectTransform CreateContainerObject(string containerName, Transform parent)
        {
            GameObject container = new GameObject(containerName, typeof(RectTransform));
            container.transform.InitializeParent(parent);

            RectTransform rectTransform = (RectTransform)container.transform;
            rectTransform.pivot = Vector2.one / 2;

            return rectTransform;
        }

        protected override void UpdateEnabled()
        {
            base.UpdateEnabled();

            // Stays enabled while the container exists, whatever the base decided, so the
            // container keeps being positioned.
            enabled = enabled || (_persistentContainer != null);
        }

        protected override void UpdatePersistentContainer(float scale)
        {
            base.UpdatePersistentContainer(scale);
            
            if (_persistentContainer == null)
            {
                return;
            }

            // Follows the item's follow point plus the bottom GUI offset, projected into canvas
            // space through the active camera.
            _persistentContainer.anchoredPosition = CameraManager.Instance.GetCanvasPosition(CameraManager.Instance.ActiveCamera, FollowPoint + _bottomGuiAnchor);
            _persistentContainer.localScale = Vector3.one*scale*_baseContainersScale;
        }

        public override void Dispose()
        {
            base.Dispose();

            // Destroying the container also removes the progress bar and info bubble inside it, so
            // only the bar reference needs clearing.
            if (_persistentContainer != null)
            {
                Destroy(_persistentContainer.gameObject);
                _persistentContainer = null;
            }
            _timeProgressBar = null;
        }

        protected override void UpdateShowMenu()
        {
            base.UpdateShowMenu();

            // LateUpdate is invoked directly here instead of waiting for Unity to call it later in
            // this frame.
            LateUpdate();

            if (_menuShown)
            {
                // The camera cache is cleared only after the frame has finished rendering, through
                // WaitForEndOfFrame.
                StartCoroutine(OnMenuInitialized());
            }
        }

        private IEnumerator OnMenuInitialized()
        {
            yield return new WaitForEndOfFrame();
            ClearCameraCache();
        }
    }
}
