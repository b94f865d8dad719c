/*
 * Exercises the window stack of GuiManagerBase with a GuiFactory and a map that names every prefab
 * "Gui/" followed by the type name. Manager exposes the protected stack and modal object, and it
 * records which controllers were given an environment and which dialog the modal was set up for.
 * With these, each test can show windows in several display modes and read the results back.
 * BackManager instead counts back presses that no window handled, and BackDialog closes itself on
 * back.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// Windows opened and closed through GuiManagerBase with the GuiFactory, as Rambo.Gui.GuiManager
    /// does (GuiManager itself does not compile yet, so a plain subclass stands in for it).
    /// </summary>
    [Collection("Framework globals")]
    public class GuiManagerTests
    {
        private class Screen : GuiControllerBase { }

        private class Dialog : GuiControllerBase
        {
            public bool Disposed;
            /// <summary>
            /// Records that the manager disposed the dialog when closing it.
            /// </summary>
            public override void Dispose() { Disposed = true; }
        }

        private class Map : IGuiMap
        {
            public string GetPrefabName<T>() where T : GuiControllerBase { return GetPrefabName(typeof(T)); }
            /// <summary>
            /// For example, Dialog maps to "Gui/Dialog" and Screen maps to "Gui/Screen".
            /// </summary>
            public string GetPrefabName(Type guiType) { return "Gui/" + guiType.Name; }
            public string GetModalPrefabName() { return "Gui/Modal"; }
        }

        private class Manager : GuiManagerBase
        {
            public readonly List<GuiControllerBase> Environment = new List<GuiControllerBase>();
            public GuiControllerBase ModalFor;

            public Manager(Transform root) : base(root) { }

            public List<GuiStackEntry> Stack { get { return _guiStack; } }
            public GameObject ModalObject { get { return _modal; } }

            /// <summary>
            /// Every shown controller is appended, so the list gives the order of showing.
            /// </summary>
            protected override void SetEnvironment(GuiControllerBase controller) { Environment.Add(controller); }
            protected override void InitModal(GuiControllerBase dialog) { ModalFor = dialog; }
        }

        private static Manager CreateManager()
        {
            var manager = new Manager(new GameObject("Root").transform);
            manager.Init(new GuiFactory(null, new Map()));
            return manager;
        }

        [Fact]
        public void PopupOpensOverTheScreenWithTheModalAndClosesBack()
        {
            var manager = CreateManager();
            var tops = new List<GuiControllerBase>();
            // Collects every new top window, in order, for the final assertion.
            manager.TopChanged += tops.Add;

            var screen = manager.Show<Screen>();
            var dialog = manager.Show<Dialog>(DisplayMode.Popup);

            Assert.Equal(new GuiControllerBase[] { screen, dialog }, manager.Stack.ConvertAll(e => e.Controller));
            Assert.Same(dialog, manager.TryGet<Dialog>());
            Assert.Equal(new GuiControllerBase[] { screen, dialog }, manager.Environment);
            // A dialog shown as Popup ends up with the Modal display mode.
            Assert.Equal(DisplayMode.Modal, dialog.DisplayMode);
            Assert.NotNull(manager.ModalObject);
            Assert.Same(dialog, manager.ModalFor);
            // The modal object sits directly below the dialog among its siblings; for example,
            // dialog at index 2 means the modal is at index 1.
            Assert.Equal(dialog.transform.GetSiblingIndex() - 1, manager.ModalObject.transform.GetSiblingIndex());

            manager.Close(dialog);

            Assert.True(dialog.Disposed);
            Assert.Null(manager.TryGet<Dialog>());
            Assert.Null(manager.ModalObject);
            // The top went to the screen when shown, then to the dialog, then back to the screen
            // after the close.
            Assert.Equal(new GuiControllerBase[] { screen, dialog, screen }, tops);
        }

        [Fact]
        public void ScreenClosesOthersButNotHiddenOnesHidesTheMainMenuUntilItClosesAndDialogsCloseAlone()
        {
            var manager = CreateManager();
            // A window shown with HiddenWithClosedOthers stays on the stack when the later screen
            // closes other windows.
            var hidden = manager.Show<Dialog>(DisplayMode.HiddenWithClosedOthers);
            var first = manager.Show<Screen>(DisplayMode.MainMenu);
            // This overlay is not in the stack checked below, because showing the second screen
            // removes it.
            manager.Show<Dialog>(DisplayMode.Overlay);

            var second = manager.Show<Screen>(DisplayMode.Screen);

            Assert.Equal(new GuiControllerBase[] { hidden, first, second }, manager.Stack.ConvertAll(e => e.Controller));
            Assert.Same(second, manager.Top);
            // The main menu is kept but deactivated under the new screen, and becomes active again
            // once that screen closes.
            Assert.False(first.gameObject.activeSelf);

            var dialog = manager.Show<Dialog>(DisplayMode.Dialog);
            // Only the Dialog-mode window is closed and disposed; the screens and the hidden
            // window remain.
            manager.CloseAllDialogs();
            Assert.Equal(new GuiControllerBase[] { hidden, first, second }, manager.Stack.ConvertAll(e => e.Controller));
            Assert.True(dialog.Disposed);

            manager.Close(second);
            Assert.True(first.gameObject.activeSelf);
        }

        [Fact]
        public void QueuedModalWaitsForTheOpenModalAndHidingRestoresWhatItHid()
        {
            var manager = CreateManager();
            var screen = manager.Show<Screen>();
            var first = manager.Show<Dialog>(DisplayMode.Modal);
            var queued = manager.Show<Dialog>(DisplayMode.ModalQueued);

            // While another modal is open, the queued one is inactive and not on top.
            Assert.False(queued.gameObject.activeSelf);
            Assert.Same(first, manager.Top);
            manager.Close(first);
            Assert.True(queued.gameObject.activeSelf);
            // Closing the first modal activates the queued one and moves the modal object to it.
            Assert.Same(queued, manager.ModalFor);

            // A Hiding window deactivates the screen below it, and closing that window reactivates
            // the screen.
            var hiding = manager.Show<Dialog>(DisplayMode.Hiding);
            Assert.False(screen.gameObject.activeSelf);
            manager.Close(hiding);
            Assert.True(screen.gameObject.activeSelf);
        }

        [Fact]
        public void BackKeyGoesToTheTopWindowThenToTheManagerUnlessDisabled()
        {
            var back = new BackManager(new GameObject("Root").transform);
            back.Init(new GuiFactory(null, new Map()));
            // SetEnvironment gives this dialog its manager, so it can close itself on back.
            var dialog = back.Show<BackDialog>(DisplayMode.Popup);

            UnityEngine.Input.PressKey(KeyCode.Escape);
            // A frame has to run before the key press is handled.
            EngineLoop.RunFrame();
            Assert.Null(back.TryGet<BackDialog>());
            // The first press is taken by the dialog, so the manager's fallback is not called.
            Assert.Equal(0, back.NobodyCared);

            UnityEngine.Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrame();
            // With no window left to handle the press, the manager's fallback counts it.
            Assert.Equal(1, back.NobodyCared);

            // Once processing is disabled, a press reaches neither windows nor the fallback, so
            // the count stays at 1.
            back.DisableBackButtonProcessing(true);
            UnityEngine.Input.PressKey(KeyCode.Escape);
            EngineLoop.RunFrame();
            Assert.Equal(1, back.NobodyCared);
        }

        private class BackDialog : GuiControllerBase
        {
            public BackManager Manager;
            public override bool OnAndroidBackButton()
            {
                Manager.Close(this);
                // Returning true marks the press as handled.
                return true;
            }
        }

        private class BackManager : GuiManagerBase
        {
            public int NobodyCared;
            public BackManager(Transform root) : base(root) { }
            protected override void SetEnvironment(GuiControllerBase controller)
            {
                var dialog = controller as BackDialog;
                if (dialog != null) dialog.Manager = this;
            }
            protected override void OnAndroidBackButtonPressedAndNobodyCares() { NobodyCared++; }
        }
    }
}
