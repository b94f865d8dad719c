// Stand-in for Unity's UnityEngine.EventSystems.ISubmitHandler.
namespace UnityEngine.EventSystems
{
	public interface ISubmitHandler : IEventSystemHandler
	{
		void OnSubmit(BaseEventData eventData);
	}
}
