// Stand-in for Unity's UnityEngine.EventSystems.ICancelHandler.
namespace UnityEngine.EventSystems
{
	public interface ICancelHandler : IEventSystemHandler
	{
		void OnCancel(BaseEventData eventData);
	}
}
