// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>.
namespace UnityEngine.Events
{
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			Remove(call);
		}

		/// <summary>
		/// Persistent listeners are skipped, unlike Unity's.
		/// </summary>
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in Listeners)
			{
				listener(arg0);
			}
		}
	}
}
