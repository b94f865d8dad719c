using System.Linq;
using Rambo.Tests.Server;
using Rambo.Views;
using Rambo.Tests.Start;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Rambo.Tests.Views
{
    /// <summary>
    /// The player's base as the started game shows it: its map items have views, and a tap on one
    /// selects it and opens its buttons; a tap on it again closes them.
    /// </summary>
    [Collection("Server")]
    public class MapItemViewTests
    {
        private readonly ServerFixture _server;

        public MapItemViewTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void ATapOnABaseItemOpensItsButtons()
        {
            using (var game = new StartedGame(_server))
            {
                var item = game.DataCenter.MapView.GetMapItemViews().OfType<HeadquartersView>().Single();

                ExecuteEvents.Execute(item.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
                game.RunFrames(2);

                Assert.Same(item, EventProvider.Selected);
                Assert.NotNull(GameObject.Find("Button_Info"));
                Assert.Single(Object.FindObjectsOfType<MapItemMenuButton>(), b => b.name == "Button_Info");

                // A tap on it again closes the menu; the buttons go once their hide has played back.
                ViewSteps.Tap(item);
                game.RunFrames(Mathf.CeilToInt(1f / EngineLoop.FrameLength) + 2);
                Assert.Null(EventProvider.Selected);
                Assert.Empty(Object.FindObjectsOfType<MapItemMenuButton>());

                // Opened again, it shows one menu.
                ViewSteps.Tap(item);
                game.RunFrames(2);
                Assert.Single(Object.FindObjectsOfType<MapItemMenuButton>(), b => b.name == "Button_Info");
            }
        }
    }
}
