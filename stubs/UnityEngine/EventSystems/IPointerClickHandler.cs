// Stand-in for Unity's UnityEngine.EventSystems.IPointerClickHandler.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
