// Stand-in for Unity's UnityEngine.EventSystems.IDropHandler.
namespace UnityEngine.EventSystems
{
	public interface IDropHandler : IEventSystemHandler
	{
		void OnDrop(PointerEventData eventData);
	}
}
