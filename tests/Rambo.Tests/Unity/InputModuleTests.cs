/*
 * Builds an event system with the game's input module and a canvas holding a button, then drives
 * the mouse frame by frame through EngineLoop. A click counts only once both the press and the
 * release land over the button. So the count stays 0 while the button is held and is 1 after
 * release.
 */
using Elravan.EventSystems;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Rambo.Tests.Unity
{
    /// <summary>
    /// The game's input module under the stand-in's EventSystem: mouse presses and releases become UI events.
    /// </summary>
    [Collection("Engine")]
    public class InputModuleTests
    {
        public InputModuleTests()
        {
            // Each test starts from a cleared EngineLoop.
            EngineLoop.Clear();
        }

        [Fact]
        public void PressAndReleaseOverAButtonClicksIt()
        {
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<RamboStandaloneInputModule>();
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster));
            var button = new GameObject("Ok", typeof(Image), typeof(Button));
            button.transform.SetParent(canvas.transform, false);
            button.transform.localPosition = new Vector3(200f, 200f, 0f);
            int clicks = 0;
            button.GetComponent<Button>().onClick.AddListener(() => clicks++);

            // (210, 190) lies within the button placed at (200, 200), so the press and release
            // land on it.
            EngineLoop.SetMousePosition(new Vector3(210f, 190f));
            EngineLoop.SetMouseButton(0, true);
            EngineLoop.RunFrame();
            // Read between the two frames: a press alone must not click.
            int clicksWhileHeld = clicks;
            EngineLoop.SetMouseButton(0, false);
            EngineLoop.RunFrame();

            Assert.Equal(0, clicksWhileHeld);
            Assert.Equal(1, clicks);
        }
    }
}
