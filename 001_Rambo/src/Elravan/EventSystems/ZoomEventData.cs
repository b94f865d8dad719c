namespace Elravan.EventSystems
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// One step of a pinch zoom: how much the distance between the fingers changed, where their
    /// midpoint is and how far it moved.
    /// </summary>
    public class ZoomEventData : BaseEventData
    {
        public ZoomEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public float Value { get; set; }

        public Vector3 Position { get; set; }

        public Vector3 PosDelta { get; set; }
    }
}
