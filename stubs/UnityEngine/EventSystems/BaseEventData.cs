// Stand-in for Unity's UnityEngine.EventSystems.BaseEventData.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		private readonly EventSystem _eventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			_eventSystem = eventSystem;
		}

		public bool used { get; private set; }

		/// <summary>
		/// Without an event system this gives null, where Unity's throws.
		/// </summary>
		public BaseInputModule currentInputModule
		{
			get { return _eventSystem == null ? null : _eventSystem.currentInputModule; }
		}

		public void Use()
		{
			used = true;
		}

		public virtual void Reset()
		{
			used = false;
		}
	}
}
