/*
 * Builds dialog pieces from test prefabs in Resources, sets private fields as the prefabs would,
 * and drives them frame by frame with EngineLoop. One test covers the selection group's single
 * selection and change events; the other covers GentleAnimation's callbacks at a share of the
 * clip, at its end, and for a missing clip.
 */
using System.Collections.Generic;
using System.Reflection;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Gui
{
    /// <summary>
    /// The pieces the dialogs are built from, set up as their prefabs would set them: selection
    /// groups and the clips that open and close windows (the tabs are played on the screens that
    /// carry them).
    /// </summary>
    [Collection("Engine")]
    public class TabsAndSelectionTests
    {
        public TabsAndSelectionTests()
        {
            // Clears EngineLoop so frames or callbacks left by earlier tests do not run here.
            EngineLoop.Clear();
        }

        private static GameObject Blank(string name)
        {
            return Object.Instantiate(Resources.Load<GameObject>("Gui/Tests/" + name));
        }

        private static void Set(object target, string field, object value)
        {
            // Writes a private instance field by reflection; a wrong field name makes GetField
            // return null and the call throw.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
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

            // Selecting index 0 reports world, and the click then reports regional, which gives
            // the change order asserted below.
            group.Select(0);
            regional.OnPointerClick(null);

            Assert.Same(regional, group.Selected);
            Assert.False(world.Selected);
            Assert.Equal(new ISelectable[] { world, regional }, changes);

            // Selecting null clears the selection and reports null as the third change.
            group.Select(null);
            Assert.False(regional.Selected);
            Assert.Null(changes[2]);

            // After Dispose, clicks no longer reach the group, so the count stays at 3.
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

            // Index 1 has no clip, since only one is set, so the callback runs at once.
            animation.PlayClipByIndex(1, name => events.Add("closed"));
            Assert.Equal(new[] { "closed" }, events);

            animation.SetOnPercentPlayed(name => events.Add("half " + name), 0.5f);
            animation.PlayClipByIndex(0, name => events.Add("opened " + name));
            // The clip is 0.5 seconds long. After 0.3 seconds of frames it has passed the 0.25
            // share but not its end. Another 0.3 seconds (0.6 in total) passes the end and fires
            // "opened".
            EngineLoop.RunFrames(Mathf.CeilToInt(0.3f / EngineLoop.FrameLength));
            Assert.Equal(new[] { "closed", "half Open" }, events);

            EngineLoop.RunFrames(Mathf.CeilToInt(0.3f / EngineLoop.FrameLength));
            Assert.Equal(new[] { "closed", "half Open", "opened Open" }, events);
        }
    }
}
