// Stand-in for Unity's UnityEngine.EventSystems.IPointerUpHandler.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
