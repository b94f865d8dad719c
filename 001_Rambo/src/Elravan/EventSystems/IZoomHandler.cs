namespace Elravan.EventSystems
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// Told of each step of a pinch zoom.
    /// </summary>
    public interface IZoomHandler : IEventSystemHandler
    {
        void OnZooming(ZoomEventData eventData);
    }
}
