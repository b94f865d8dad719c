// Stand-in for Unity's UnityEngine.Coroutine: a running IEnumerator, stepped by the EngineLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Routine;
		internal string MethodName;
		internal bool Finished;
		internal bool AtEndOfFrame;
		private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		private object _waitingOn;
		private float _resumeTime;
		private int _steppedFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Routine = routine;
			_stack.Push(routine);
		}

		internal void Stop()
		{
			Finished = true;
			EngineLoop.Coroutines.Remove(this);
		}

		/// <summary>True when what it waits on is over (endOfFrame: the end-of-frame phase is running).</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (Finished)
			{
				return false;
			}
			if (AtEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame || _steppedFrame == Time.frameCount)
			{
				return false;
			}
			if (_waitingOn is WaitForSeconds)
			{
				return Time.time >= _resumeTime;
			}
			if (_waitingOn is Coroutine other)
			{
				return other.Finished;
			}
			if (_waitingOn is WWW www)
			{
				return www.isDone;
			}
			return true;
		}

		/// <summary>Runs the routine up to its next yield; a yielded IEnumerator runs nested at once.</summary>
		internal void Step()
		{
			_steppedFrame = Time.frameCount;
			AtEndOfFrame = false;
			_waitingOn = null;
			while (_stack.Count > 0 && !Finished)
			{
				IEnumerator top = _stack.Peek();
				if (!top.MoveNext())
				{
					_stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					_stack.Push(nested);
					continue;
				}
				_waitingOn = current;
				AtEndOfFrame = current is WaitForEndOfFrame;
				if (current is WaitForSeconds wait)
				{
					_resumeTime = Time.time + wait.Seconds;
				}
				return;
			}
			Stop();
		}
	}
}
