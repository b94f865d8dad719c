using System.Collections.Generic;
using System.Reflection;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>
    /// The pieces the dialogs are built from, set up as their prefabs would set them: the tabs
    /// manager calling the dialog's [EventHandler] methods, selection groups, and the clips that
    /// open and close windows.
    /// </summary>
    [Collection("Engine")]
    public class TabsAndSelectionTests
    {
        private class TabsDialog : MonoBehaviour
        {
            public DialogTabsManager Tabs;
            public readonly List<string> Calls = new List<string>();

            [EventHandler]
            private void OnFirstTab() { Calls.Add("first:" + Tabs.SelectedTab); }

            [EventHandler]
            private void OnSecondTab() { Calls.Add("second:" + Tabs.SelectedTab); }
        }

        public TabsAndSelectionTests()
        {
            EngineLoop.Clear();
        }

        private static GameObject Blank(string name)
        {
            return Object.Instantiate(Resources.Load<GameObject>("Gui/Tests/" + name));
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static ActionEntry Handler(Object target, string method)
        {
            var entry = new ActionEntry();
            Set(entry, "_target", target);
            Set(entry, "_method", method);
            return entry;
        }

        [Fact]
        public void TabsRunTheSelectedTabsHandlerAndIgnoreDisabledTabs()
        {
            var root = Blank("TabsDialog");
            root.SetActive(false);
            var dialog = root.AddComponent<TabsDialog>();
            var first = Blank("FirstTab").AddComponent<DialogTab>();
            var second = Blank("SecondTab").AddComponent<DialogTab>();
            dialog.Tabs = root.AddComponent<DialogTabsManager>();
            Set(dialog.Tabs, "_tabs", new[] { first, second });
            Set(dialog.Tabs, "_callbacks", new[] { Handler(dialog, "OnFirstTab"), Handler(dialog, "OnSecondTab") });
            root.SetActive(true);

            dialog.Tabs.Init(1);
            Assert.Equal(new[] { "second:1" }, dialog.Calls);
            Assert.True(second.Selected);
            Assert.False(first.Selected);

            first.Button.onClick.Invoke();
            Assert.Equal(new[] { "second:1", "first:0" }, dialog.Calls);
            Assert.False(second.Selected);

            second.Enabled = false;
            dialog.Tabs.OnTabSelected(second.gameObject);
            Assert.Equal(0, dialog.Tabs.SelectedTab);
            Assert.Equal(2, dialog.Calls.Count);
        }

        [Fact]
        public void GroupKeepsOneSelectedAndReportsEachChange()
        {
            var world = Blank("WorldTop").AddComponent<TopButton>();
            var regional = Blank("RegionalTop").AddComponent<TopButton>();
            var group = new SelectableGroup();
            var changes = new List<ISelectable>();
            group.Add(world, regional);
            group.Changed += changes.Add;

            group.Select(0);
            regional.OnPointerClick(null);

            Assert.Same(regional, group.Selected);
            Assert.False(world.Selected);
            Assert.Equal(new ISelectable[] { world, regional }, changes);

            group.Select(null);
            Assert.False(regional.Selected);
            Assert.Null(changes[2]);

            group.Dispose();
            world.OnPointerClick(null);
            Assert.Equal(3, changes.Count);
        }

        [Fact]
        public void AnimationReportsAtItsShareAndEndAndAMissingClipAtOnce()
        {
            var animation = Blank("Dialog").AddComponent<GentleAnimation>();
            var clip = new AnimationClip { name = "Open", length = 0.5f };
            Set(animation, "_clips", new[] { clip });
            var events = new List<string>();

            animation.PlayClipByIndex(1, name => events.Add("closed"));
            Assert.Equal(new[] { "closed" }, events);

            animation.SetOnPercentPlayed(name => events.Add("half " + name), 0.5f);
            animation.PlayClipByIndex(0, name => events.Add("opened " + name));
            EngineLoop.RunFrames(Mathf.CeilToInt(0.3f / EngineLoop.FrameLength));
            Assert.Equal(new[] { "closed", "half Open" }, events);

            EngineLoop.RunFrames(Mathf.CeilToInt(0.3f / EngineLoop.FrameLength));
            Assert.Equal(new[] { "closed", "half Open", "opened Open" }, events);
        }
    }
}
