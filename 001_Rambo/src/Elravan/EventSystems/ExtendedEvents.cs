/*
 * Adapts three handler interfaces to ExecuteEvents.Execute; the event data is cast with as, so
 * data of another type reaches the handler as null.
 */
namespace Elravan.EventSystems
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// The functions ExecuteEvents.Execute calls on the game's own handler interfaces.
    /// </summary>
    public static class ExtendedEvents
    {
        /// <summary>
        /// Touch end ignores the event data.
        /// </summary>
        public static readonly ExecuteEvents.EventFunction<ITouchEndHandler> TouchEndEventHandler =
            (handler, eventData) => handler.OnTouchEnd();

        public static readonly ExecuteEvents.EventFunction<IClickOutsideHandler> ClickOutsideEventHandler =
            (handler, eventData) => handler.OnClickOutside(eventData as PointerEventData);

        public static readonly ExecuteEvents.EventFunction<IZoomHandler> ZoomEventHandler =
            (handler, eventData) => handler.OnZooming(eventData as ZoomEventData);
    }
}
