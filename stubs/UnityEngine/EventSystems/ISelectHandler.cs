// Stand-in for Unity's UnityEngine.EventSystems.ISelectHandler.
namespace UnityEngine.EventSystems
{
	public interface ISelectHandler : IEventSystemHandler
	{
		void OnSelect(BaseEventData eventData);
	}
}
