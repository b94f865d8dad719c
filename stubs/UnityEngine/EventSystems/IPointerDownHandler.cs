// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
