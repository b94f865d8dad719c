// Stand-in for Unity's UnityEngine.MonoBehaviour: a script component; the EngineLoop calls its messages.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal bool _live;

		internal override Component CloneFor(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CloneFor(owner);
			copy._awoken = false;
			copy._started = false;
			copy._live = false;
			return copy;
		}

		internal override void Awaken()
		{
			if (!_awoken && !_destroyed)
			{
				_awoken = true;
				EngineLoop.Behaviours.Add(this);
				EngineLoop.SendMessage(this, "Awake");
			}
			RefreshLive();
		}

		internal override void RefreshLive()
		{
			if (_destroyed || _gameObject == null || !_gameObject._inScene)
			{
				return;
			}
			if (!_awoken)
			{
				if (_gameObject.activeInHierarchy)
				{
					Awaken();
				}
				return;
			}
			bool live = enabled && _gameObject.activeInHierarchy;
			if (!_gameObject.activeInHierarchy)
			{
				StopAllCoroutines();
			}
			if (live != _live)
			{
				_live = live;
				EngineLoop.SendMessage(this, live ? "OnEnable" : "OnDisable");
			}
		}

		internal override void Teardown(bool wasActive)
		{
			if (_live)
			{
				_live = false;
				EngineLoop.SendMessage(this, "OnDisable");
			}
			StopAllCoroutines();
			if (_awoken)
			{
				EngineLoop.SendMessage(this, "OnDestroy");
				EngineLoop.Behaviours.Remove(this);
			}
			CancelInvoke();
			base.Teardown(wasActive);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity refuses to start a coroutine on an inactive game object and logs an error, but
			// this stub starts it anyway.
			var coroutine = new Coroutine(this, routine);
			EngineLoop.Coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = EngineLoop.FindMessage(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine coroutine = StartCoroutine(routine);
			coroutine.MethodName = methodName;
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in EngineLoop.Coroutines.ToArray())
			{
				if (c.Owner == this && c.Routine == routine)
				{
					c.Stop();
				}
			}
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineLoop.Coroutines.ToArray())
			{
				if (c.Owner == this && c.MethodName == methodName)
				{
					c.Stop();
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in EngineLoop.Coroutines.ToArray())
			{
				if (c.Owner == this)
				{
					c.Stop();
				}
			}
		}

		/// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.Invokes.Add(new EngineLoop.Invocation { Owner = this, MethodName = methodName, Due = Time.time + time, Repeat = repeatRate });
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void CancelInvoke()
		{
			EngineLoop.Invokes.RemoveAll(i => i.Owner == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
