// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the listeners added from code, called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		private readonly List<Delegate> _listeners = new List<Delegate>();

		internal void Add(Delegate listener)
		{
			_listeners.Add(listener);
		}

		internal void Remove(Delegate listener)
		{
			_listeners.Remove(listener);
		}

		internal Delegate[] Listeners
		{
			get { return _listeners.ToArray(); }
		}

		public void RemoveAllListeners()
		{
			_listeners.Clear();
		}
	}
}
