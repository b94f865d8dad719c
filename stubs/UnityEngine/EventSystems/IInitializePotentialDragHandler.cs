// Stand-in for Unity's UnityEngine.EventSystems.IInitializePotentialDragHandler.
namespace UnityEngine.EventSystems
{
	public interface IInitializePotentialDragHandler : IEventSystemHandler
	{
		void OnInitializePotentialDrag(PointerEventData eventData);
	}
}
