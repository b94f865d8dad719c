// Stand-in for Unity's UnityEngine.Events.UnityEvent.
namespace UnityEngine.Events
{
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			Remove(call);
		}

		/// <summary>
		/// Calls only code-added listeners, unlike Unity's.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction listener in Listeners)
			{
				listener();
			}
		}
	}
}
