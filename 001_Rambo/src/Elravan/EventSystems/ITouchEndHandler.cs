namespace Elravan.EventSystems
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// Told when the last finger or button is lifted after a touch that began on it.
    /// </summary>
    public interface ITouchEndHandler : IEventSystemHandler
    {
        void OnTouchEnd();
    }
}
