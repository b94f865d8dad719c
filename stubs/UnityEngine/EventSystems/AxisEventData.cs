// Stand-in for Unity's UnityEngine.EventSystems.AxisEventData.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Unlike Unity's, it keeps no move vector or direction.
	/// </summary>
	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
