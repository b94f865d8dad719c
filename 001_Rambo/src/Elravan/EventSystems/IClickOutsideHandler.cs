namespace Elravan.EventSystems
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// Told when a click lands outside the selected object.
    /// </summary>
    public interface IClickOutsideHandler : IEventSystemHandler
    {
        void OnClickOutside(PointerEventData eventData);
    }
}
