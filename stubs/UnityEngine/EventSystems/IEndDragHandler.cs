// Stand-in for Unity's UnityEngine.EventSystems.IEndDragHandler.
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
