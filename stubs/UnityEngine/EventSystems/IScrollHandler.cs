// Stand-in for Unity's UnityEngine.EventSystems.IScrollHandler.
namespace UnityEngine.EventSystems
{
	public interface IScrollHandler : IEventSystemHandler
	{
		void OnScroll(PointerEventData eventData);
	}
}
