// Stand-in for Unity's UnityEngine.EventSystems.IDeselectHandler.
namespace UnityEngine.EventSystems
{
	public interface IDeselectHandler : IEventSystemHandler
	{
		void OnDeselect(BaseEventData eventData);
	}
}
