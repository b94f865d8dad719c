// Stand-in for Unity's UnityEngine.EventSystems.IPointerEnterHandler.
namespace UnityEngine.EventSystems
{
	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}
}
