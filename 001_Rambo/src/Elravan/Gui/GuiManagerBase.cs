namespace Elravan.Gui
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Elravan.Common;
    using UnityEngine;

    /// <summary>
    /// Opens and closes the windows under one root transform and keeps them in a stack, the last
    /// entry being the top. Windows shown in a modal mode get the modal background right under the
    /// topmost of them. The back button goes to the top window first.
    /// </summary>
    public abstract class GuiManagerBase
    {
        private readonly Transform _root;

        private GuiFactory _factory;

        private bool _backButtonDisabled;

        protected readonly List<GuiStackEntry> _guiStack = new List<GuiStackEntry>();

        protected GameObject _modal;

        protected GuiManagerBase(Transform root)
        {
            _root = root;
        }

        /// <summary>
        /// Raised with the new top window, or null, whenever the top of the stack changes.
        /// </summary>
        public event Action<GuiControllerBase> TopChanged;

        public GuiControllerBase Top
        {
            get
            {
                var entry = _guiStack.LastOrDefault(e => !e.Queued);
                return entry != null ? entry.Controller : null;
            }
        }

        public void Init(GuiFactory factory)
        {
            _factory = factory;
            UpdateProvider.Instance.UnSubscribeUpdate(CheckBackButton);
            UpdateProvider.Instance.SubscribeUpdate(CheckBackButton);
        }

        public virtual T Show<T>(DisplayMode mode = DisplayMode.VisibleWithClosedOthers) where T : GuiControllerBase
        {
            return (T)Show(typeof(T), mode);
        }

        public GuiControllerBase Show(Type type, DisplayMode mode)
        {
            var oldTop = Top;

            if (mode == DisplayMode.VisibleWithClosedOthers || mode == DisplayMode.FullscreenModal)
            {
                foreach (var entry in _guiStack.Where(e => e.Mode != DisplayMode.HiddenWithClosedOthers
                    && (e.Mode != DisplayMode.MainMenu || mode == DisplayMode.FullscreenModal)).ToList())
                {
                    Remove(entry);
                }
            }
            else if (mode == DisplayMode.MainMenu)
            {
                foreach (var entry in _guiStack.Where(e => e.Mode == DisplayMode.VisibleWithClosedOthers || e.Mode == DisplayMode.MainMenu).ToList())
                {
                    Remove(entry);
                }
            }

            var controller = _factory.Create(type, _root);
            var newEntry = new GuiStackEntry(controller, mode);

            // A screen hides the main screen it leaves open, which comes back when the screen
            // closes.
            if (mode == DisplayMode.Hiding || mode == DisplayMode.VisibleWithClosedOthers)
            {
                newEntry.Hidden = _guiStack.Where(e => e.Mode != DisplayMode.HiddenWithClosedOthers && e.Controller.gameObject.activeSelf).ToArray();
                foreach (var entry in newEntry.Hidden)
                {
                    entry.Controller.gameObject.SetActive(false);
                }
            }

            if (mode == DisplayMode.ModalQueued && _guiStack.Any(e => IsModal(e.Mode)))
            {
                newEntry.Queued = true;
                controller.gameObject.SetActive(false);
            }

            if (mode == DisplayMode.HiddenWithClosedOthers)
            {
                _guiStack.Insert(0, newEntry);
            }
            else if (mode == DisplayMode.MainMenu)
            {
                // Under the windows that stayed open, above the hidden ones.
                var index = _guiStack.Count(e => e.Mode == DisplayMode.HiddenWithClosedOthers);
                if (index < _guiStack.Count)
                {
                    controller.transform.SetSiblingIndex(_guiStack[index].Controller.transform.GetSiblingIndex());
                }
                _guiStack.Insert(index, newEntry);
            }
            else
            {
                _guiStack.Add(newEntry);
            }

            SetEnvironment(controller);
            controller.Setup(mode);

            UpdateModal();
            RaiseTopChanged(oldTop);
            return controller;
        }

        public T TryGet<T>() where T : GuiControllerBase
        {
            return (T)TryGet(typeof(T));
        }

        /// <summary>
        /// Calls action with the open window of type T, if there is one.
        /// </summary>
        public void TryGet<T>(Action<T> action) where T : GuiControllerBase
        {
            var controller = TryGet<T>();
            if (controller != null)
            {
                action(controller);
            }
        }

        /// <summary>
        /// The topmost open window of the type, or null.
        /// </summary>
        public GuiControllerBase TryGet(Type type)
        {
            if (type == null)
            {
                return null;
            }

            var entry = _guiStack.LastOrDefault(e => type.IsInstanceOfType(e.Controller));
            return entry != null ? entry.Controller : null;
        }

        public virtual void Close(GuiControllerBase controller)
        {
            var entry = _guiStack.FirstOrDefault(e => e.Controller == controller);
            if (entry == null)
            {
                return;
            }

            var oldTop = Top;
            Remove(entry);
            ShowQueued();
            UpdateModal();
            RaiseTopChanged(oldTop);
        }

        /// <summary>
        /// Closes every window except those shown hidden.
        /// </summary>
        public void CloseAll()
        {
            CloseWhere(e => e.Mode != DisplayMode.HiddenWithClosedOthers);
        }

        /// <summary>
        /// Closes the windows shown above the screens, keeping the screens.
        /// </summary>
        public void CloseAllDialogs()
        {
            CloseWhere(e => e.Mode != DisplayMode.HiddenWithClosedOthers
                && e.Mode != DisplayMode.VisibleWithClosedOthers
                && e.Mode != DisplayMode.MainMenu
                && e.Mode != DisplayMode.FullscreenModal);
        }

        /// <summary>
        /// Closes every window whose type is not in except (windows shown hidden stay too).
        /// </summary>
        public void CloseAllExcept(IEnumerable<Type> except)
        {
            var types = except.Where(t => t != null).ToList();
            CloseWhere(e => e.Mode != DisplayMode.HiddenWithClosedOthers
                && !types.Any(t => t.IsInstanceOfType(e.Controller)));
        }

        public void DisableBackButtonProcessing(bool value)
        {
            _backButtonDisabled = value;
        }

        /// <summary>
        /// The back button goes to the top window first; when it does not handle it,
        /// OnAndroidBackButtonPressedAndNobodyCares runs.
        /// </summary>
        public void OnAndroidBackButton()
        {
            if (_backButtonDisabled)
            {
                return;
            }

            var top = Top;
            if (top == null || !top.OnAndroidBackButton())
            {
                OnAndroidBackButtonPressedAndNobodyCares();
            }
        }

        /// <summary>
        /// Hands the window what it needs from the game before its Setup.
        /// </summary>
        protected virtual void SetEnvironment(GuiControllerBase controller)
        {
        }

        /// <summary>
        /// Binds the modal background to the window it lies under.
        /// </summary>
        protected virtual void InitModal(GuiControllerBase dialog)
        {
        }

        /// <summary>
        /// Puts the modal background right under the topmost modal window, or removes it when no
        /// modal window is open.
        /// </summary>
        protected virtual void UpdateModal()
        {
            var modalEntry = _guiStack.LastOrDefault(e => !e.Queued && IsModal(e.Mode));
            if (modalEntry == null)
            {
                if (_modal != null)
                {
                    UnityEngine.Object.Destroy(_modal);
                    _modal = null;
                }
                return;
            }

            if (_modal == null)
            {
                _modal = _factory.CreateModal(_root);
            }

            // Unity takes the modal out before inserting it again, which shifts the windows above
            // its old place down by one.
            var siblingIndex = modalEntry.Controller.transform.GetSiblingIndex();
            if (_modal.transform.GetSiblingIndex() < siblingIndex)
            {
                siblingIndex--;
            }
            _modal.transform.SetSiblingIndex(siblingIndex);
            InitModal(modalEntry.Controller);
        }

        protected virtual void OnAndroidBackButtonPressedAndNobodyCares()
        {
        }

        private static bool IsModal(DisplayMode mode)
        {
            return mode == DisplayMode.Modal || mode == DisplayMode.ModalQueued || mode == DisplayMode.FullscreenModal;
        }

        private void CloseWhere(Func<GuiStackEntry, bool> predicate)
        {
            var entries = _guiStack.Where(predicate).ToList();
            if (entries.Count == 0)
            {
                return;
            }

            var oldTop = Top;
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                Remove(entries[i]);
            }

            ShowQueued();
            UpdateModal();
            RaiseTopChanged(oldTop);
        }

        private void Remove(GuiStackEntry entry)
        {
            _guiStack.Remove(entry);

            if (entry.Hidden != null)
            {
                foreach (var hidden in entry.Hidden.Where(h => _guiStack.Contains(h)))
                {
                    hidden.Controller.gameObject.SetActive(true);
                }
            }

            var controller = entry.Controller;
            controller.AnimateClose(() =>
            {
                controller.Dispose();
                UnityEngine.Object.Destroy(controller.gameObject);
            });
        }

        private void ShowQueued()
        {
            if (_guiStack.Any(e => !e.Queued && IsModal(e.Mode)))
            {
                return;
            }

            var queued = _guiStack.FirstOrDefault(e => e.Queued);
            if (queued != null)
            {
                queued.Queued = false;
                queued.Controller.gameObject.SetActive(true);
            }
        }

        private void RaiseTopChanged(GuiControllerBase oldTop)
        {
            var top = Top;
            if (top != oldTop && TopChanged != null)
            {
                TopChanged(top);
            }
        }

        private void CheckBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnAndroidBackButton();
            }
        }
    }
}
